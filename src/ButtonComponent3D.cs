using UnityEngine;

/// <summary>
/// ButtonComponent3D - component to handle button interactions(rollover, rollout and click) and texture swaping.
/// To add onto any gameobjects which should act like a button
/// </summary>
[RequireComponent(typeof(TextureComponent3D))]
public class ButtonComponent3D : MonoBehaviour {
	
	public GameObject obj;

	TextureComponent3D _textureComponent;// reference to TextureComponent3D attached to same gameobject
	Transform myTransform;//  reference to transform
	public string _downStateTexture;//  texture to swap to on rollover
	
	Object _screens;// memory to hold screen prefabs
	bool IsLoadLevelOn;
	
	public string buttonName;// name of the button
	
	SoundHandler _soundHandlerInst; //reference to SoundHandler
	
	enum State{//states of button
		//Iddle state
		IDLE=0,
		//rollover state
		ONMOUSEOVER,
		//rollouts state
		ONMOUSEEXIT,
		//click state
		ONMOUSEDOWN
	}
	
	State currentState;//  current state of button
	
	public Animation _anim;
	public Camera _cam;
	
	/// <summary>
	/// Awake this instance.
	/// Initializing Globalvariable class
	/// </summary>
	void Awake()
	{	
			GlobalVariables.GetInstance();
	}
	
	/// <summary>
	/// Start this instance.
	/// Initializing private variables and intializing animation component if has one attached to it
	/// </summary>
	void Start ()
	{	
		_cam = Camera.main;
		_textureComponent = GetComponent<TextureComponent3D>();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		Transform curTransform = transform;
		_anim = null;
		// Walks up from this object to the first ancestor carrying an Animation and keeps it in
		// _anim, or leaves _anim null when none is found up to the root.
		do {
			if( curTransform.animation == null ) 
			{
				// A transform is never its own parent, so the walk really ends when curTransform
				// becomes null after the root.
				if( curTransform == curTransform.parent ) 
					break;
				curTransform = curTransform.parent;
			}
			else
			{
				_anim = curTransform.animation;
				break;
			}
		} while( curTransform != null );
	}
	
	/// <summary>
	/// Raises the mouse over event.
	/// Swaps to previously loaded texture on rollover
	/// </summary>
	void OnMouseOver(){
		// Mouse rollover is honoured only in browser builds and only while no quit screen, store
		// or leaderboard is open and the camera is enabled.
		if(GlobalVariables._instance.IsThisBrowserBuild
			&&!GlobalVariables._instance.IsQuitScreenActive
			&&GlobalVariables._instance.IsCameraEnabled
			&&!GlobalVariables._instance.IsStoreActive
			&&!GlobalVariables._instance.IsLeadeBoardActive
		   &&(currentState!=State.ONMOUSEOVER))
		{
			// A button with no rollover texture keeps its state, so the next rollover checks
			// again.
			if(string.IsNullOrEmpty(_downStateTexture)){
				return;
			}
			_textureComponent.ChangeTemporaryTexture(_downStateTexture);
			currentState = State.ONMOUSEOVER;
		}
	}
	
	/// <summary>
	/// Raises the mouse exit event.
	/// Swaps to previously loaded texture on rollout
	/// </summary>
	void OnMouseExit(){
		if(GlobalVariables._instance.IsThisBrowserBuild
			&&!GlobalVariables._instance.IsQuitScreenActive
			&&GlobalVariables._instance.IsCameraEnabled
			&&!GlobalVariables._instance.IsStoreActive
			&&!GlobalVariables._instance.IsLeadeBoardActive
		   &&(currentState!=State.ONMOUSEEXIT))
		{
			_textureComponent.LoadOriginalTexture();
			currentState = State.ONMOUSEEXIT;
		}
	}
	
