/*
 * Runs the in-game loop. Awake stores this instance in the static _manager field and sets the
 * shared game mode to in-game. Start loads the saved level and puts the player and camera at its
 * spawn point. Each Update checks missions, the level objective, automatic potion use and spent
 * souls, and ends the run when health reaches zero; it does nothing while the run is not started,
 * over, on hold or paused. A met objective schedules a portal, and OnGUI handles reloading a level
 * behind a loading texture. Most state lives in the GlobalVariables, StatsManager, MissionManager
 * and UIManager singletons.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Static handle set in Awake, through which the game-over screen calls ResetAtGame.
	/// </summary>
	public static GameManager _manager;
	[System.NonSerialized] public GameObject _playerObj;
	private PlayerManager _playerScriptMgr;
	private GameObject _currentLevelStage;
	private GameObject _currentLevelAI;
	/// <summary>
	/// Adds up Time.deltaTime in OnGUI while a level load is shown, and goes back to 0 once it
	/// reaches 2.
	/// </summary>
	private float _levelLoadtime;
	/// <summary>
	/// Guards the one-time clear and reload in OnGUI. IsLevelObjectiveAchieved sets it false so the
	/// next loading pass rebuilds the level.
	/// </summary>
	private bool IsLevelInit;
	private float _soulsElapsedTime;
	private Vector3 _playerSpawnPos;
	/// <summary>
	/// Once an objective is met this stops the per-frame objective, potion and soul checks.
	/// LoadLevel sets it false again.
	/// </summary>
	private bool IsLevelEnded;
	
	private void Awake()
	{
		// Called before this class reads GlobalVariables._instance.
		GlobalVariables.GetInstance();
		_manager = this;
		GlobalVariables._instance._gameMode = GlobalVariables.GameMode.INGAME;
	}

	private void Start()
	{
		_playerObj = GlobalVariables._instance.GetPlayerReference();
		// Starts at the origin. LoadLevel replaces it with the position of the stage's
		// PlayerSpawnPos child.
		_playerSpawnPos = new Vector3();
		// LoadLevel must come before the next two lines, because it fills _playerSpawnPos, which
		// the player position and camera use.
		LoadLevel(GlobalVariables._instance.GetSavedLevelPlayed());
		_playerObj.transform.position = _playerSpawnPos;
		transform.GetComponent<CameraManager>().SetCamera(_playerSpawnPos);
		AdManger.GetInstance().SetCameras();
		GlobalVariables._instance.IsCameraEnabled = true;
		StatsManager._instance._scoreAtGame = 0;
		StatsManager._instance.UpdateUpgrades();
	}

	private void Update()
	{
		if(!GlobalVariables._instance.IsGameStarted || GlobalVariables._instance.IsGameOver || 
			GlobalVariables._instance.IsGameOnHold || GlobalVariables._instance.IsGamePaused)
		{
			return;
		}

		// While the level has not ended, missions, the objective, potions and spent souls are
		// checked in that order.
		if(!IsLevelEnded)
		{
			MissionManager._instance.CheckMissionStatus();
			IsLevelObjectiveAchieved();
			PotionUpdate();
			SoulCountUpdate();
		}
		// This runs even after the level ended. Setting IsGameOnHold and IsGameOver makes the
		// guard above return on later frames, so the end-of-run resets happen once. When the
		// active mission window starts at 1, the mission 2 game counter goes up.
		if(GlobalVariables._instance._playerHealth <= 0)
		{
			GlobalVariables._instance.IsGameOnHold = true;
			GlobalVariables._instance.IsGameOver = true;
			if(MissionManager._instance._startingMission == 1)
			{
				MissionManager._instance._m2GameCount += 1;
			}
			StatsManager._instance.ResetAtGame();
			UIManager._instance.ResetAtGame();
			MissionManager._instance.ResetVariablesAtGame();
		}
	}
	
	/// <summary>
	/// Compares the counter for the level's objective kind with its target. Jars must match the
	/// target exactly; souls and kills must reach at least the target. Any other kind is never
	/// achieved here. For example, with a souls target of 50, collecting 52 souls counts as
	/// achieved.
	/// </summary>
	private void IsLevelObjectiveAchieved()
	{
		int _savedLevel = GlobalVariables._instance.GetSavedLevelPlayed();

		bool achieved = false;
		if(StatsManager._instance._currentLevelObjective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS)
		{
			if(StatsManager._instance._JarsCollectedAtLevel == StatsManager._instance.GetLevelObjectiveJarsAtLevel())
			{
				achieved = true;
			}
		}
		else if(StatsManager._instance._currentLevelObjective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS)
		{
			if(StatsManager._instance._soulsCollectedAtLevel >= StatsManager._instance.GetLevelObjectiveSoulsAtLevel())
			{
				achieved = true;
			} 
		}
		else  if(StatsManager._instance._currentLevelObjective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES)
		{
			if(StatsManager._instance._enemiesKilledAtLevel >= StatsManager._instance.GetLevelObjectiveEnemiesAtLevel())
			{
				achieved = true;
			}
		}
		
		if(achieved)
		{
		  

            // The level only ends with the player on the ground; while the player is airborne the
            // check repeats each frame. Ending clears IsLevelInit so OnGUI reloads on the next
            // load, sets IsLevelEnded, freezes play and invokes ActivatePortal after 2.5 seconds.
            if (_playerObj.transform.GetComponent<PlayerManager>().playerController.isGrounded == true)
            {
                IsLevelInit = false;
                IsLevelEnded = true;
                Invoke("ActivatePortal", 2.5f);
                GlobalVariables._instance.IsInGameFreeze = true;
            }
           
		}
	}
	
	/// <summary>
	/// Called by name through Invoke. The portal is placed 1.5 units above the player's position at
	/// call time, and it is stored in GlobalVariables, where ClearLevel nulls it.
	/// </summary>
	private void ActivatePortal()
	{
		GameObject PortalPref = Resources.Load("PortalPref") as GameObject;
        var position = new Vector3(_playerObj.transform.position.x, _playerObj.transform.position.y + 1.5f, _playerObj.transform.position.z);
		GlobalVariables._instance._portalObj = Instantiate(PortalPref, position, PortalPref.transform.rotation) as GameObject;
	}

	private void OnGUI()
	{
		if(GlobalVariables._instance.IsScreenLoading)
		{
			Texture LoadScreen = Resources.Load("Loading") as Texture;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadScreen); 
		}

		// While a load is flagged, the loading texture covers the screen. The first pass with
		// IsLevelInit false clears the scene and loads the saved level, then sets IsLevelInit so
		// this happens once per load. When _levelLoadtime reaches 2, the flag and level variables
		// are reset, LevelStart places the player and the timer returns to 0.
		if(GlobalVariables._instance.IsLevelLoading)
		{
			_levelLoadtime += Time.deltaTime;
			Texture LoadScreen = Resources.Load("Loading") as Texture;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadScreen); 
			
				if(IsLevelInit == false)
				{
					ClearLevel();
					IsLevelInit = true;
					LoadLevel(GlobalVariables._instance.GetSavedLevelPlayed());
				}

			if(_levelLoadtime >= 2)
			{
				GlobalVariables._instance.IsLevelLoading = false;
				GlobalVariables._instance.ResetLevelVariable();
				LevelStart();
				_levelLoadtime = 0;
			}
			
		}
		
	}
	
	/// <summary>
	/// Uses a potion automatically when health falls below 30 percent of full health. Full health
	/// is the upgrade table value at the current index plus added health. For example, a table
	/// value of 100 plus 20 gives 120; at 35 health the percentage is about 29.2, so health becomes
	/// 120 and one potion is spent and saved.
	/// </summary>
	private void PotionUpdate()
	{
		if(StatsManager._instance._playerHealthPotion > 0)
		{
			float currentHealth =  GlobalVariables._instance._playerHealth;
			
			float fullHealth =  StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue]
				+ GlobalVariables._instance._playerAddedHealth ;
			
			float percentage = currentHealth/fullHealth * 100f;
			
			if(percentage < 30)
			{
				
				UIManager._instance.IsPlayerHealthGlowActive = true;
				GlobalVariables._instance._playerHealth = fullHealth;
				StatsManager._instance._playerHealthPotion--;
				if(StatsManager._instance._playerHealthPotion < 0)
				{
					StatsManager._instance._playerHealthPotion = 0;
				}
				StatsManager._instance.SaveUpgradeHealthPotion();
			}
			
		}
	}
	
	/// <summary>
	/// Moves souls spent since the last frame out of the saved total. They are added to the mission
	/// 7 or mission 19 counter when that mission starts the active window. They are then subtracted
	/// from _soulsCollectedTotal, and the spent count is zeroed before saving, so each spent soul
	/// is counted once.
	/// </summary>
	private void SoulCountUpdate()
	{
		if(GlobalVariables._instance._soulsSpended > 0)
		{
			if(MissionManager._instance._startingMission == 7)
			{
				MissionManager._instance._m7SpendedSouls = MissionManager._instance._m7SpendedSouls + GlobalVariables._instance._soulsSpended ;
			}
			else if(MissionManager._instance._startingMission == 19)
			{
				MissionManager._instance._m19SpendedSouls = MissionManager._instance._m19SpendedSouls + GlobalVariables._instance._soulsSpended;
			}
			
			StatsManager._instance._soulsCollectedTotal = StatsManager._instance._soulsCollectedTotal - GlobalVariables._instance._soulsSpended;
			GlobalVariables._instance._soulsSpended = 0;
			if(GlobalVariables._instance._soulsSpended == 0)
			{
				StatsManager._instance.SaveTotalSoulsCollected();
			}

		}
	}
	
	/// <summary>
	/// Called from OnGUI after the loading delay. It resets level stats and UI, then moves the
	/// player and camera to the spawn point filled by the preceding LoadLevel. It leaves the game
	/// on hold, so Update skips its checks until IsGameOnHold is cleared.
	/// </summary>
	private void LevelStart()
	{
		LevelReset();
		
		_playerObj.transform.position = _playerSpawnPos;
		transform.GetComponent<CameraManager>().SetCamera(_playerSpawnPos);
		
		GlobalVariables._instance.IsGamePaused = false;
		GlobalVariables._instance.IsGameOnHold = true;
		Time.timeScale = 1;
	}
	
	public void Pause()
	{
		
	}
	
	public void LevelReset()
	{
		StatsManager._instance.ResetAtLevel();
		UIManager._instance.ResetAtLevel();
	}
	
	/// <summary>
	/// Returns progress to level 1 and saves it, then sets health to the upgraded base value
	/// without added health and clears per-run level, mission and UI state. The pause, hold and
	/// freeze flags and the score are left as they are.
	/// </summary>
	public void ResetAtGame()
	{
		GlobalVariables._instance._currentLevel = 1;
		GlobalVariables._instance.SaveLevelPlayed();
		GlobalVariables._instance._playerHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];
		LevelReset();
		MissionManager._instance.ResetVariablesAtGame();
		UIManager._instance.ResetAtGame();
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Does the same resets as ResetAtGame, and also clears pause, hold and freeze and zeroes the
	/// run score.
	/// </summary>
	public void Restart()
	{
		GlobalVariables._instance._currentLevel = 1;
		GlobalVariables._instance.SaveLevelPlayed();
		GlobalVariables._instance._playerHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];
		GlobalVariables._instance.IsGamePaused = false;
		GlobalVariables._instance.IsGameOnHold = false;
		GlobalVariables._instance.IsInGameFreeze = false; 
		LevelReset();
		MissionManager._instance.ResetVariablesAtGame();
		UIManager._instance.ResetAtGame();
		Time.timeScale = 1;
		StatsManager._instance._scoreAtGame = 0;
	}

	public void Resume()
	{
		GlobalVariables._instance.IsInGameFreeze = false;
		GlobalVariables._instance.IsGamePaused = false;
		GlobalVariables._instance.IsGameOnHold = false;
		Time.timeScale = 1;
	}

	public void MainMenu()
	{
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Builds a level from Resources prefabs: a background, the stage and the enemy set named by
	/// the wrapped level number, plus the stage's soul jars. The stage needs a PlayerSpawnPos
	/// child. Wrapped levels 1 to 6 use the first background and 7 to 15 the second, so level 22
	/// wraps to 7 and uses Level_BG_2.
	/// </summary>
	public void LoadLevel(int level)
	{
		// Levels above 15 wrap into 1 to 15, e.g. 17 becomes 2 and 30 becomes 15.
		if(level > 15)
		{
			int t = (level-1)/15;
			level = level - (15 * t);
		}
		
		GlobalVariables._instance._soundManagerInst.PlayBG("gameplaybg_1",true,true);
		
		StatsManager._instance.UpdatesAtLevel();
		
		//LEVEL ENV LOAD
		string levelBGStr = string.Empty;
		if(level < 7)
		{
			levelBGStr = "Level_BG_1";
		}
		else
		{
			levelBGStr = "Level_BG_2";
		}
		GameObject levelBGObj = Resources.Load(levelBGStr) as GameObject;
		GameObject levelBG = Instantiate(levelBGObj)as GameObject;
		
		
		//LEVEL STAGE LOAD
		string levelStr = "Level_";
		levelStr = levelStr + level;
		GameObject levelObj = Resources.Load(levelStr) as GameObject;
		_currentLevelStage = Instantiate(levelObj) as GameObject;
		_playerSpawnPos = _currentLevelStage.transform.FindChild("PlayerSpawnPos").transform.position;
		
		LoadSoulJars(_currentLevelStage);
		
		
		//LEVEL AI LOAD
		string levelAIObj = "Enemy_Level_";
		levelAIObj = levelAIObj + level;
		GameObject enemyAILevelObj = Resources.Load(levelAIObj) as GameObject;
		_currentLevelAI = Instantiate(enemyAILevelObj) as GameObject;
		
		//Current level's objective loaded
		IsLevelEnded = false;
		// Clearing IsLevelEnded lets Update resume objective checks against the objective kind
		// fetched here.
		StatsManager._instance._currentLevelObjective = StatsManager._instance.GetLevelObjectiveAtLevel();
		
		// These counters take the wrapped level number, and each is written only while its mission
		// is in the active window: 4 to 6 for mission 6 and 10 to 12 for mission 12. The 13 to 15
		// window covers mission 15, which also needs bat-only play and a level of at most 4.
		if(MissionManager._instance._startingMission == 4)
		{
			MissionManager._instance._m6LevelReachedAtGame = level;
		}
		else if(MissionManager._instance._startingMission == 10)
		{
			MissionManager._instance._m12LevelReachedAtGame = level;
		}
		else if(MissionManager._instance._startingMission == 13 && 
			MissionManager._instance.IsPlayedWithOnlyBatAtGame == true && level <= 4)
		{
			MissionManager._instance._m15LevelsCompletedWithBatAtGame = level;
		}
		
		// Every load ends frozen, with the level-change screen shown.
		GlobalVariables._instance.IsInGameFreeze = true;
		UIManager._instance.IsLevelChangeScreenActive = true;
	}
	
	public void LoadSoulJars(GameObject levelObj)
	{
		// Counts consecutive SoulJar_1, SoulJar_2 and so on until a name is missing; spawnPointCount
		// ends as the number found, and a gap stops the scan.
		int spawnPointCount = 0;
		GameObject obj = null;
		List<GameObject> spawnObjs = new List<GameObject>();
		do
		{
			spawnPointCount++;
			string str = "SoulJar_";
			str = str + spawnPointCount;
			
			if(levelObj.transform.FindChild(str))
			{
				obj = levelObj.transform.FindChild(str).gameObject;
				spawnObjs.Add(obj);
			}
			else 
			{
				obj = null;
				spawnPointCount--;
			}
			
		}
		while(obj != null);
		
		// The jar count is the level's jar target when jars are the objective; otherwise it is the
		// first entry of _soulsJar_D. Past saved level 6, when there are more points than jars, a
		// roll can add one more item, which becomes a skull.
		if(spawnPointCount > 0)
		{
			int savedLevel = GlobalVariables._instance.GetSavedLevelPlayed();
			
			int MinSoulJars = 0;
			
			if(StatsManager._instance.GetLevelObjectiveAtLevel() == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS)
			{
				MinSoulJars = StatsManager._instance.GetLevelObjectiveJarsAtLevel();
			}
			else
			{
				MinSoulJars = StatsManager._instance._soulsJar_D[0];
			}
			bool skullSpawned = false;
			if(savedLevel > 6 && spawnObjs.Count > MinSoulJars )
			{
				UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
				// The integer overload excludes the maximum, so rd falls between 0 and 99.
				int rd = UnityEngine.Random.Range(0,100);
				int skullsCollected = StatsManager._instance._skullsCollected;
				int max = 25 ;
				int diff = 5 ;
				
				// The chance falls by 5 per skull already collected: 0 skulls gives rd 0 to 25 (26
				// of 100), and from 6 skulls the chance is below zero and no skull spawns.
				int skullChance = max - (skullsCollected * diff);
				
				if(rd <= skullChance)
				{
					skullSpawned = true;
					MinSoulJars = MinSoulJars + 1;
				}
			}
			// The returned entries index into spawnObjs. When a skull was rolled, the last entry
			// gets the skull prefab and the others get soul jars.
			List<int> rdList = GlobalVariables._instance.GetRandomisedList(MinSoulJars, spawnPointCount);
			for(int i = 0 ; i < rdList.Count ; i++)
			{
				if(i == rdList.Count-1 && skullSpawned == true)
				{ 
					GameObject skull = Resources.Load("SkullPref") as GameObject;
					Vector3 pos = spawnObjs[rdList[i]].transform.position;
					Instantiate(skull,pos,skull.transform.rotation);
				}
				else
				{
					GameObject soulJar = Resources.Load("SoulsJarPref") as GameObject;
					Vector3 pos = spawnObjs[rdList[i]].transform.position;
					Instantiate(soulJar,pos,soulJar.transform.rotation);
				}
			}
		}
	}

	/// <summary>
	/// On quit, the user name, stats, mission progress and global data are saved.
	/// </summary>
	private void OnApplicationQuit()
	{
		StatsManager._instance.SaveUserName();
		StatsManager._instance.SaveData();
		MissionManager._instance.SaveData();
		GlobalVariables._instance.SaveData();
	}

	
	public void ClearEnemyAtLevel()
	{
		Object[] obj = GameObject.FindSceneObjectsOfType(typeof(GameObject));
		foreach (GameObject _obj in obj)
		{
			string layerName = LayerMask.LayerToName(_obj.layer);
			if(layerName == "Melee_AI_L" || layerName == "Ranged_AI_L" 
				|| layerName == "Bloated_AI_L")
			{
				
			}
		}
		
	}
	
	/// <summary>
	/// Resets the player first. Then every scene GameObject found whose layer is not NonDestroy_L,
	/// Sword_L or Bat_L is destroyed, and the portal reference is nulled.
	/// </summary>
	public void ClearLevel()
	{
		_playerObj.transform.GetComponent<PlayerManager>().ResetPlayer();
		
		Object[] obj = GameObject.FindSceneObjectsOfType(typeof(GameObject));
		foreach (GameObject _obj in obj)
		{
			string layerName = LayerMask.LayerToName(_obj.layer);
			if(layerName != "NonDestroy_L" && layerName != "Sword_L" && layerName != "Bat_L")
			{
				Destroy(_obj.gameObject);
			}
		}
		
		GlobalVariables._instance._portalObj = null;
	}
}
