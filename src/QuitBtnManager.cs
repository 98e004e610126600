/*
 * Drives a quit-confirmation button. Browser builds take clicks through Unity's mouse callbacks,
 * while other builds raycast from OnGUI; both paths play a sound and pass buttonName to
 * ButtonClicked. currentState lets each press fire only once until the pointer leaves or the
 * button is released. ButtonClicked then acts on the game mode held in GlobalVariables.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(TextureComponent3D))]
public class QuitBtnManager : MonoBehaviour {
	public GameObject obj;
	private TextureComponent3D _textureComponent;
	private Transform myTransform;
	public string _downStateTexture;
	private UnityEngine.Object _screens;
	bool IsLoadLevelOn;
	public string buttonName;
	SoundHandler _soundHandlerInst;
	private State currentState;
	public Animation _anim;
	public Camera _cam;
	void Awake()
	{
		// Called in Awake so the GlobalVariables instance is requested before Start reads
		// _soundHandlerInst from it.
		GlobalVariables.GetInstance ();
	}
	// Use this for initialization
	void Start () {
		_cam = Camera.main;
		_textureComponent = GetComponent<TextureComponent3D> ();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		Transform trans = this.transform;
		_anim = null;
		// Walks up from this transform through its parents and keeps the first Animation it finds;
		// _anim stays null if none has one.
		do {
			if (trans.animation != null) {
				_anim = trans.animation;
				break;
			}
			if (trans == trans.parent) {
				break;
			}
			trans = trans.parent;
		}while( trans != null);
	}
	void OnMouseOver()
	{
		if (GlobalVariables._instance.IsThisBrowserBuild) 
		{
			if (currentState != State.ONMOUSEOVER) {
				// With no hover texture set, the method returns before recording the state, so
				// this check runs again on every hover call.
				if (string.IsNullOrEmpty(_downStateTexture)) {
					return;
				}

				_textureComponent.ChangeTemporaryTexture (_downStateTexture);
				currentState = State.ONMOUSEOVER;
			}
		}
	}
	void OnMouseExit()
	{
		if (GlobalVariables._instance.IsThisBrowserBuild) {
			if (currentState != State.ONMOUSEEXIT) {
				_textureComponent.LoadOriginalTexture ();
				currentState = State.ONMOUSEEXIT;
			}
		}
	}
	void OnMouseDown() 
	{
		if (GlobalVariables._instance.IsThisBrowserBuild) {
			if (currentState != State.ONMOUSEDOWN) {
				_soundHandlerInst.Play ("button_1", false);
				ButtonClicked (buttonName);
				currentState = State.ONMOUSEDOWN;
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void ButtonClicked(string _name)
	{
		switch(_name)
		{
		case "QuitYes":
			if(GlobalVariables._instance._gameMode == GlobalVariables.GameMode.MAINMENU)
			{
				MainmenuManager._manager.DeactivateGameQuit();			
				Application.Quit();
			}
			else if(GlobalVariables._instance._gameMode == GlobalVariables.GameMode.INGAME)
			{
				// Time.timeScale is global and carries over into the loaded scene, so it is set
				// back to 1 before leaving.
				Time.timeScale = 1;
				// Makes OnGUI cover the screen with the Loading texture while the Mainmenu scene
				// loads.
				IsLoadLevelOn = true;
				GameManager._manager.ResetAtGame();
				Application.LoadLevel ("Mainmenu");
			}
			break;
		case "QuitNo":
			if(GlobalVariables._instance._gameMode == GlobalVariables.GameMode.MAINMENU)
			{
				MainmenuManager._manager.DeactivateGameQuit();
			}
			else if(GlobalVariables._instance._gameMode == GlobalVariables.GameMode.INGAME)
			{
				UIManager._instance.DeactivateQuitMenuScreen();
			}
			break;
		default:
			break;
		}
	}
	private enum State
	{
		IDLE = 0, ONMOUSEOVER, ONMOUSEEXIT, ONMOUSEDOWN
	}
	void OnGUI()
	{
		if (IsLoadLevelOn) {
			Texture loadingtext = Resources.Load ("Loading") as Texture;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), loadingtext);
		}
		// Only non-browser builds use this path, and only while the camera is enabled and neither
		// the store nor the leaderboard is open.
		if(!GlobalVariables._instance.IsThisBrowserBuild && GlobalVariables._instance.IsCameraEnabled && !GlobalVariables._instance.IsStoreActive && !GlobalVariables._instance.IsLeadeBoardActive)
		{
			if (Event.current.type == EventType.MouseDown) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// The ray reaches at most 30 units; on a miss hit.transform stays null, which the
				// next check handles.
				Physics.Raycast (ray, out hit, 30);
				if (hit.transform != null && hit.transform.gameObject.Equals(this.gameObject)) 
				{
					// The same one-shot guard as OnMouseDown; the MouseUp branch below resets the
					// state so the next press counts.
					if (currentState != State.ONMOUSEDOWN) {
						_soundHandlerInst.Play ("button_1", false);
						ButtonClicked (buttonName);
						currentState = State.ONMOUSEDOWN;
					}
				}
			}
			if (Event.current.type == EventType.MouseUp) {
				if (currentState != State.ONMOUSEEXIT) {
					_textureComponent.LoadOriginalTexture ();
					currentState = State.ONMOUSEEXIT;
				}
			}
		}
	}
}