	/// <summary>
	/// Raises the mouse down event.
	/// Calls ButtonClicked(name) during mouse click events to handle button interactions
	/// </summary>
	void OnMouseDown(){
		// The guard on ONMOUSEDOWN stops repeat clicks until a rollout or mouse-up resets the
		// state.
		if(GlobalVariables._instance.IsThisBrowserBuild
			&&!GlobalVariables._instance.IsQuitScreenActive
			&&GlobalVariables._instance.IsCameraEnabled
			&&!GlobalVariables._instance.IsStoreActive
			&&!GlobalVariables._instance.IsLeadeBoardActive
		   &&(currentState!=State.ONMOUSEDOWN))
		{
			// GsEngage plays its click sound inside ButtonClicked, and only when the user is not
			// logged in.
			if(buttonName!="GsEngage") {
				_soundHandlerInst.Play("button_1", false);
			}
			ButtonClicked(buttonName);
			currentState = State.ONMOUSEDOWN;
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		
	}
	/// <summary>
	/// Buttons the clicked.
	/// This function handles all button interactions based on the button name.
	/// </summary>
	/// <param name='_name'>
	/// _name.
	/// </param>
	public void ButtonClicked(string _name)
	{
		// Cases match buttonName exactly, including case, so a name not listed here does nothing.
		switch(_name)
		{
		//Main Menu Button to play the game
		case "Play":
			// Time is restored first because the pause screen may have left timeScale at zero.
			Time.timeScale=1f;
			
			GlobalVariables._instance.IsMenuIntroPlayed = true;
			GlobalVariables._instance.ResetVariables();
			GlobalVariables._instance.IsScreenLoading = true;
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/PlayGamePrefab"), new Vector3(640f, 75f, 0), Quaternion.identity);
			break;
			//Main Menu Button to goto Store
		case "store":
			GlobalVariables._instance.IsScreenLoading = true;
			GlobalVariables._instance.IsStoreActive = true;
			// The store prefab is spawned at (1000, 1000, 1000), away from the menu geometry.
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/StoreScreenPrefab"), new Vector3(1000f, 1000f, 1000f), Quaternion.identity);
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.StoreVisited);
			break;
			//Goto Store Button on GameOver Screeen
		case "GOStore":
			GlobalVariables._instance.IsScreenLoading = true;
			GlobalVariables._instance.IsStoreActive = true;
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/StoreScreenPrefab"), new Vector3(1000f, 1000f, 1000f), Quaternion.identity);
			Time.timeScale=1f;
			break;
			//Goto Store Button on Pause Screeen
		case "PauseStore":
			GlobalVariables._instance.IsScreenLoading = true;
			GlobalVariables._instance.IsStoreActive = true;
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/StoreScreenPrefab"), new Vector3(1000f, 1000f, 1000f), Quaternion.identity);
			Time.timeScale=1f;
			break;
			//Main Menu Button to goto achievemnts screen
		case "Achivements":
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/AchievementPrefab"), new Vector3(640f, 0, 0), Quaternion.identity);
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.AchievementAccesses);
			break;
			//Main Menu Button to goto credits screen
		case "Credits":
			GlobalVariables._instance.IsScreenLoading = true;
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/Credits"), new Vector3(640f, 0, 0), Quaternion.identity);
			break;
			//Main Menu Button to goto Help screen
		case "pasted__Help":
			GlobalVariables._instance.IsScreenLoading = true;
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/TutorialGamePrefab"), new Vector3(640f, 0, 0), Quaternion.identity);
			break;
			//Main Menu Button to goto option screen
		case "MenuOptions":
			MainmenuManager._manager.SetOptionsActive();
			break;
			//Main Menu Button to goto More Games buttons and goto back to previously displayed buttons
		case "MenuMore":
			MainmenuManager._manager.SetMoreBtnsActive();
			break;
		case "MenuMorePref":
			MainmenuManager._manager.DeactivateMoreBtns();
			break;
			//MainScene Buttin to Goback to MainMenu
		case "MainMenu":
			Time.timeScale = 1f;
			
			UIManager._instance.ActivateQuitMenuScreen();
			break;
			//Restart the game - This button is on pause screen to restar
		case "PauseRestart":
			Time.timeScale=1f;
			
			// Setting IsLoadLevelOn makes OnGUI draw the full-screen loading image until the level
			// change removes this object.
			IsLoadLevelOn = true;
			GlobalVariables._instance.ResetVariables();
			GameManager._manager.Restart();
			UIManager._instance.DeactivatePauseScreen();
			Application.LoadLevel("game");
			break;
			//Restart the game - This button on Gameover Screen to restart
		case "GORestart":
			Time.timeScale=1f;
			
			IsLoadLevelOn = true;
			GlobalVariables._instance.ResetVariables();
			GameManager._manager.Restart();
			UIManager._instance.DeactivatePauseScreen();
			Application.LoadLevel("game");
			break;
			//Resumes the paused game
		case "PauseResume":
			// Any pending PauseTime invoke is cancelled so it cannot pause again after the resume.
			CancelInvoke("PauseTime");
			Time.timeScale=1f;
			
			GameManager._manager.Resume();
			UIManager._instance.DeactivatePauseScreen();
			break;
			//Toggles Music
		case "Music":
			// The saved flag is inverted before being stored: true here means sound was on, and it
			// is cleared while volume goes to 1.
			if(GlobalVariables._instance.GetSavedMusicStatus()){
				GlobalVariables._instance.SaveMusicStatus(false);
				GlobalVariables._instance._soundManagerInst.SetMusicVolume(1f);
			}else{
				GlobalVariables._instance.SaveMusicStatus(true);
				GlobalVariables._instance._soundManagerInst.SetMusicVolume(0f);
			}
			break;
			//Toggle sound Fx
		case "SFX":
			if(GlobalVariables._instance.GetSavedSFXStatus()){
				GlobalVariables._instance.SaveSFXStatus(false);
				GlobalVariables._instance._soundHandlerInst.SetSFXVolume(1f);
			}else{
				GlobalVariables._instance.SaveSFXStatus(true);
				GlobalVariables._instance._soundHandlerInst.SetSFXVolume(0f);
			}
			break;
			//Goto the Help screen
		case "MenuHelp":
			GlobalVariables._instance.IsScreenLoading = true;
			GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/TutorialGamePrefab"), new Vector3(640f, 0, 0), Quaternion.identity);
			break;
			//Goto the Game Changer LeaderBoard
		case "GameChanger":
			// The leaderboard flag is set only when online, but the page is opened either way.
			if(GCInfo._internetAvailable) {
				GlobalVariables._instance.IsLeadeBoardActive = true;
			}
			GCInfo.leaderTab = GCInfo.TabToShow.Leader;
			GCManager.GoToPage(GCManager.PageName.LeaderBoard_Page);
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.LeaderboardsAccessed);
			break;
			//Login into game changer
		case "GsEngage":
			if(!GCUserDetails.GetInstance().isLoggedIn) {
				_soundHandlerInst.Play("button_1", false);
				Destroy(MainmenuManager.gcObj);
				Destroy(MainmenuManager.adObj);
				Application.LoadLevel("GCManager");
			}
			break;
			//Post on Facebook
		case "Facebook":
			SocialInteractionManager.PostToFaceBook();
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.FBPosting);
			break;
			//Post on Twitter
		case "Twitter":
			SocialInteractionManager.PostToTwitter();
			break;
			//Skip the revive screen and goto gameover menu
		case "ReviveSkip":
			UIManager._instance.IsReviveBuyDeactive = false;
			UIManager._instance.DeactivateReviveScreen();
			break;
			//Revious button to revive from last destination for 250 souls
		case "Revive":
			// Revive costs 250 souls; with 249 or fewer, only the buy prompt flag is raised.
			if(StatsManager._instance._soulsCollectedTotal>=250)
			{
				// The level played is read before ResetVariables, which may clear it, and is
				// written back afterwards.
				int levelplayed = GlobalVariables._instance.GetSavedLevelPlayed();
				
				IsLoadLevelOn = true;
				GlobalVariables._instance.ResetVariables();
				GameManager._manager.Restart();
				GlobalVariables._instance._currentLevel = levelplayed;
				GlobalVariables._instance.SaveLevelPlayed();
				UIManager._instance.DeactivateReviveScreen();
				// Souls are deducted and saved before the level load so the cost persists across
				// the scene change.
				StatsManager._instance._soulsCollectedTotal-=250;
				StatsManager._instance.SaveTotalSoulsCollected();
				// Starting mission 19 marks the auto-revive flag for that mission.
				if (MissionManager._instance._startingMission == 19) {
					MissionManager._instance._m21IsAutoRevived = true;
				}
				Application.LoadLevel("game");
			}else{
				UIManager._instance.IsReviveBuyDeactive = true;
			}
			break;
		}
	}
	
	/// <summary>
	/// Raises the GUI event.
	/// Handles appropriate button clicks and button states.
	/// </summary>
	void OnGUI(){
		if(IsLoadLevelOn) {
			Texture loadingImg = Resources.Load("Loading") as Texture;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), loadingImg);
		}
		
		// Touch input is handled here only for non-browser builds; browser builds use the OnMouse
		// callbacks.
		if(!GlobalVariables._instance.IsThisBrowserBuild
			&&!GlobalVariables._instance.IsQuitScreenActive
		   &&GlobalVariables._instance.IsCameraEnabled
		   &&!GlobalVariables._instance.IsStoreActive
		   &&!GlobalVariables._instance.IsLeadeBoardActive){
			
			if(Event.current.type == EventType.MouseDown) {
				// Assumes at least one active touch; with none, touches[0] throws.
				Touch touch = Input.touches[0];
				Ray _ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit _hit;
				// Raycast reach is 30 units, so buttons farther from the camera never register.
				Physics.Raycast(_ray, out _hit, 30f);
				if(_hit.transform!=null && _hit.transform.gameObject.Equals(this.gameObject) 
					&&(currentState!=State.ONMOUSEDOWN)) {
					// This compares the hit object name, not buttonName, so it only matches an
					// object named GCEngage.
					if(_hit.transform.gameObject.name!="GCEngage") {
						_soundHandlerInst.Play("button_1", false);
					}
					ButtonClicked(buttonName);
					currentState = State.ONMOUSEDOWN;
				}
			}
			
			// Any mouse-up resets the texture and state, letting the button be clicked again.
			if(Event.current.type == EventType.MouseUp && currentState!=State.ONMOUSEEXIT) {
				_textureComponent.LoadOriginalTexture();
				currentState = State.ONMOUSEEXIT;
			}
		}
	}
}
