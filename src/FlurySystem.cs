/*
 * Sends game analytics through FlurryAgent. A component that persists across scenes opens the
 * session on Start with location reporting and closes it on application quit. Static methods let
 * any code turn a Scenarios value into a fixed event name. The parameterized overload uses the
 * shared details dictionary that Awake creates, so a FlurySystem must have awoken before that
 * overload is called.
 */
using UnityEngine;
using System.Collections.Generic;
using com;

public class FlurySystem : MonoBehaviour {
	public enum Scenarios
	{
		PowerupUpgrade,
		PowerupUsed,
		InAppPurchaseMade,
		StoreVisited,
		SessionsPlayed,
		LevelPlayerFailed,
		InGameCurrencyCollected,
		ClickingOnGameLinks,
		UpdatedGame,
		FBPosting,
		FriendInvited,
		AchievementAccesses,
		LeaderboardsAccessed,
		LengthOfSession,
		
	};
	
	string FllurryKey="YOUR_FLURRY_API_KEY";
	/// <summary>
	/// Shared by all callers and refilled on every parameterized log. It holds one key/value pair
	/// at a time and stays null until Awake runs.
	/// </summary>
	static Dictionary<string,string> details=null;
	// Use this for initialization
	void Awake () {
		// Keeping the object across scene loads lets the session opened in Start last until
		// OnApplicationQuit.
		DontDestroyOnLoad(this.gameObject);
		details = new Dictionary<string, string>();
	}
	// Use this for initialization
	void Start () {
		FlurryAgent.Instance.onStartSession(FllurryKey);
		FlurryAgent.Instance.setReportLocation(true);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Scenarios with no case here, such as SessionsPlayed or PowerupUsed, log nothing.
	/// LengthOfSession starts a timed event instead of a plain one.
	/// </summary>
	public static void LogGameEvent(Scenarios gameScenario)
	{
		switch(gameScenario)
		{
			case Scenarios.AchievementAccesses:
				LogEvent("AchievementPageVisited");
				break;
			
			case Scenarios.FBPosting:
				LogEvent("PostedOnWall");
				break;
			
			case Scenarios.FriendInvited:
				LogEvent("InvitedFriend");
				break;
			
			case Scenarios.LeaderboardsAccessed:
				LogEvent("VistedLeaderBoard");
				break;
			
			case Scenarios.StoreVisited:
				LogEvent("StoreVisited");
				break;
			
			case Scenarios.UpdatedGame:
				LogEvent("UpdatedGame");
				break;
			
			case Scenarios.InAppPurchaseMade:
				LogEvent("DollarsSpent");
				break;
			
			case Scenarios.LengthOfSession:
				LogTimedEvent("SessionLength");
				break;
		}
	}
	public static void LogGameEvent(Scenarios gameScenario,string key,string vals)
	{
		// Clearing first matters because Add throws on a duplicate key; a null key also makes Add
		// throw.
		details.Clear();
		details.Add(key,vals);
		switch(gameScenario)
		{
			case Scenarios.ClickingOnGameLinks:
				LogEventWithParams("GameLinkClicked",details);
				break;
			
			case Scenarios.InGameCurrencyCollected:
				LogEventWithParams("InGameCurrencyCollected",details);
				break;
			
			case Scenarios.LevelPlayerFailed:
				LogEventWithParams("PointOfDefeat",details);
				break;
			
			case Scenarios.PowerupUpgrade:
				LogEventWithParams("PowerUpUpgraded",details);
				break;
			
			case Scenarios.PowerupUsed:
				LogEventWithParams("PowerUpCollected",details);
				break;
			
			case Scenarios.SessionsPlayed:
				LogEventWithParams("SessionsPerGame",details);
				break;
			
			case Scenarios.LengthOfSession:
				LogEventWithParams("SessionLength",details);
				break;
		}
	}
	
	/// <summary>
	/// Closes the timed event opened by LogGameEvent(LengthOfSession); the name must match the one
	/// passed to LogTimedEvent.
	/// </summary>
	public static void EndTimedEvents(Scenarios gameScenario)
	{
		switch(gameScenario)
		{
			case Scenarios.LengthOfSession:
				EndTimedGameEvents("SessionLength");
				break;
			
		}
	}
	
	void OnApplicationQuit() 
	{
        FlurryAgent.Instance.onEndSession();
    }	
	
	public static void LogEvent(string eventName)
	{
		FlurryAgent.Instance.logEvent(eventName);
	}
	
	public static void LogEventWithParams(string eventName, Dictionary<string, string> eventData)
	{
		FlurryAgent.Instance.logEvent (eventName, eventData);
	}
	
	public static void LogTimedEvent(string eventName)
	{
		FlurryAgent.Instance.logEvent(eventName, true);
	}
	
	public static void EndTimedGameEvents(string eventName)
	{
		FlurryAgent.Instance.endTimedEvent(eventName);
	}
}
