// Stand-in for the GameChanger online service (GCManager): a game server and sign-in service, so it is
// not rebuilt. This plain one keeps who is signed in, the currency, scores and points reported
// and the profile submitted; each call's reply is a plain record of what was asked and what it holds, put
// in GCInfo.testScrMsg and printed. It also shows the service's pages (the project's GCMerchandisePage
// and GCTestScreen) in the GCManager scene. Whether this machine is online is a setting (Online). As a
// server keeps its records and a device its sign-in, it keeps them in a tab-separated file (StateFile,
// from GAMECHANGER_STATE), read when it wakes and written after each call, and a start signs in again the
// account last signed in; with no file set they are kept in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;

public class GCManager : MonoBehaviour
{
	public enum APICall { SubmitDetail, LoginUser, ShowGameList, ShowNotification, RewardList, LeaderAllTime, LeaderWeekly, RetrieveDetails }

	public enum PageName { LeaderBoard_Page, Login_Page, NextScene }

	/// <summary>Setting: is this machine online? Offline unless GAMECHANGER_ONLINE is 1.</summary>
	public static bool Online = Environment.GetEnvironmentVariable("GAMECHANGER_ONLINE") == "1";
	/// <summary>Setting: the file the service's records are kept in between starts (GAMECHANGER_STATE); none if unset.</summary>
	public static string StateFile = Environment.GetEnvironmentVariable("GAMECHANGER_STATE");

	public static bool loading;
	public static bool internetCheckDone;

	/// <summary>What the service holds: currency, best scores and points by user, profiles by user, and every call asked.</summary>
	public static int Currency;
	public static Dictionary<string, int> Scores = new Dictionary<string, int>();
	public static Dictionary<string, int> Points = new Dictionary<string, int>();
	public static Dictionary<string, Dictionary<string, string>> Profiles = new Dictionary<string, Dictionary<string, string>>();
	public static List<string> Calls = new List<string>();
	/// <summary>The account this device last signed in with: it is signed in again when the game starts.</summary>
	public static string DeviceAccount;

