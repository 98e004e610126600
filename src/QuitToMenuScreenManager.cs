/*
 * Flags a quit screen as active for this object's lifetime. After its animation ends, pressing
 * Escape dismisses the screen through the main-menu or in-game manager.
 */
using UnityEngine;

public class QuitToMenuScreenManager : MonoBehaviour {
	Animation _anim;
	// Use this for initialization
	void Start () 
	{
		GlobalVariables._instance.IsQuitScreenActive = true;
		_anim = transform.GetComponent<Animation> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// No Escape handling happens while this object's Animation plays.
		if (!_anim.isPlaying) {
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(GlobalVariables._instance._gameMode == GlobalVariables.GameMode.MAINMENU)
				{
					MainmenuManager._manager.DeactivateGameQuit();
				}
				else if(GlobalVariables._instance._gameMode == GlobalVariables.GameMode.INGAME)
				{
					UIManager._instance.DeactivateQuitMenuScreen();
				}
			}
		}
	}
	void OnDestroy()
	{
		// Resets the flag that Start raised when this object goes away.
		GlobalVariables._instance.IsQuitScreenActive = false;
	}
}
