using UnityEngine;

/// <summary>
/// A main menu overlay that shows one picture (achievements, credits, help). While it is up the 3D
/// buttons beneath stay quiet, as under character select; its close button removes it.
/// </summary>
public class OverlayScreen : MonoBehaviour {

	public Texture2D picture;
	private GUIStyle closeButton;
	private SoundHandler _soundHandlerInst;

	void Start() {
		GlobalVariables._instance.IsCameraEnabled = false;
		GlobalVariables._instance.IsScreenLoading = false;
		closeButton = new GUIStyle();
		closeButton.normal.background = Resources.Load<Texture2D>("Close_off");
		closeButton.active.background = Resources.Load<Texture2D>("Close_on");
		closeButton.hover.background = Resources.Load<Texture2D>("Close_on");
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
	}

	void OnGUI() {
		GUIExt.DrawTextureNB(new Rect(0f, 0f, 1280f, 800f), picture);
		if (GUIExt.Button(new Rect(1056, 68, 100, 100), " ", closeButton)) {
			_soundHandlerInst.Play("button_1", false);
			GlobalVariables._instance.IsCameraEnabled = true;
			Destroy(GlobalVariables._instance._menuScreen);
			GlobalVariables._instance._menuScreen = null;
		}
	}
}
