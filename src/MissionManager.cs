/*
 * Tracks 24 missions, with the text, target and completion flag for each id held in three
 * dictionaries. Missions are active three at a time, from _startingMission. The constructor,
 * reached through GetInstance, fills the tables and then reads the saved high score, window start
 * and flags, so StatsManager._instance must already exist. Game code raises the counter fields,
 * and CheckMissionStatus, called by GameManager on each active frame, marks missions done and
 * moves the window. Progress is stored in PlayerPrefs under StartingMission and Mission1 to
 * Mission24.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager {

	public static MissionManager _instance;
	public Dictionary<int,string> _missionText_D;
	public Dictionary<int,int> _missionVariables_D;
	public Dictionary<int,bool> IsMissionCompleted_D;
	/// <summary>
	/// First id of the active window. It steps 1, 4, 7 and so on up to 22, so 22 to 24 is the last
	/// window.
	/// </summary>
	public int _startingMission;
	public int _m1EnemiesKilledAtGame;
	public int _m2GameCount;
	public int _m3LevelsCompletedAtGame;
	public int _m4EnemiesKilledAtGame;
	public int _m5EnemiesKillWithMeleeAtGame;
	public int _m6LevelReachedAtGame;
	public int _m7SpendedSouls;
	public int _m8MeleeEnemyKilledAtGame;
	public int _m9RangedEnemyKillWithPistolAtGame;
	public int _m10EnemiesKillWithAssaultRifleAtGame;
	public int _m11PlayerJumpCountAtGame;
	public int _m12LevelReachedAtGame;
	public int _m13SoulJarsPickedAtGame;
	public int _m14SpecialSkillUsedCountAtGame;
	public int _m15LevelsCompletedWithBatAtGame;
	public int _m16EnemiesKilledAtGame;
	/// <summary>
	/// Must rise above target 17, which Start sets to the saved high score.
	/// </summary>
	public int _m17HighScore;
	public int _m18EnemiesKillWithShotGunAtGame;
	public int _m19SpendedSouls;
	public int _m20EnemiesKillWithSplSkillAtGame;
	public bool _m21IsAutoRevived;
	public int _m22EnemiesKillWithAssaultRifleAtGame;
	public int _m23SoulsCollectedAtGame;
	public int _m24CollectedSkullCount;
	/// <summary>
	/// Starts true for each run. LoadLevel only writes the mission 15 counter while it stays true.
	/// </summary>
	public bool IsPlayedWithOnlyBatAtGame;
	

	/// <summary>
	/// Start is an ordinary method here, called after the dictionaries are filled, because it
	/// overwrites entry 17 and reads saved flags into IsMissionCompleted_D.
	/// </summary>
	private MissionManager()
	{
		_missionText_D = new Dictionary<int, string>();
		_missionText_D.Add (1, "Kill 30 enemies");
		_missionText_D.Add (2, "Play 5 games");
		_missionText_D.Add (3, "Finish one level");
		_missionText_D.Add (4, "Kill 80 enemies in one game");
		_missionText_D.Add (5, "Kill 20 enemies with a melee weapon");
		_missionText_D.Add (6, "Go to level 5");
		_missionText_D.Add (7, "Spend 1000 souls" );
		_missionText_D.Add (8, "Kill 80 melee faceless men");
		_missionText_D.Add (9, "Kill 15 ranged enemies with a pistol");  
		_missionText_D.Add (10, "Kill 200 enemies with the assault rifle" );
		_missionText_D.Add (11, "Jump 300 times" );
		_missionText_D.Add (12, "Reach level 12" );
		_missionText_D.Add (13, "Pick up 10 soul jars" );
		_missionText_D.Add (14, "Use your special skill 10 times" );
		_missionText_D.Add (15, "Use only baseball bat for 4 levels" );
		_missionText_D.Add (16, "Kill 200 enemies over time" );
		_missionText_D.Add (17, "Beat your previous high score" );
		_missionText_D.Add (18, "Kill 100 enenmies with the shotgun" );
		_missionText_D.Add (19, "Spend 500 souls" );
		_missionText_D.Add (20, "Kill 30 enemies using your special skill" );
		_missionText_D.Add (21, "Use 'Revive' in any level" );
		_missionText_D.Add (22, "Kill 500 enemies with the assault rifle" );
		_missionText_D.Add (23, "Pick up 1500 souls in one play through" );
		_missionText_D.Add (24, "Get 3 skulls and increase your health" );	
		
		_missionVariables_D = new Dictionary<int, int>();
		_missionVariables_D.Add(1,30);
		_missionVariables_D.Add(2,5);
		_missionVariables_D.Add(3,1);
		_missionVariables_D.Add(4,80);
		_missionVariables_D.Add(5,20);
		_missionVariables_D.Add(6,5);
		_missionVariables_D.Add(7,1000);
		_missionVariables_D.Add(8,80);
		_missionVariables_D.Add(9,15);
		_missionVariables_D.Add(10,200);
		_missionVariables_D.Add(11,300);
		_missionVariables_D.Add(12,12);
		_missionVariables_D.Add(13,10);
		_missionVariables_D.Add(14,10);
		_missionVariables_D.Add(15,4);
		_missionVariables_D.Add(16,200);
		_missionVariables_D.Add(17,0);  //high_Score
		_missionVariables_D.Add(18,100);
		_missionVariables_D.Add(19,500);
		_missionVariables_D.Add(20,30);
		_missionVariables_D.Add(21,0);  //revive
		_missionVariables_D.Add(22,500);
		_missionVariables_D.Add(23,1500);
		_missionVariables_D.Add(24,3);
		
		IsMissionCompleted_D = new Dictionary<int, bool>();
		IsMissionCompleted_D.Add(1, false);
		IsMissionCompleted_D.Add(2, false);
		IsMissionCompleted_D.Add(3, false);
		IsMissionCompleted_D.Add(4, false);
		IsMissionCompleted_D.Add(5,false);
		IsMissionCompleted_D.Add(6, false);
		IsMissionCompleted_D.Add(7, false);
		IsMissionCompleted_D.Add(8, false);
		IsMissionCompleted_D.Add(9, false);
		IsMissionCompleted_D.Add(10,false);
		IsMissionCompleted_D.Add(11,false);
		IsMissionCompleted_D.Add(12, false);
		IsMissionCompleted_D.Add(13,false);
		IsMissionCompleted_D.Add(14,false);
		IsMissionCompleted_D.Add(15,false);
		IsMissionCompleted_D.Add(16,false);
		IsMissionCompleted_D.Add(17,false);
		IsMissionCompleted_D.Add(18,false);
		IsMissionCompleted_D.Add(19,false);
		IsMissionCompleted_D.Add(20,false);
		IsMissionCompleted_D.Add(21,false);
		IsMissionCompleted_D.Add(22,false);
		IsMissionCompleted_D.Add(23,false);
		IsMissionCompleted_D.Add(24,false);
		
		_startingMission = 1;
		_m6LevelReachedAtGame = 1;
		IsPlayedWithOnlyBatAtGame = true;
		Start ();
	}
	
    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static MissionManager GetInstance()
	{
		if (_instance == null) {
			return _instance = new MissionManager();
		} else {
			return _instance;
		}
	}

	
	/// <summary>
	/// The class does not derive from MonoBehaviour, so Unity does not call Awake, Start or Update
	/// on it.
	/// </summary>
	void Awake () 
	{
	}
	// Use this for initialization
	void Start () 
	{
		// Mission 17 therefore needs a score strictly higher than the saved high score.
		_missionVariables_D[17] = StatsManager._instance.GetSavedGameHighScore();
		GetSaveStartingMission();
		GetSaveUpdateMissionStatus();
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Checks the three ids from _startingMission; the start must stay between 1 and 22 so every
	/// key exists. Most missions need their counter to reach the target. Missions 3, 6, 12 and 15
	/// need to equal it, mission 17 needs to exceed it and mission 21 needs only its flag.
	/// Completed missions are never unset here.
	/// </summary>
	public  void CheckMissionStatus()
	{
		for(int i = _startingMission ; i < (_startingMission + 3) ; i++)
		{
			if(IsMissionCompleted_D[i] == false)
			{
				
				switch(i)
				{
			
				case 1:
					if(_m1EnemiesKilledAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 2:
					if(_m2GameCount >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 3:
					if(_m3LevelsCompletedAtGame == _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
					
				case 4:
					if(_m4EnemiesKilledAtGame >= _missionVariables_D[i] )
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 5:
					if(_m5EnemiesKillWithMeleeAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 6:
					if(_m6LevelReachedAtGame == _missionVariables_D[i] )
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 7:
					if(_m7SpendedSouls >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
					
				case 8:
					if(_m8MeleeEnemyKilledAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 9:
					if(_m9RangedEnemyKillWithPistolAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 10:
					if(_m10EnemiesKillWithAssaultRifleAtGame >= _missionVariables_D[i] )
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 11:
					if(_m11PlayerJumpCountAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
					
				case 12:
					if(_m12LevelReachedAtGame == _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 13:
					if(_m13SoulJarsPickedAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 14:
					if(_m14SpecialSkillUsedCountAtGame >= _missionVariables_D[i] )
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 15:
					if(_m15LevelsCompletedWithBatAtGame == _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
					
				case 16:
					if(_m16EnemiesKilledAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 17:
					if(_m17HighScore > _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 18:
					if(_m18EnemiesKillWithShotGunAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 19:
					if(_m19SpendedSouls >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
					
				case 20:
					if(_m20EnemiesKillWithSplSkillAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 21:
					if(_m21IsAutoRevived)
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 22:
					if(_m22EnemiesKillWithAssaultRifleAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				
				case 23:
					if(_m23SoulsCollectedAtGame >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
					
				case 24:
					if(_m24CollectedSkullCount >= _missionVariables_D[i])
					{	
						IsMissionCompleted_D[i] = true;
					}
					break;
				}
				
			// All flags are saved after each unfinished mission is checked, whether or not its
			// flag changed.
			SaveMissionStatus();
			}
		}
		
		// When all three missions in the window are done and the window is not the last one, the
		// window moves up by three and is saved. For example, with 4, 5 and 6 done, the start
		// becomes 7.
		int completedCount = 0;
		for(int i = _startingMission ; i < (_startingMission + 3) ; i++)
		{
			if(IsMissionCompleted_D[i])
			{
				completedCount++;
			}
		}
		if(completedCount == 3 && _startingMission < 22)
		{
			_startingMission = _startingMission + 3;	
			SaveStartingMission(_startingMission);
		}
	}
	
	/// <summary>
	/// The counters for missions 2, 7, 16, 17, 19, 21 and 24 are kept across runs.
	/// </summary>
	public void ResetVariablesAtGame()
	{
		_m1EnemiesKilledAtGame = 0;
		_m3LevelsCompletedAtGame= 0;
		_m4EnemiesKilledAtGame = 0;
		_m5EnemiesKillWithMeleeAtGame = 0;
		// The mission 6 counter restarts at 1, as the constructor also sets it, while the mission
		// 12 counter restarts at 0.
		_m6LevelReachedAtGame = 1;
		_m8MeleeEnemyKilledAtGame = 0;
		_m9RangedEnemyKillWithPistolAtGame = 0;
		_m10EnemiesKillWithAssaultRifleAtGame = 0;
		_m11PlayerJumpCountAtGame = 0;
		_m12LevelReachedAtGame = 0;
		_m13SoulJarsPickedAtGame = 0;
		_m14SpecialSkillUsedCountAtGame = 0;
		_m15LevelsCompletedWithBatAtGame = 0;
		_m18EnemiesKillWithShotGunAtGame = 0;
		_m20EnemiesKillWithSplSkillAtGame = 0;
		_m22EnemiesKillWithAssaultRifleAtGame = 0;
		_m23SoulsCollectedAtGame = 0;
		IsPlayedWithOnlyBatAtGame = true;
	}
	
	/// <summary>
	/// Writes the window start and every completion flag.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefs.SetInt("StartingMission", _startingMission);
		SaveMissionStatus();
	}
	
	public void SaveStartingMission(int mission)
	{
		_startingMission = mission;
		PlayerPrefs.SetInt("StartingMission", _startingMission);
	}
	
	/// <summary>
	/// Without a saved key, the current value is kept and returned.
	/// </summary>
	public int GetSaveStartingMission()
	{
		if(PlayerPrefs.HasKey("StartingMission"))
		{
			_startingMission = PlayerPrefs.GetInt("StartingMission");
		}
		return _startingMission;
	}
	
	/// <summary>
	/// Keys run from Mission1 to the dictionary count, so ids must run from 1 to that count without
	/// gaps. Flags are stored as the strings true and false.
	/// </summary>
	public void SaveMissionStatus()
	{
		for(int i = 1 ; i<=IsMissionCompleted_D.Count ; i++)
		{
			string str = "Mission";
			str += i;
			if (IsMissionCompleted_D[i] == false)
			{
				PlayerPrefs.SetString(str, "false");
			}	
			else
			{
				PlayerPrefs.SetString(str, "true");
			}
		}
	}
	
	/// <summary>
	/// Anything other than the stored string true, including a missing key, loads as not completed.
	/// </summary>
	public void GetSaveUpdateMissionStatus()
	{
		for(int i = 1 ; i<=IsMissionCompleted_D.Count ; i++)
		{
			string str = "Mission";
			str += i;
			string savedStatus = PlayerPrefs.GetString(str);
			if(savedStatus == "true")
			{
				IsMissionCompleted_D[i] = true;
			}
			else
			{
				IsMissionCompleted_D[i] = false;
			}
		}
	}
	
	/// <summary>
	/// Repeats Start's reads of the window start and flags, but leaves target 17 unchanged.
	/// </summary>
	public void OnLoad()
	{
		GetSaveStartingMission();
		GetSaveUpdateMissionStatus();
	}
	
	
}
