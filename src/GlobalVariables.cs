/*
 * Holds game-wide state in one lazily created instance: timer and health values, game-state flags,
 * per-level enemy counts, weapon damage tables, and PlayerPrefs saves for the level, mute settings
 * and end-of-level statistics. The class is not a MonoBehaviour, so Unity never calls its Start or
 * Update. The constructor calls Start itself, and the timer advances only when another script
 * calls Update each frame. The first GetInstance call builds the instance, reads StatsManager
 * data, loads the saved level, finds the sound objects by tag and applies the saved SFX mute. Save
 * and load methods pair up by PlayerPrefs key, and a load leaves the in-memory value unchanged
 * when its key is absent.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class GlobalVariables {
	//variables
	public static GlobalVariables _instance;
	[System.NonSerialized]
	public List<GameObject> _gameLevelObjects_L; //all level object added here

	//sound
	public SoundManager _soundManagerInst;
	public SoundHandler _soundHandlerInst;

	//Gameobject belongs to player
	public GameObject _playerReference;
	public UnityEngine.Object _menuScreen;

	//For timer and health bar functionality
	public float _deltaTime;
	public float _elapsedTime;
	public float _playerHealth;
	public int _playerAddedHealth; //Deliver kit upgrade
	public float _playerTotalHealth;
	public int _totalEnemies;
	public int _timeInSeconds;
	/// <summary>
	/// -1 means no second has been recorded yet, so the next computed second, including 0, counts
	/// as new.
	/// </summary>
	public int _prevTimeInSeconds;
	public int _timeInMinutes;

	//For game objects functionality //ingame flags
	public bool IsGamePaused;
	public bool IsGameStarted;
	public bool IsGameOver;
	public bool IsGameOnHold;
	public bool IsInGameFreeze;
	public bool IsCameraEnabled;
	public bool IsLeadeBoardActive;
	public bool IsThisBrowserBuild;
	public bool IsMenuIntroPlayed;
	public bool IsPlayerOnMeelAttack;

	public int _currentLevel;
	public bool IsLevelEnded;
	public bool IsLevelLoading;
	public bool IsCameraNeedToShake;
	public float _camShakeIntensity;

	/// <summary>
	/// Maps level numbers 1 to 6 to an enemy count, e.g. level 5 has 12; levels outside that range
	/// have no entry.
	/// </summary>
	public Dictionary<int,int > _levelEnemyCount;
	public GameObject _portalObj;
	public Vector3 _soulSpawnLocation;
	[System.NonSerialized]
	public List<float> _angle;
	//enums
	public enum GameMode{ INGAME, MAINMENU };
	//ingame
	public enum E_MELEEWEAPONSTATE{e_SWORD,e_BASEBALLBAT};
	public enum E_RANGEDWEAPONSTATE{e_RIFILE,e_SHORTGUN,e_ASSAULTRIFILE};

	/// <summary>
	/// Keys 0 and 1, as many as E_MELEEWEAPONSTATE has values; the ranged table has keys 0 to 2, as
	/// many as E_RANGEDWEAPONSTATE has values.
	/// </summary>
	public Dictionary<int,int> _meleeWeaponDamage;
	public Dictionary<int,int> _rangeWeaponDamage;

	public GameMode _gameMode;

	//Store
	public bool IsStoreActive;

	//For saving sound on pausemenu
	public bool IsMusicMute;
	public bool IsSFXMute;

	//For saving game congratulation data

	public int _GC_TimeSpendedAtLevel;
	public int _GC_TimeSpendedAtGame;
	public int _GC_Scored;
	public int _GC_SoulsCollected;
	public int _soulsSpended;

	public bool IsScreenLoading; //to call the preloader

	public bool IsQuitScreenActive; //to block the back button on creen

	private GlobalVariables() {
		IsCameraEnabled = true;
		_currentLevel = 1;
		IsPlayerOnMeelAttack = true;
		//dictionary
		_levelEnemyCount = new Dictionary<int, int>(){
			{1,9},
			{2,10},
			{3,10},
			{4,10},
			{5,12},
			{6,12},
		};
		// new GameObject() adds an empty object to the loaded scene as soon as the instance is
		// built.
		_portalObj = new GameObject();
		_soulSpawnLocation = new Vector3();
		_angle = new List<float>();
		_gameLevelObjects_L = new List<GameObject>();
		_meleeWeaponDamage = new Dictionary<int, int>{
			{0,20},
			{1,25}
		};
		_rangeWeaponDamage = new Dictionary<int, int>{
			{0,20},
			{1,25},
			{2,35}
		};

		// Seeds Unity's random generator from the clock's tick count, cast to int.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		ScreenResolutionManager.GetInstance();
		// StatsManager.GetInstance runs before Start because Start reads StatsManager._instance
		// for the player's health.
		StatsManager.GetInstance();
		MissionManager.GetInstance();
		Start();
		// Set after Start, so a new instance always begins in MAINMENU mode.
		_gameMode = GameMode.MAINMENU;
		// Scene objects tagged SoundManager and SoundHandler must exist when the instance is first
		// built; FindGameObjectWithTag returns null otherwise and GetComponent would then throw.
		_soundManagerInst = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		_soundHandlerInst = GameObject.FindGameObjectWithTag("SoundHandler").GetComponent<SoundHandler>();
		// Needs _soundHandlerInst, so it runs after both lookups.
		UpdatingSavedSounds();
	}

	public static GlobalVariables GetInstance() {
		if(_instance == null) {
			return (	_instance = new GlobalVariables());
		}

		return _instance;
	}

	void Awake(){
	}

	/// <summary>
	/// Puts flags and timers into a fresh-game state, then overwrites _currentLevel with the saved
	/// level if one exists, so the 1 assigned just before is only the default.
	/// </summary>
	void Start() {

		IsThisBrowserBuild = false;
		IsGameStarted = false;
		IsGamePaused = false;
		IsGameOver = false;
		IsGameOnHold = false;
		IsInGameFreeze = false;
		_playerHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];
		_playerAddedHealth = 0;
		_deltaTime = 0;
		_elapsedTime = 0;
		_timeInMinutes = 0;
		_timeInSeconds = 0;
		_prevTimeInSeconds = -1;
		_currentLevel = 1;
		GetSavedLevelPlayed();

	}

	public void Update() {


		// While paused or over, the frame delta is zero and elapsed time stops growing.
		if( _instance.IsGamePaused == true || _instance.IsGameOver == true) {
			_deltaTime = 0;
		}
		else{
			_deltaTime = Time.deltaTime;
			_elapsedTime += _deltaTime;

			// Seconds within the current minute: with 125.4 s elapsed and 2 minutes counted,
			// (int)125.4 - 120 = 5.
			_timeInSeconds = (int)_elapsedTime - (_timeInMinutes*60);

			//for game congratulation
			_GC_TimeSpendedAtLevel = (int)_elapsedTime;
			_GC_TimeSpendedAtGame = (int)_elapsedTime;

			// Rollover: at 60.2 s elapsed with 0 minutes, seconds computes to 60, so minutes
			// becomes 1 and seconds 0; the next frame computes (int)60.3 - 60 = 0.
			if(_timeInSeconds > 59 && _timeInSeconds != _prevTimeInSeconds) {
				_timeInMinutes++;
				_timeInSeconds = 0;
				_prevTimeInSeconds = -1; //to remove repeated data entry
			}

			// Remembers the last second seen, which the rollover check compares against.
			if(_timeInSeconds != _prevTimeInSeconds) {
				_prevTimeInSeconds = _timeInSeconds;
			}
		}
	}

	//save total time game played
	public void SaveGCTimeSpendedAtGame(){
		PlayerPrefs.SetInt("GCTimeSpendedAtGame",_GC_TimeSpendedAtGame);
	}
	
	/// <summary>
	/// Returns the stored total if the key exists, otherwise the current field value; either way
	/// the field ends up equal to the return value.
	/// </summary>
	public int GetSavedGCTimeSpendedAtGame(){
		if(PlayerPrefs.HasKey("GCTimeSpendedAtGame")){
			_GC_TimeSpendedAtGame = PlayerPrefs.GetInt("GCTimeSpendedAtGame");
		}
		return _GC_TimeSpendedAtGame;
	}

	//save total time level played
	public void SaveGCTimeSpendedAtLevel(){
		PlayerPrefs.SetInt("GCTimeSpendedAtLevel",_GC_TimeSpendedAtLevel);
	}
	
	public int GetSavedGCTimeSpendedAtLevel(){
		if(PlayerPrefs.HasKey("GCTimeSpendedAtLevel")){
			_GC_TimeSpendedAtLevel = PlayerPrefs.GetInt("GCTimeSpendedAtLevel");
		}
		return _GC_TimeSpendedAtLevel;
	}

	//save total score 
	public void SaveGCScored(){
		PlayerPrefs.SetInt("GCScored",_GC_Scored);
	}
	
	public int GetSavedGCScored(){
		if(PlayerPrefs.HasKey("GCScored")){
			_GC_Scored = PlayerPrefs.GetInt("GCScored");
		}
		return _GC_Scored;
	}

	//save total souls collected
	public void SaveGCSoulsCollected(){
		PlayerPrefs.SetInt("GCSoulsCollected",_GC_SoulsCollected);
	}
	
	public int GetSavedGCSoulsCollected(){
		if(PlayerPrefs.HasKey("GCSoulsCollected")){
			_GC_SoulsCollected = PlayerPrefs.GetInt("GCSoulsCollected");
		}
		return _GC_SoulsCollected;
	}

	public void SaveLevelPlayed() {

		PlayerPrefs.SetInt("LevelPlayed", _currentLevel);
	}

	/// <summary>
	/// Called from Start, so a saved level replaces the default of 1 at startup.
	/// </summary>
	public int GetSavedLevelPlayed() {

		if (PlayerPrefs.HasKey("LevelPlayed")) {
			_currentLevel = PlayerPrefs.GetInt("LevelPlayed");
		}

		return _currentLevel;
	}

	/// <summary>
	/// Stores the flag as the string true or false; GetSavedMusicStatus reads any other stored
	/// string as false.
	/// </summary>
	public void SaveMusicStatus(bool status) {
		IsMusicMute = status;
		if (IsMusicMute)
			PlayerPrefs.SetString("MusicStatus", "true");
		else
			PlayerPrefs.SetString("MusicStatus", "false");
	}

	public bool GetSavedMusicStatus() {
		if (PlayerPrefs.HasKey("MusicStatus")) {
			string savedData=PlayerPrefs.GetString("MusicStatus");
			if (savedData=="true")
				IsMusicMute = true;
			else
				IsMusicMute = false;
		}
		
		return IsMusicMute;
	}


	public void SaveSFXStatus(bool status) {
		IsSFXMute = status;
		if (IsSFXMute)
			PlayerPrefs.SetString("SFXStatus", "true");
		else
			PlayerPrefs.SetString("SFXStatus", "false");
	}
	
	public bool GetSavedSFXStatus() {
		if (PlayerPrefs.HasKey("SFXStatus")) {
			string savedData=PlayerPrefs.GetString("SFXStatus");
			if (savedData=="true")
				IsSFXMute = true;
			else
				IsSFXMute = false;
		}
		
		return IsSFXMute;
	}


	/// <summary>
	/// Maps the saved SFX mute to the handler's volume: muted gives 0, otherwise 1.
	/// </summary>
	private void UpdatingSavedSounds() {
		if (GetSavedSFXStatus()) {
			_soundHandlerInst.SetSFXVolume(0);
		}
		else
			_soundHandlerInst.SetSFXVolume(1);

	}

	/// <summary>
	/// Writes the level and both mute flags in the same string format as SaveMusicStatus and
	/// SaveSFXStatus, without changing the in-memory flags.
	/// </summary>
	public void SaveData() {
		SaveLevelPlayed();
		if (IsSFXMute)
			PlayerPrefs.SetString("SFXStatus", "true");
		else
			PlayerPrefs.SetString("SFXStatus", "false");
		if (IsMusicMute)
			PlayerPrefs.SetString("MusicStatus", "true");
		else
			PlayerPrefs.SetString("MusicStatus", "false");
	}

	/// <summary>
	/// Run reset: besides what ResetLevelVariable does, it also clears the started, leaderboard and
	/// quit-screen flags and restores base health; timers are left to ResetTime.
	/// </summary>
	public void ResetVariables() {

		IsGameStarted = false;

		IsGamePaused = false;

		IsGameOver = false;

		IsGameOnHold = false;

		IsInGameFreeze = false;

		IsLeadeBoardActive = false;

		_playerHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];

		_totalEnemies = StatsManager._instance.GetLevelObjectiveEnemiesAtLevel();

		IsQuitScreenActive = false;
	}
	
	public void ResetLevelVariable() {
		
		IsGamePaused = false;
		
		IsGameOver = false;
		
		IsGameOnHold = false;
		
		IsInGameFreeze = false;
		
		_totalEnemies = StatsManager._instance.GetLevelObjectiveEnemiesAtLevel();
		
	}

	/// <summary>
	/// _prevTimeInSeconds goes back to -1 so the first second is recorded again;
	/// _GC_TimeSpendedAtGame is not cleared here.
	/// </summary>
	public void ResetTime() {

		_deltaTime = 0;

		_elapsedTime = 0;
		
		_timeInMinutes = 0;
		
		_timeInSeconds = 0;
		
		_prevTimeInSeconds = -1;

		_GC_TimeSpendedAtLevel = 0;
	}

	
	public void SetObjAsPlayer(GameObject player) {
		_playerReference = player;
	}

	public GameObject GetPlayerReference() {
		return _playerReference;
	}

	public void SetSoulSpawnLocation(Vector3 loc){
		_soulSpawnLocation = loc;
	}
	public Vector3 GetSoulSpawnLocation(){
		return _soulSpawnLocation;
	}
	
	public void SetGameOver(bool var) {
		IsGameOver = var;
	}
	
	/// <summary>
	/// Appends without checking for duplicates; GetLevelObjList returns this same list, not a copy.
	/// </summary>
	public void AddLevelObject(GameObject obj) {
		_gameLevelObjects_L.Add(obj);
	}
	
	public List<GameObject> GetLevelObjList() {
		return _gameLevelObjects_L;
	}

	#region Other fuctions common
	/// <summary>
	/// Returns requireCount distinct ints from 0 to maxCount-1 in random order, or an empty list
	/// when requireCount exceeds maxCount or is zero. A random draw that is already in the list is
	/// rejected and drawn again.
	/// </summary>
	public List<int> GetRandomisedList(int requireCount,int maxCount){
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		List<int> result = new List<int>();
		if(maxCount >= requireCount){
			int count = requireCount;
			if(requireCount > maxCount){
				requireCount = maxCount;
			}
			while (count > 0){
				bool exist = false;
				int data = UnityEngine.Random.Range(0,maxCount);
				//if all values that are not existing in the list is 
				if(result.Count == maxCount-1){
					for(int i =0;i<maxCount;i++){
						bool isNotRepeated = true;
						for(int j = 0;j<result.Count;j++){
							if(i == result[j]){
								isNotRepeated = false;
								break;
							}
						}
						if(isNotRepeated){
							data = i;
							break;
						}
					}
				}
				else{
					if(result.Count > 0){
						for (int j = 0; j < result.Count ; j++) {
							if (data == result[j]) {
								exist = true;
								break;
							}
						}
					}

				}
				// A duplicate draw leaves count unchanged, so the loop draws again.
				if (!exist) {
					result.Add(data);
					count--;
				}

			}
		}
		return result;

	}
	#endregion

}
