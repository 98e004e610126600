/*
 * Runs the main menu scene. Awake registers the static _manager and sets the global game mode.
 * Start initialises Google Play billing, queries the inventory, resolves the menu's child objects
 * and sound textures, and plays either the intro or the short camera animation. Each frame Update
 * fills the price strings in inAppCost and eases the camera on wide screens. Once the camera
 * animation has stopped, it also refreshes the sound icons, steps the More buttons panel and opens
 * the quit screen on Escape. Other scripts call the public methods through _manager, and
 * OnApplicationQuit saves the game's data.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainmenuManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to the instance that woke last, so other scripts reach this menu without a
	/// scene lookup; it stays null until a menu has woken.
	/// </summary>
	public static MainmenuManager _manager;
	
	public static GameObject gcObj;
	public static GameObject adObj;
	public static GameObject gsEngage;
	
	GameObject _OptionsBtnObj;
	GameObject _tapBtnObj;
	
	Animation _MoreBtnsAnim;
	
	/// <summary>
	/// Marks that the looping menu music has been started, so Update starts it only once after the
	/// intro track ends.
	/// </summary>
	bool IsSet;
	 
	//Options Menu ---
	public GameObject _menuOptionsPref;
	GameObject _menuOptionsObj;
	
	// More Btns ---
	public GameObject _menuMoreBtnsPref;
	GameObject _menuMoreBtnsObj;
	
	GameObject optionsObj;
	GameObject moreBtnObj;
	
	GameObject _menuHelpObj;
	GameObject _menuSFXObj;
	GameObject _menuMusicObj;
	
	Texture _sfxMuteTex;
	Texture _sfxOnTex;
	Texture _musicMuteTex;
	Texture _musicOnTex;
	
	bool IsOptionsSetActive;
	
	bool IsMoreBtnsSetActive;
	bool IsMoreBtnsUpdateActive;
	/// <summary>
	/// Set once the More buttons' closing animation has been started; cleared with the other More
	/// flags when the panel is destroyed.
	/// </summary>
	bool IsMoreBtnReverseAnimDone;
	
	Animation _cameraAnimation;
	/// <summary>
	/// Seconds of camera easing left; it counts down only while the store is closed and the camera
	/// animation is idle.
	/// </summary>
	float camMoveTimeLeft = 2.0f;
	
	GameObject _gameQuitScreenObj;
	bool IsGameQuitScreenActive;
	
	//In App Costs
	public static string[] inAppCost;
	   
	public static List<GoogleSkuInfo> _products = new List<GoogleSkuInfo>();
	
	public static bool _listRetrived = false;
		
	void Awake()
	{
		_manager = this;
		
		// GetInstance runs first so that _instance exists before its fields are written.
		GlobalVariables.GetInstance();
		GlobalVariables._instance._gameMode = GlobalVariables.GameMode.MAINMENU;
	}
	
	// Use this for initialization
	void Start () 
	{	
	
		string base64key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

		// Billing is initialised before QueryInventory sends its request; results arrive through
		// GoogleIABManager.queryInventorySucceededEvent.
		GoogleIAB.init(base64key);
		QueryInventory();
			
		// Back from the leaderboard, the menu's buttons answer again.
		GlobalVariables._instance.IsLeadeBoardActive = false;
		gcObj = GameObject.Find("GCManager");
		adObj = GameObject.Find("AdsCamera");
	    gsEngage = GameObject.Find("GCEngage");

		if(GCUserDetails.GetInstance().isLoggedIn)
		{
			gsEngage.renderer.enabled = false;
		}
		
		// Find returns null for a missing child, so the .gameObject lookups below throw unless
		// Options/joint1/MenuSFX, Options/joint1/joint2/MenuMusic and
		// Options/joint1/joint2/joint3/MenuHelp exist.
		optionsObj = transform.Find("Options").gameObject;
		
		GameObject joint2Obj = optionsObj.transform.FindChild("joint1").transform.FindChild("joint2").gameObject;
		GameObject joint3Obj = joint2Obj.transform.FindChild("joint3").gameObject;
		_menuHelpObj = joint3Obj.transform.FindChild("MenuHelp").gameObject;
		_menuSFXObj = optionsObj.transform.FindChild("joint1").transform.FindChild("MenuSFX").gameObject;
		_menuMusicObj = joint2Obj.transform.FindChild("MenuMusic").gameObject;			
		moreBtnObj = transform.FindChild("MoreBtn").gameObject;
		
		GameObject cameraAnimObj = transform.FindChild("CameraMgr").gameObject;
		_cameraAnimation = cameraAnimObj.transform.GetComponent<Animation>();
			
		_sfxMuteTex = Resources.Load("Menu_SFX_off") as Texture;
		_sfxOnTex = Resources.Load("Menu_SFX_on") as Texture;
		_musicMuteTex = Resources.Load("Menu_Music_off") as Texture;
		_musicOnTex = Resources.Load("Menu_Music_on") as Texture;	    

		// Sets the icons, and mutes where saved, before either music track starts below.
		UpdateSoundStatus();
		
		// A repeat visit skips the intro, hides the bats and loops the menu music at once; setting
		// IsSet keeps Update from starting the music again.
		if(GlobalVariables._instance.IsMenuIntroPlayed)
		{
			_cameraAnimation.Play("Mainmenu_commonAnim");
			transform.FindChild("Bats").gameObject.SetActiveRecursively(false);
			
			GlobalVariables._instance._soundManagerInst.PlayBG("menubg_1",true,true);
			
			IsSet = true;
		}
		else
		{
			_cameraAnimation.Play("Mainmenu_introAnim");
			GlobalVariables._instance._soundManagerInst.PlayBG("MainmenuStartBg",false,true);
		}
						
				
		// store refresh from player prefs
		
		StatsManager._instance.UpdateUpgrades();
		
		// Allocated here because Update writes all five slots from its first frame on, and Start
		// runs before the first Update.
		inAppCost = new string[5];
		
	}
	
	public void QueryInventory()
	{
		string[] skus = new string[]{"soulspack_70000","soulspack_35000","soulspack_15000","soulspack_100000","mayday.ads.pack001"};
		GoogleIAB.queryInventory(skus);
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if(!GlobalVariables._instance.IsMenuIntroPlayed)
		{
			if(!IsSet && !GlobalVariables._instance._soundManagerInst.IsPlaying())
			{
				IsSet = true;
				GlobalVariables._instance._soundManagerInst.PlayBG("menubg_1",true,true);
			}
		}
		
		// Slots are filled by position in the returned list: slots 0 to 4 take products 4, 3, 2, 0
		// and 1.
		GoogleIABManager.queryInventorySucceededEvent += delegate(List<GooglePurchase> purList, List<GoogleSkuInfo> skusList) 
		{
					Debug.Log("received total products: " + skusList.Count);	
					_products = skusList;
			
					if(_products.Count > 0)
					{			
						inAppCost[0] = _products[4].price;
						inAppCost[1] = _products[3].price;
						inAppCost[2] = _products[2].price;
						inAppCost[3] = _products[0].price;
						inAppCost[4] = _products[1].price;
					}
					
		};
		
		// Until a product list arrives, the store shows these fixed strings.
		if(_products.Count==0)
		{
			inAppCost[0] = "0.99$";
			inAppCost[1] = "1.99$";
			inAppCost[2] = "2.99$";
			inAppCost[3] = "4.99$";
			inAppCost[4] = "1.99$";
		}
		
		// On screens wider than 1000 pixels the camera slowly moves down and back once the intro
		// ends, until camMoveTimeLeft has counted down from 2, which takes about 2 seconds.
		if(Screen.width > 1000)
		{
			if(!GlobalVariables._instance.IsStoreActive && !_cameraAnimation.isPlaying && camMoveTimeLeft > 0)
			{
				camMoveTimeLeft-= 1f * Time.deltaTime;
				
				Vector3 camPos = Camera.mainCamera.transform.position;
				// Lerping toward 0.8 lower and 2 further back with factor 0.5·deltaTime moves y by
				// 0.4·deltaTime and z by 1.0·deltaTime. At 60 fps that is about 0.0067 and 0.0167
				// units per frame, so the 2 seconds add up to roughly 0.8 down and 2 back.
				Vector3 camDest = new Vector3(camPos.x, Mathf.Lerp(camPos.y, camPos.y - 0.8f, 0.5f*Time.deltaTime), Mathf.Lerp(camPos.z, camPos.z - 2.0f, 0.5f*Time.deltaTime));
				Camera.mainCamera.transform.position = camDest;
			}
		}
		
		// Menu input waits until the camera animation has finished, so nothing can be opened
		// during the intro.
		if(!_cameraAnimation.isPlaying)
		{
			UpdateSoundStatus();
			
			if(IsMoreBtnsUpdateActive)
			{
				UpdateMoreBtns();
			}
			
			if(!GlobalVariables._instance.IsStoreActive && !IsGameQuitScreenActive && Input.GetKeyUp(KeyCode.Escape))
			{
				// The flag blocks a second quit screen until DeactivateGameQuit destroys this one.
				IsGameQuitScreenActive = true;
				
				GameObject prefObj = Resources.Load("QuitTheGameScreenPref") as GameObject;
				_gameQuitScreenObj = Instantiate(prefObj) as GameObject;
			}
		}
	}
	
	void OnGUI()
	{
		// for loading screen
		
		if(GlobalVariables._instance.IsScreenLoading)
		{
			// Loaded on every OnGUI call while the loading flag is set, and stretched over the
			// whole screen.
			Texture loadingTex = Resources.Load("Loading") as Texture;
		    GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), loadingTex);
		}
		
		string testString = " ";
		GUIStyle testStyle = new GUIStyle();
		testStyle.normal.textColor = Color.white;
		testStyle.wordWrap = true;
	}
	
	public void SetOptionsActive()
	{
	}
	
	/// <summary>
	/// A saved status of true means muted: the icon switches to the off texture and the volume goes
	/// to 0. Comparing texture names makes each swap, and the volume call, happen once per change,
	/// although Update calls this on every idle frame. Turning a sound back on only swaps its icon
	/// here.
	/// </summary>
	void UpdateSoundStatus()
	{
		if(GlobalVariables._instance.GetSavedSFXStatus())
		{
			if(_menuSFXObj.renderer.material.mainTexture.name != _sfxMuteTex.name)
			{
				GlobalVariables._instance._soundManagerInst.SetSFXVolume(0.0f);
		    	_menuSFXObj.renderer.material.mainTexture = _sfxMuteTex;
			}
		}
		else
		{
			if(_menuSFXObj.renderer.material.mainTexture.name != _sfxOnTex.name)
			{
				_menuSFXObj.renderer.material.mainTexture = _sfxOnTex;
			}
		}
		
		if(GlobalVariables._instance.GetSavedMusicStatus())
		{
			if(_menuMusicObj.renderer.material.mainTexture.name != _musicMuteTex.name)
			{
				GlobalVariables._instance._soundManagerInst.SetMusicVolume(0.0f);
				_menuMusicObj.renderer.material.mainTexture = _musicMuteTex;
			}
		}
		else
		{
			if(_menuMusicObj.renderer.material.mainTexture.name != _musicOnTex.name)
			{
				_menuMusicObj.renderer.material.mainTexture = _musicOnTex;
			}
		}
	}
	
	/// <summary>
	/// Only requests a step; Update runs UpdateMoreBtns on the next frame the camera animation is
	/// idle, and each request either opens or closes the panel.
	/// </summary>
	public void SetMoreBtnsActive()
	{
		IsMoreBtnsUpdateActive = true;
	}
	
	/// <summary>
	/// The first request instantiates the panel and keeps its Animation. The next request plays
	/// clip "Take 001" backwards from its end (speed -1, time set to length). Once that has
	/// stopped, it destroys the panel and clears all three flags, so the following request opens it
	/// again.
	/// </summary>
	void UpdateMoreBtns()
	{
		if(IsMoreBtnsSetActive)
		{
			if(!_MoreBtnsAnim.isPlaying && !IsMoreBtnReverseAnimDone)
			{
				_MoreBtnsAnim["Take 001"].speed = -1f;
				_MoreBtnsAnim["Take 001"].time = _MoreBtnsAnim["Take 001"].length;
				_MoreBtnsAnim.Play("Take 001");
				IsMoreBtnReverseAnimDone = true;
			}
			
			if(IsMoreBtnReverseAnimDone && !_MoreBtnsAnim.isPlaying)
			{
				IsMoreBtnsUpdateActive = false;
				IsMoreBtnsSetActive = false;
				IsMoreBtnReverseAnimDone = false;
				Destroy(_menuMoreBtnsObj);
				_MoreBtnsAnim = null;
			}
		}
		else
		{
			// Clearing the update flag makes opening a one-shot step; closing waits for another
			// SetMoreBtnsActive.
			IsMoreBtnsUpdateActive = false;
			
			IsMoreBtnsSetActive = true;
			
			_menuMoreBtnsObj = Instantiate(_menuMoreBtnsPref) as GameObject;
			_MoreBtnsAnim = _menuMoreBtnsObj.transform.GetComponent<Animation>();
		}
	}
	
	public void DeactivateGameQuit()
	{
		IsGameQuitScreenActive = false;
		Destroy(_gameQuitScreenObj);
	}
	
	public void DeactivateOptions()
	{
		optionsObj.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Closes the panel at once, skipping the reverse animation.
	/// </summary>
	public void DeactivateMoreBtns()
	{
		IsMoreBtnsUpdateActive = false;
		IsMoreBtnsSetActive = false;
		IsMoreBtnReverseAnimDone = false;
		Destroy(_menuMoreBtnsObj);
	}
	
	void OnApplicationQuit()
	{
		StatsManager._instance.SaveUserName();
		StatsManager._instance.SaveData();
		MissionManager._instance.SaveData();
		GlobalVariables._instance.SaveData();
	}
}