	static GCManager instance;
	static PageName? requested;
	static GCMerchandisePage promoPage;
	static GCTestScreen testPage;
	static string shownScene;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		Load();
		if (DeviceAccount != null)
			SignIn(DeviceAccount);
	}

	/// <summary>Signs the account in and hands back its points and saved profile.</summary>
	static void SignIn(string name)
	{
		GCUserDetails user = GCUserDetails.GetInstance();
		user.isLoggedIn = true;
		user.SetFirstName(DeviceAccount = name);
		user.gcPoints = Points.ContainsKey(name) ? Points[name].ToString() : "0";
		HandBack(name);
	}

	static string User
	{
		get { return GCUserDetails.GetInstance().isLoggedIn ? GCUserDetails.GetInstance().GetGCLoginName() : ""; }
	}

	static void Reply(string call, string reply)
	{
		Calls.Add(call);
		GCInfo.testScrMsg = reply;
		Runtime.Print("GameChanger: " + call + " -> " + reply);
		Save();
	}

	/// <summary>The records of the state file, a tab-separated line each.</summary>
	static void Load()
	{
		if (StateFile == null || !File.Exists(StateFile))
			return;
		foreach (string[] f in File.ReadAllLines(StateFile).Select(l => l.Split('\t')))
			switch (f[0])
			{
				case "account": DeviceAccount = f[1]; break;
				case "currency": Currency = int.Parse(f[1]); break;
				case "score": Scores[f[1]] = int.Parse(f[2]); break;
				case "points": Points[f[1]] = int.Parse(f[2]); break;
				case "profile":
					if (!Profiles.ContainsKey(f[1]))
						Profiles[f[1]] = new Dictionary<string, string>();
					Profiles[f[1]][f[2]] = f[3];
					break;
			}
	}

	static void Save()
	{
		if (StateFile == null)
			return;
		List<string> lines = new List<string> { "currency\t" + Currency };
		if (DeviceAccount != null)
			lines.Add("account\t" + DeviceAccount);
		lines.AddRange(Scores.Select(s => "score\t" + s.Key + "\t" + s.Value));
		lines.AddRange(Points.Select(p => "points\t" + p.Key + "\t" + p.Value));
		lines.AddRange(Profiles.SelectMany(p => p.Value.Select(d => "profile\t" + p.Key + "\t" + d.Key + "\t" + d.Value)));
		File.WriteAllLines(StateFile, lines);
	}

	public static void MakeCall(APICall call) { MakeCall(call, new string[0]); }

	public static void MakeCall(APICall call, string[] args)
	{
		switch (call)
		{
			case APICall.LoginUser:
				string name = args.Length > 0 ? args[0] : "", password = args.Length > 1 ? args[1] : "";
				if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
				{
					Reply("LoginUser", "{\"status\":\"ERROR\",\"message\":\"name and password are required\"}");
					return;
				}
				SignIn(name);
				Reply("LoginUser " + name, "{\"status\":\"OK\",\"user\":\"" + name + "\"}");
				break;
			case APICall.RetrieveDetails:
				HandBack(User);
				Reply("RetrieveDetails", "{\"status\":\"OK\",\"details\":" + Json(GCUserDetails.GetInstance().inAppDetails) + "}");
				break;
			case APICall.LeaderAllTime:
			case APICall.LeaderWeekly:
				Reply(call.ToString(), "{\"status\":\"OK\",\"leaders\":[" + string.Join(",", Scores.OrderByDescending(s => s.Value)
					.Select(s => "{\"user\":\"" + s.Key + "\",\"score\":" + s.Value + "}")) + "]}");
				break;
			case APICall.ShowGameList:
				Reply(call.ToString(), "{\"status\":\"OK\",\"games\":[]}");
				break;
			case APICall.ShowNotification:
				Reply(call.ToString(), "{\"status\":\"OK\",\"notifications\":[]}");
				break;
			case APICall.RewardList:
				Reply(call.ToString(), "{\"status\":\"OK\",\"rewards\":[]}");
				break;
			case APICall.SubmitDetail:
				MakeCall(call, new Dictionary<string, string>());
				break;
		}
	}

	/// <summary>SubmitDetail keeps the details in the signed-in user's profile; other calls take no details.</summary>
	public static void MakeCall(APICall call, Dictionary<string, string> details)
	{
		if (call != APICall.SubmitDetail)
		{
			MakeCall(call);
			return;
		}
		if (!Profiles.ContainsKey(User))
			Profiles[User] = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> d in details)
			Profiles[User][d.Key] = d.Value;
		Reply("SubmitDetail", "{\"status\":\"OK\",\"details\":" + Json(Profiles[User]) + "}");
	}

	/// <summary>The user's saved profile, into the dictionary the game already holds.</summary>
	static void HandBack(string user)
	{
		Dictionary<string, string> details = GCUserDetails.GetInstance().inAppDetails;
		details.Clear();
		if (Profiles.ContainsKey(user))
			foreach (KeyValuePair<string, string> d in Profiles[user])
				details[d.Key] = d.Value;
	}

	static string Json(Dictionary<string, string> d)
	{
		return "{" + string.Join(",", d.Select(p => "\"" + p.Key + "\":\"" + p.Value + "\"")) + "}";
	}

	public static void CheckInternet()
	{
		GCInfo._internetAvailable = Online;
		internetCheckDone = true;
	}

	public static void CurrencyUpdater(int amount)
	{
		Currency += amount;
		Reply("CurrencyUpdater " + amount, "{\"status\":\"OK\",\"currency\":" + Currency + "}");
	}

	public static void CurrencySpender(int amount)
	{
		Currency -= amount;
		Reply("CurrencySpender " + amount, "{\"status\":\"OK\",\"currency\":" + Currency + "}");
	}

	public static void SetGameScore(int score)
	{
		if (!SignedIn("SetGameScore " + score))
			return;
		if (!Scores.ContainsKey(User) || Scores[User] < score)
			Scores[User] = score;
		Reply("SetGameScore " + score, "{\"status\":\"OK\",\"best\":" + Scores[User] + "}");
	}

	/// <summary>Scores and points are kept for a signed-in user only; otherwise the reply says so.</summary>
	static bool SignedIn(string call)
	{
		if (GCUserDetails.GetInstance().isLoggedIn)
			return true;
		Reply(call, "{\"status\":\"ERROR\",\"message\":\"not signed in\"}");
		return false;
	}

	/// <summary>A signed-in user earns the score, the whole minutes and the dollars as points.</summary>
	public static void TallyUpGCPoints(int score, float minutes, int dollars)
	{
		string call = "TallyUpGCPoints " + score + " " + minutes + " " + dollars;
		if (!SignedIn(call))
			return;
		GCUserDetails user = GCUserDetails.GetInstance();
		int earned = score + (int)minutes + dollars;
		Points[User] = (Points.ContainsKey(User) ? Points[User] : 0) + earned;
		user.gcNewPoints = earned.ToString();
		user.gcPoints = Points[User].ToString();
		Reply(call, "{\"status\":\"OK\",\"earned\":" + earned + ",\"points\":" + Points[User] + "}");
	}

	/// <summary>The login and leaderboard pages are the test page; NextScene goes back to the main menu.</summary>
	public static void GoToPage(PageName name)
	{
		if (name == PageName.NextScene)
		{
			promoPage = null;
			testPage = null;
			Application.LoadLevel("Mainmenu");
			return;
		}
		requested = name;
		if (Runtime.LoadedLevelName == "GCManager")
			Open();
		else
			Application.LoadLevel("GCManager");
	}

	static void Open()
	{
		promoPage = null;
		testPage = null;
		loading = true;
		if (requested == null)
			(promoPage = (GCMerchandisePage)ScriptableObject.CreateInstance("GCMerchandisePage")).Start();
		else
			(testPage = (GCTestScreen)ScriptableObject.CreateInstance("GCTestScreen")).Start();
		// The leaderboard page opens on the board, as its Leaderboard button asks for it.
		if (requested == PageName.LeaderBoard_Page)
			MakeCall(GCInfo.portraitMode ? APICall.LeaderAllTime : APICall.LeaderWeekly);
		requested = null;
	}

	void Update()
	{
		if (shownScene != Runtime.LoadedLevelName)
		{
			shownScene = Runtime.LoadedLevelName;
			promoPage = null;
			testPage = null;
			if (shownScene == "GCManager")
				Open();
		}
		// The device's back key leaves the service's pages for the game.
		if ((promoPage != null || testPage != null) && Input.GetKeyDown(KeyCode.Escape))
			GoToPage(PageName.NextScene);
		if (promoPage != null)
			promoPage.Update();
		if (testPage != null)
			testPage.Update();
	}

	void OnGUI()
	{
		if (promoPage != null)
			promoPage.Draw();
		if (testPage != null)
			testPage.Draw();
	}
}
