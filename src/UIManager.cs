/*
 * Draws the in-game heads-up display with Unity's immediate-mode GUI and opens the overlay screens
 * that freeze play. Start loads textures, prefabs and styles, and InitGUIObj converts every
 * reference rect through ScreenResolutionManager. OnGUI then acts as a small state machine: the
 * first call after a game start resets per-game counters and enters the level-change phase, the
 * next call spawns the level-change prefab once, and after that phase ends it draws the HUD and,
 * on game over, spawns the revive or game-over screen. Each screen it opens schedules PauseTime
 * one second later to set Time.timeScale to 0, and each Deactivate method cancels that call and
 * destroys its screen. The once-flags, which other scripts reach through the static _instance,
 * must be cleared by ResetAtLevel, ResetAtGame or the Deactivate methods before a screen can open
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so it holds whichever UIManager woke most recently.
	/// </summary>
	public static UIManager _instance;
	[NonSerialized]
    public bool IsGameOverScreenActive = false;
	[NonSerialized]
    public bool IsLevelChangeScreenActive = false;
	/// <summary>
	/// Set when the game-over screen is spawned, so the saving and reporting block in OnGUI runs
	/// once per game over.
	/// </summary>
	[NonSerialized]
    public bool IsGameOverTrigOnce = false;
	/// <summary>
	/// Ensures the revive offer is made at most once until ResetAtGame or DeactivateGameOverScreen
	/// clears it.
	/// </summary>
	[NonSerialized]
	public bool IsReviveTrigOnce = false;
	/// <summary>
	/// While true, OnGUI returns before the game-over block, so game-over handling waits until the
	/// revive screen is closed.
	/// </summary>
	[NonSerialized]
	public bool IsReviveActive = false;
	
	
	/// <summary>
	/// These pairs hold screen-space sizes and positions that InitGUIObj fills from reference
	/// values; x is width and y is height for the sizes.
	/// </summary>
	Vector2 _pauseBtnSize, _pauseBtnPos;
	Vector2 _coinsCollectedStrSize, _coinsCollectedStrPos;
	Vector2 _coinSize, _coinPos;
	Vector2 _levelObjIconSize, _levelObjIconPos;
	Vector2 _currentCountStrSize, _currentCountStrPos;
	Vector2 _totalCountStrSize, _totalCountStrPos;
	Vector2 _levelObjBgSize, _levelObjBgPos;
	Vector2 _playerHealthBgSize, _playerHealthBgPos;
	Vector2 _playerHealthSize, _playerHealthPos;
	Vector2 _playerHealthGlowSize, _playerHealthGlowPos;
	Vector2 _playerFaceSize, _playerFacePos;
	Vector2 _playerFaceGlowSize, _playerFaceGlowPos;
	Vector2 _healthPotionSize, _healthPotionPos;
	Vector2 _healthPotionStrSize, _healthPotionStrPos;
	
	
	[NonSerialized]
	public Texture coinTex;
	[NonSerialized]
	public Texture levelObjBgTex;
	[NonSerialized]
	public Texture levelObjTex;
	[NonSerialized]
	public Texture levelObjSoulTex;
	[NonSerialized]
	public Texture levelObjJarsTex;
	[NonSerialized]
	public Texture levelObjEnemyTex;
	[NonSerialized]
	public Texture playerHealthBarBgTex;
	[NonSerialized]
	public Texture playerHealthBarTex;
	[NonSerialized]
	public Texture playerHealthBarGlowTex;
	[NonSerialized]
	public Texture playerFaceTex;
	[NonSerialized]
	public Texture healthPotionTex;
	[NonSerialized]
	public Texture playerFaceBgTex;
	
	
	public GUIStyle _pauseBtnStyle;
	public GUIStyle _coinsCollectedStyle;
	public GUIStyle _enemyKilledStyle;
	public GUIStyle _totalEnemyStyle;
	public GUIStyle _healthStyle;
	public GUIStyle _healthPotionStyle;
	public GUIStyle _playerFaceGlowStyle;
	/// <summary>
	/// Rotation angles of the two glow copies, kept between frames: F grows and R shrinks.
	/// </summary>
	float _playerFaceGlowAngleF, _playerFaceGlowAngleR;
	
	/// <summary>
	/// Stays null after Start, so the pause button's look comes only from _pauseBtnStyle, which
	/// SetGUIStyle does not assign and which keeps its serialized value.
	/// </summary>
	[NonSerialized]
	public Texture tempBtnTexture;
	
	SoundHandler _soundHandlerInst;
	GameObject _gameOverScreenPref, _gameOverScreenObj;
	GameObject _pauseScreenPref, _pauseScreenObj;
	GameObject _reviveScreenPref, _reviveScreenObj;
	GameObject _quitToMenuScreen;
	
	public GameObject _levelChangePref;
	
	public GameObject _scoreGO_txt;
	public GameObject _highScoreGo_txt;
	
	/// <summary>
	/// Raised from outside this class; OnGUI accumulates _playerGlowTime while this is true and
	/// clears both once more than 3 seconds have passed.
	/// </summary>
	public bool IsPlayerHealthGlowActive = false;
	public float _playerGlowTime = 0;
	public bool IsReviveBuyDeactive = false;
	/// <summary>
	/// Ensures the level-change prefab is instantiated once per level-change phase; only
	/// ResetAtLevel and the game-start branch of OnGUI set it back to false.
	/// </summary>
	bool IsLevelChangeInit = false;

	
    /// <summary>
    /// Runs before any Start, so other scripts can read _instance from their Start; GlobalVariables
    /// and ScreenResolutionManager are requested here before InitGUIObj and OnGUI use their
    /// _instance fields.
    /// </summary>
    void Awake()
    {
		_instance = this;
		GlobalVariables.GetInstance();
		ScreenResolutionManager.GetInstance();
    }

    void Start()
    {
		// Every load goes through the as cast, which yields null instead of throwing when a
		// resource is missing or has another type.
		playerHealthBarBgTex = Resources.Load("Health_bar_bg")as Texture;
		playerHealthBarTex = Resources.Load("Health_bar_wthout_glow")as Texture;
		playerHealthBarGlowTex = Resources.Load("Health_bar_glow")as Texture;
		// The coin icon and the souls-objective icon load the same resource.
		coinTex = Resources.Load("Soul")as Texture;
		
		levelObjBgTex = Resources.Load("LevelObjective_bg")as Texture;
		
		levelObjSoulTex = Resources.Load("Soul")as Texture;
		levelObjJarsTex = Resources.Load("Jar")as Texture;
		levelObjEnemyTex = Resources.Load("Enemy")as Texture;
		
		// Picks the face texture for the selected player; any value outside the five listed cases
		// falls back to the same texture as player one.
		if(StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_ONE)
		{
			playerFaceTex = Resources.Load("Healthbar_brooke")as Texture;
		}
		else if(StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_TWO)
		{
			playerFaceTex = Resources.Load("Healthbar_Alex")as Texture;
		}
		else if(StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_THREE)
		{
			playerFaceTex = Resources.Load("Healthbar_Jermy")as Texture;
		}
		else if(StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_FOUR)
		{
			playerFaceTex = Resources.Load("Healthbar_Jake")as Texture;
		}
		else if(StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_FIVE)
		{
			playerFaceTex = Resources.Load("Healthbar_Derek")as Texture;
		}
		else
		{
			playerFaceTex = Resources.Load("Healthbar_brooke")as Texture;
		}
		
		playerFaceBgTex = Resources.Load("Healthbar_face")as Texture;
		healthPotionTex = Resources.Load("Health_Potion")as Texture;
		
		// These prefabs are instantiated later in OnGUI, centred on the main camera.
		_gameOverScreenPref = Resources.Load("GameoverScreenPref")as GameObject;
		_pauseScreenPref = Resources.Load("PauseScreenPref")as GameObject;
		_reviveScreenPref = Resources.Load("ReviveScreenPref")as GameObject;
		
		tempBtnTexture = null;
		
		// Both setup calls read screen data from ScreenResolutionManager, so they depend on Awake
		// having requested it.
		InitGUIObj();
		SetGUIStyle();
		
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		
    }
	
	void Update()
	{
		// GlobalVariables gets its per-frame tick from here.
		GlobalVariables._instance.Update();
	}
	
	void OnGUI()
	{
		// On the first GUI event of a new game, this branch resets the time, marks the game as
		// started and enters the level-change phase with play frozen. It also zeroes the per-game
		// soul count and the three GC counters, saving each one right after setting it. Nothing is
		// drawn on this event.
		if(!GlobalVariables._instance.IsGameStarted)
		{
			GlobalVariables._instance.ResetTime();
			GlobalVariables._instance.IsGameStarted = true;
			IsLevelChangeScreenActive = true;
			IsLevelChangeInit = false;
			GlobalVariables._instance.IsInGameFreeze = true;
			StatsManager._instance._soulsCollectedAtGame = 0;
			
			GlobalVariables._instance._GC_SoulsCollected = 0;
			GlobalVariables._instance.SaveGCSoulsCollected();
			GlobalVariables._instance._GC_Scored = 0;
			GlobalVariables._instance.SaveGCScored();
			GlobalVariables._instance._GC_TimeSpendedAtGame = 0;
			GlobalVariables._instance.SaveGCTimeSpendedAtGame();
		}
		else if(IsLevelChangeScreenActive)
		{
			// Spawns the level-change prefab half a unit below the camera centre and restarts the
			// per-level time counter. IsLevelChangeScreenActive stays true until other code clears
			// it, and no HUD is drawn until then.
			if(!IsLevelChangeInit)
			{
				IsLevelChangeInit = true;
				Instantiate(_levelChangePref, new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y - 0.5f, -3.571941f), _levelChangePref.transform.rotation);
				GlobalVariables._instance._GC_TimeSpendedAtLevel = 0;
				GlobalVariables._instance.SaveGCTimeSpendedAtLevel();
			}
		}
		else
		{
			// The label strings are rebuilt on every GUI event; for example, 12 souls gives "x
			// 12".
			string tmpCoinsCollectedStr = "x ";
			   
			string tmpEnemiesKilledStr = string.Empty;
			
			string tmpSlashStr = "/";
			
			   
			string tmpPlayerHealthStr = string.Empty;
			
			string tmpSlashStrTwo = "/";
			
			   
			string tmpTotalLevelObjectiveStr = string.Empty;
			
			string tmpCurrentLevelObjectiveStr = string.Empty;
			
			string healthPotionStr = "x ";
			healthPotionStr += StatsManager._instance.GetSavedUpgradeHealthPotion();
			
			
			// Read here and used only in the game-over block to decide whether revive is offered.
			int playedLevel = GlobalVariables._instance.GetSavedLevelPlayed();
			
			// The objective label shows what remains, target minus progress, clamped at 0. With a
			// target of 10 jars and 12 collected, -2 becomes 0. If the objective matches none of
			// the three cases, the label stays empty and levelObjTex keeps its previous texture.
			if(StatsManager._instance._currentLevelObjective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS)
			{
				int jarsCollectedAtLevel = StatsManager._instance._JarsCollectedAtLevel;
				int levelObjectiveJars = StatsManager._instance.GetLevelObjectiveJarsAtLevel();
				int currentLevelObjective = levelObjectiveJars - jarsCollectedAtLevel;
				if(currentLevelObjective < 0)
				{
					currentLevelObjective = 0;
				}
				tmpCurrentLevelObjectiveStr += currentLevelObjective;
				levelObjTex = levelObjJarsTex;
			}
			else if(StatsManager._instance._currentLevelObjective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS)
			{
				int soulsCollected = StatsManager._instance._soulsCollectedAtLevel;
				int levelObjectiveSouls = StatsManager._instance.GetLevelObjectiveSoulsAtLevel();
				int currentLevelObjective = levelObjectiveSouls - soulsCollected;
				if(currentLevelObjective < 0)
				{
					currentLevelObjective = 0;
				}
				tmpCurrentLevelObjectiveStr += currentLevelObjective;
				levelObjTex = levelObjSoulTex;
			}
			else if(StatsManager._instance._currentLevelObjective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES)
			{
				int enemiesKilled = StatsManager._instance._enemiesKilledAtLevel;
				int levelObjectiveEnemies = StatsManager._instance.GetLevelObjectiveEnemiesAtLevel();
				int currentLevelObjective = levelObjectiveEnemies - enemiesKilled;
				if(currentLevelObjective < 0)
				{
					currentLevelObjective = 0;
				}
				tmpCurrentLevelObjectiveStr += currentLevelObjective;
				levelObjTex = levelObjEnemyTex;
			}
			
			// The coin label shows the total soul count, not the per-level count used by the
			// objective.
			tmpCoinsCollectedStr += StatsManager._instance._soulsCollectedTotal;
			tmpEnemiesKilledStr += StatsManager._instance._enemiesKilledAtLevel;
			tmpEnemiesKilledStr += tmpSlashStrTwo;
			tmpEnemiesKilledStr += StatsManager._instance.GetLevelObjectiveEnemiesAtLevel();
			
		    // The HUD is hidden while play is on hold or the store is open; the game-over block
		    // further down runs regardless.
		    if(!GlobalVariables._instance.IsGameOnHold && !GlobalVariables._instance.IsStoreActive)
			{
				GUI.DrawTexture(new Rect(_playerHealthBgPos.x, _playerHealthBgPos.y, _playerHealthBgSize.x, _playerHealthBgSize.y), playerHealthBarBgTex);
				// HealBar
				int modifiedPlayerHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue] + GlobalVariables._instance._playerAddedHealth;
				// Maximum health is the upgrade-table entry at the upgraded level plus added
				// health. Current health is clamped into 0..max and written back to
				// GlobalVariables, so drawing the HUD also enforces the cap.
				if(GlobalVariables._instance._playerHealth >= modifiedPlayerHealth)
				{
					GlobalVariables._instance._playerHealth = modifiedPlayerHealth;
				}
				if(GlobalVariables._instance._playerHealth < 0)
				{
					GlobalVariables._instance._playerHealth = 0;
				}
				// The scaling by bar width cancels out, so each fraction equals health divided by
				// max. For example, 30 of 120 with a 250-pixel bar gives 62.5, then 0.25.
				float tmpPlayerHealth = GlobalVariables._instance._playerHealth * _playerHealthSize.x / modifiedPlayerHealth;
				float playerHealthTexX = tmpPlayerHealth / _playerHealthSize.x;
				
				float tmpPlayerHealthGlow = GlobalVariables._instance._playerHealth * _playerHealthGlowSize.x / modifiedPlayerHealth;
				float playerHealthGlowTexX = tmpPlayerHealthGlow / _playerHealthGlowSize.x;
				
		   		// These UV rects cover the left fraction of each texture; drawing that slice into
		   		// the same fraction of the bar's width crops the bar from the right rather than
		   		// squashing it.
		   		Rect tmpHealthTextRect = new Rect(0, 0, playerHealthTexX, 1);
				Rect tmpHealthGlowTextRect = new Rect(0, 0, playerHealthGlowTexX, 1);
				GUI.DrawTextureWithTexCoords(new Rect(_playerHealthPos.x, _playerHealthPos.y, _playerHealthSize.x*tmpHealthTextRect.width, _playerHealthSize.y), playerHealthBarTex, tmpHealthTextRect, true);
				// The glow is skipped at zero health, where its width would be 0 anyway.
				if(GlobalVariables._instance._playerHealth > 0)
				{
					GUI.DrawTextureWithTexCoords(new Rect(_playerHealthGlowPos.x, _playerHealthGlowPos.y, _playerHealthGlowSize.x*tmpHealthGlowTextRect.width, _playerHealthGlowSize.y), playerHealthBarGlowTex, tmpHealthGlowTextRect, true);
				}
				
				tmpSlashStrTwo += modifiedPlayerHealth;
				
				// Produces text such as "30/120".
				tmpPlayerHealthStr += GlobalVariables._instance._playerHealth;
				
				tmpPlayerHealthStr += tmpSlashStrTwo;
				
				// Player Face
				
				
				GUI.DrawTexture(new Rect(_playerFacePos.x, _playerFacePos.y, _playerFaceSize.x, _playerFaceSize.y), playerFaceBgTex);
				
				
				// The face glow lasts 3 seconds from activation. Two copies of the glow style turn
				// in opposite directions at 35 degrees per second, each wrapped back into 0..360.
				// OnGUI runs for several events a frame; the timer and angles advance on Repaint only.
				if(IsPlayerHealthGlowActive)
				{
					float glowDeltaTime = Event.current.type == EventType.Repaint ? Time.deltaTime : 0;
					_playerGlowTime += glowDeltaTime;
					
					if(_playerGlowTime > 3)
					{
						_playerGlowTime = 0;
						IsPlayerHealthGlowActive = false;
					}
					
					// GUI.matrix is saved before RotateAroundPivot and restored after the label,
					// so the rotation affects only this glow copy and not the face or HUD drawn
					// afterwards.
					Matrix4x4 tmpGuiRotInv = GUI.matrix;
					_playerFaceGlowAngleR -= 35f * glowDeltaTime;
					Rect tmpBgRectInv = new Rect(_playerFaceGlowPos.x, _playerFaceGlowPos.y, _playerFaceGlowSize.x, _playerFaceGlowSize.y);
					GUIUtility.RotateAroundPivot (_playerFaceGlowAngleR, tmpBgRectInv.center);
					GUI.Label(tmpBgRectInv, string.Empty, _playerFaceGlowStyle);
					GUI.matrix = tmpGuiRotInv;
					
					// The wrap happens after drawing, so R runs down from 360 toward 0 and then
					// starts again at 360.
					if(_playerFaceGlowAngleR < 0)
					{
						_playerFaceGlowAngleR = 360;
					}
					
					
					// Second copy of the same glow, turning the other way from the same centre.
					Matrix4x4 tmpGuiRot = GUI.matrix;
					_playerFaceGlowAngleF += 35f * glowDeltaTime;
					Rect tmpBgRect = new Rect(_playerFaceGlowPos.x, _playerFaceGlowPos.y, _playerFaceGlowSize.x, _playerFaceGlowSize.y);
					GUIUtility.RotateAroundPivot (_playerFaceGlowAngleF, tmpBgRect.center);
					GUI.Label(tmpBgRect, string.Empty, _playerFaceGlowStyle);
					GUI.matrix = tmpGuiRot;
					
					if(_playerFaceGlowAngleF > 360)
					{
						_playerFaceGlowAngleF = 0;
					}
		 
				}
				
				// The face is drawn after the glow so it sits on top, while its background, drawn
				// earlier, sits beneath the glow.
				GUI.DrawTexture(new Rect(_playerFacePos.x, _playerFacePos.y, _playerFaceSize.x, _playerFaceSize.y), playerFaceTex);
				
				GUI.DrawTexture(new Rect(_healthPotionPos.x, _healthPotionPos.y, _healthPotionSize.x, _healthPotionSize.y), healthPotionTex);
				
				GUI.DrawTexture(new Rect(_coinPos.x, _coinPos.y, _coinSize.x, _coinSize.y), coinTex);
				
				GUI.DrawTexture(new Rect(_levelObjBgPos.x, _levelObjBgPos.y, _levelObjBgSize.x, _levelObjBgSize.y), levelObjBgTex);
				
				GUI.DrawTexture(new Rect(_levelObjIconPos.x, _levelObjIconPos.y, _levelObjIconSize.x, _levelObjIconSize.y), levelObjTex);
				
				GUI.Label(new Rect(_coinsCollectedStrPos.x, _coinsCollectedStrPos.y, _coinsCollectedStrSize.x, _coinsCollectedStrSize.y), tmpCoinsCollectedStr, _coinsCollectedStyle);
				
				GUI.Label(new Rect(_currentCountStrPos.x, _currentCountStrPos.y, _currentCountStrSize.x, _currentCountStrSize.y), tmpCurrentLevelObjectiveStr, _enemyKilledStyle);
				
				GUI.Label(new Rect(_totalCountStrPos.x, _totalCountStrPos.y, _totalCountStrSize.x, _totalCountStrSize.y), tmpTotalLevelObjectiveStr, _totalEnemyStyle);
				
				GUI.Label(new Rect(_healthPotionStrPos.x, _healthPotionStrPos.y, _healthPotionStrSize.x, _healthPotionStrSize.y), healthPotionStr, _healthPotionStyle);
				
			
				// The button or a released Escape key opens the pause screen only when play is not
				// already paused.
				if(!GlobalVariables._instance.IsGamePaused)
				{
					
					bool IsMobile = true;
					if(IsMobile)
					{
						if(GUI.Button(new Rect(_pauseBtnPos.x, _pauseBtnPos.y , _pauseBtnSize.x, _pauseBtnSize.y), tempBtnTexture, _pauseBtnStyle) || Input.GetKeyUp(KeyCode.Escape))
						{
						
							// Ignored while IsInGameFreeze is set, which the game-start branch
							// turns on for the level-change phase.
							if(!GlobalVariables._instance.IsInGameFreeze)
							{
								// Setting IsGameOnHold hides the HUD from the next event on.
								// CancelInvoke before Invoke keeps at most one PauseTime call
								// pending, so the game freezes one second after the screen
								// appears.
								_soundHandlerInst.Play("button_1", false);
								GlobalVariables._instance.IsGamePaused = true;
								GlobalVariables._instance.IsGameOnHold = true;
								_pauseScreenObj = Instantiate(_pauseScreenPref, new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, -3.571941f), _pauseScreenPref.transform.rotation)as GameObject;
								CancelInvoke("PauseTime");
								Invoke("PauseTime", 1);
							}
						}
					}
				}
			}
			// Game Over Screen
			if(GlobalVariables._instance.IsGameOver)
			{
				// Revive is offered only above level 1 and only once. On level 1, or after an
				// earlier offer, the flow goes straight to game over.
				if(playedLevel > 1 && !IsReviveTrigOnce)
				{
					_reviveScreenObj = Instantiate(_reviveScreenPref, new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, -3.571941f), _reviveScreenPref.transform.rotation)as GameObject;
					
					IsReviveTrigOnce = true;
					IsReviveActive = true;
					
					CancelInvoke("PauseTime");
					Invoke("PauseTime", 1);
				}
				
				// After DeactivateReviveScreen clears IsReviveActive, a game that is still over
				// falls through to the game-over block, because IsReviveTrigOnce stays set.
				if(IsReviveActive)
				{
					return;
				}
				
				string scoredStrInfo = string.Empty;
				
				// High score is saved only when strictly beaten; an equal score leaves it
				// unchanged.
				if(!IsGameOverTrigOnce)
				{
					if(StatsManager._instance.GetSavedGameHighScore() < StatsManager._instance._scoreAtGame)
					{
		   				StatsManager._instance.SaveGameHighScore(StatsManager._instance._scoreAtGame);
						
						if(MissionManager._instance._startingMission == 16)
						{
							MissionManager._instance._m17HighScore = StatsManager._instance._scoreAtGame;
						}
					}
				
					
					// Persists the time counters before the totals are reported.
					GlobalVariables._instance.SaveGCTimeSpendedAtLevel();
	
					GlobalVariables._instance.SaveGCTimeSpendedAtGame();
				
					
					// The game totals are copied into the GC counters and saved, then read back
					// through the GetSaved methods for the GCManager calls.
					GlobalVariables._instance._GC_SoulsCollected = StatsManager._instance._soulsCollectedAtGame;
	   				GlobalVariables._instance.SaveGCSoulsCollected();
				
					GlobalVariables._instance._GC_Scored = StatsManager._instance._scoreAtGame;
	   				GlobalVariables._instance.SaveGCScored();
					
					GCManager.CurrencyUpdater(GlobalVariables._instance.GetSavedGCSoulsCollected());
					
					GCManager.SetGameScore(GlobalVariables._instance.GetSavedGCScored());
					
					
					// Converts saved seconds to minutes for TallyUpGCPoints; for example, 150
					// seconds gives 2.5.
					float tmpGCTimeSpendedAtGame = Mathf.Abs(GlobalVariables._instance.GetSavedGCTimeSpendedAtGame() / 60f);
					float getGCTotalDollarValue = Convert.ToSingle(GCUserDetails.GetInstance().GetDollars());
					
					GCManager.TallyUpGCPoints(GlobalVariables._instance.GetSavedGCScored(), tmpGCTimeSpendedAtGame, 0);
					
				
					// One dictionary is reused for both events; Clear is needed because
					// Dictionary.Add throws on a duplicate key.
					Dictionary<String, String> parameters = new Dictionary<String, String>();
					parameters.Add("LevelReached", GlobalVariables._instance.GetSavedLevelPlayed().ToString());
					FlurySystem.LogGameEvent(FlurySystem.Scenarios.LevelPlayerFailed, "LevelReached", parameters["LevelReached"]);
					FlurySystem.EndTimedEvents(FlurySystem.Scenarios.LengthOfSession);
						
					parameters.Clear();
						
					parameters.Add("Souls", StatsManager._instance._soulsCollectedAtGame.ToString());
					FlurySystem.LogGameEvent(FlurySystem.Scenarios.InGameCurrencyCollected, "Souls", parameters["Souls"]);
						
					
					// The game-over screen is spawned last, then the flag blocks a repeat, and
					// time freezes one second later.
					_gameOverScreenObj = Instantiate(_gameOverScreenPref, new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, -3.571941f), _gameOverScreenPref.transform.rotation)as GameObject;
					
					IsGameOverTrigOnce = true;
					
					CancelInvoke("PauseTime");
					Invoke("PauseTime", 1);
				}
			}
		}
	}
	
	/// <summary>
	/// Sends the next OnGUI back into the level-change phase so the prefab spawns again, and stops
	/// any face glow.
	/// </summary>
	public void ResetAtLevel()
	{
		IsLevelChangeScreenActive = true;
		IsPlayerHealthGlowActive = false;
		IsLevelChangeInit = false;
		_playerGlowTime = 0;
		IsReviveBuyDeactive = false;
	}
	
	/// <summary>
	/// Re-arms the revive offer and game-over handling for a new game; the level-change flags are
	/// left alone.
	/// </summary>
	public void ResetAtGame()
	{
		IsReviveActive = false;
		IsReviveTrigOnce = false;
		IsGameOverTrigOnce = false;
		IsPlayerHealthGlowActive = false;
		_playerGlowTime = 0;
	}
	
	/// <summary>
	/// Leaves Time.timeScale and the GlobalVariables pause flags unchanged.
	/// </summary>
	public void DeactivatePauseScreen()
	{	
		CancelInvoke("PauseTime");
		Destroy(_pauseScreenObj);
	}
	
	/// <summary>
	/// Clears the once-flags, so a later game over can offer revive and run the game-over block
	/// again.
	/// </summary>
	public void DeactivateGameOverScreen()
	{
		CancelInvoke("PauseTime");
		IsGameOverTrigOnce = false;
		IsReviveActive = false;
		IsReviveTrigOnce = false;
		Destroy(_gameOverScreenObj);
	}
	
	/// <summary>
	/// IsReviveTrigOnce stays set, so revive is not offered again in this game; time resumes at
	/// normal speed.
	/// </summary>
	public void DeactivateReviveScreen()
	{
		CancelInvoke("PauseTime");
		IsReviveActive = false;
		Destroy(_reviveScreenObj);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Loads the prefab on each call and places it 0.15 units left of the camera at its own depth,
	/// then freezes time one second later like the other screens.
	/// </summary>
	public void ActivateQuitMenuScreen()
	{
		GameObject _quitMenuScrObj = Resources.Load("QuitToMenuScreenPref")as GameObject;
		
		_quitToMenuScreen = Instantiate(_quitMenuScrObj, new Vector3(Camera.mainCamera.transform.position.x - 0.15f, Camera.mainCamera.transform.position.y, -5.047006f), _quitMenuScrObj.transform.rotation)as GameObject;
		
		CancelInvoke("PauseTime");
		Invoke("PauseTime", 1);
	}
	
	/// <summary>
	/// Cancelling PauseTime stops a freeze still pending from the opening from firing after the
	/// screen has closed.
	/// </summary>
	public void DeactivateQuitMenuScreen()
	{
		CancelInvoke("PauseTime");
		Destroy(_quitToMenuScreen);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Reached only through Invoke and CancelInvoke by its string name, so renaming it breaks those
	/// calls silently.
	/// </summary>
	void PauseTime()
	{
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// An empty name gives a style with no background; only the coin and potion labels override the
	/// default centred alignment.
	/// </summary>
	void SetGUIStyle()
	{
		_coinsCollectedStyle = GetGUIStyleObj(string.Empty);
		_coinsCollectedStyle.alignment = TextAnchor.MiddleLeft;
		
		_healthPotionStyle = GetGUIStyleObj(string.Empty);
		_healthPotionStyle.alignment = TextAnchor.MiddleLeft;
		
		_enemyKilledStyle = GetGUIStyleObj(string.Empty);
		
		_totalEnemyStyle = GetGUIStyleObj("Left");
		
		_healthStyle = GetGUIStyleObj("Healthbar_face");
		
		_playerFaceGlowStyle = GetGUIStyleObj("Healthbar_face_sunglow");
	}
	
	/// <summary>
	/// Values are in reference units that ScreenResolutionManager converts to the current screen.
	/// The face and face glow share one rect, so the glow turns around the face centre.
	/// </summary>
	public void InitGUIObj()
	{
		
		_pauseBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(120);
		_pauseBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(120);
		_pauseBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(20, 15);
		
		_coinSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(80);
		_coinSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(80);
		_coinPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(35, 160);
		
		_coinsCollectedStrSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(200);
		_coinsCollectedStrSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(30);
		_coinsCollectedStrPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(100, 180);
		
		_levelObjBgSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(209);
		_levelObjBgSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(76);
		_levelObjBgPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(720, 25);
		
		_levelObjIconSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(70);
		_levelObjIconSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(70);
		_levelObjIconPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(730, 30);
		
		_currentCountStrSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(80);
		_currentCountStrSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(30);
		_currentCountStrPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(800, 35);
		
		_totalCountStrSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(50);
		_totalCountStrSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(25);
		_totalCountStrPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(815, 70);
		
		_playerHealthBgSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(300);
		_playerHealthBgSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(75);
		_playerHealthBgPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(330, 25);
		
		_playerHealthSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(250);
		_playerHealthSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(20);
		_playerHealthPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(365, 43);
		
		_playerHealthGlowSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(250);
		_playerHealthGlowSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(63);
		_playerHealthGlowPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(365, 23);
		
		_playerFaceSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(100);
		_playerFaceSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(100);
		_playerFacePos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(290, 15);
		
		_playerFaceGlowSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(100);
		_playerFaceGlowSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(100);
		_playerFaceGlowPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(290, 15);
		
		_healthPotionSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(50);
		_healthPotionSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(50);
		_healthPotionPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(400, 100);
		
		_healthPotionStrSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(130);
		_healthPotionStrSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(30);
		_healthPotionStrPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(450, 110);
	}
	
	/// <summary>
	/// Picks the font size by supported screen width in four bands: below 600, below 1000, below
	/// 2000, and 2000 or more. A width of 1280, for example, gets the size-30 font.
	/// </summary>
	public GUIStyle GetGUIStyleObj(string BgtextureName)
	{
		GUIStyle _guiObj = new GUIStyle();
		
		if(ScreenResolutionManager._instance.GetSupportedScreenWidth() < 600)
		{
			_guiObj.font = Resources.Load("Burvetica Thick NC 16") as Font;
			_guiObj.contentOffset = new Vector2(0, 0);
		}
		else if(ScreenResolutionManager._instance.GetSupportedScreenWidth() < 1000)
		{
			_guiObj.font = Resources.Load("Burvetica Thick NC 23") as Font;
			_guiObj.contentOffset = new Vector2(0, 0);
		}
		else if(ScreenResolutionManager._instance.GetSupportedScreenWidth() < 2000)
		{
			_guiObj.font = Resources.Load("Burvetica Thick NC 30") as Font;
			_guiObj.contentOffset = new Vector2(0, 0);
		}
		else if(ScreenResolutionManager._instance.GetSupportedScreenWidth() >= 2000)
		{
			_guiObj.font = Resources.Load("Burvetica Thick NC 55") as Font;
			_guiObj.contentOffset = new Vector2(0, 0);
		}

		// An empty name skips the background load, leaving the style without a background image.
		if(BgtextureName != string.Empty)
		{
			_guiObj.normal.background = Resources.Load(BgtextureName) as Texture2D;
		}
		
		// Centred white text is the default; callers change alignment afterwards where they need
		// to.
		_guiObj.alignment = TextAnchor.MiddleCenter;
		_guiObj.normal.textColor = Color.white;
		
		return _guiObj;
	}

}
