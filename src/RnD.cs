/*
 * Draws two smiley textures and a textured button with the immediate-mode GUI. Start sizes and
 * places them once through ScreenResolutionManager, converting reference coordinates to the
 * current screen.
 */
using UnityEngine;

public class RnD : MonoBehaviour
{
	private Vector2 _sampBtnSize;
	private Vector2 _sampBtnPos;
	public GUIStyle _sampStyle;
	public Texture _sampBtnTexture;
	
	private Vector2 _sampBgSize;
	private Vector2 _sampBgPos;
	public GUIStyle _sampBgStyle;
	public Texture _sampBgTexture;
	public Texture _sampColorBgTexture;
	// Use this for initialization
	
	void Start () 
	{
		// GetInstance runs first so that _instance is set for the conversions below.
		ScreenResolutionManager.GetInstance();
		
		_sampColorBgTexture = Resources.Load("Smiley Color") as Texture;
		_sampBgTexture = Resources.Load("Smiley") as Texture;
		
		// The coloured smiley's 75×63 size and (845, 434) position are given in reference units
		// and converted for the current screen.
		_sampBgSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(75);
		_sampBgSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(63);
		_sampBgPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(845, 434);
		
		_sampBtnTexture = Resources.Load("Fsph") as Texture;
		_sampBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth(320);
		_sampBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredHeight(320);
		_sampBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(400, 260);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{	
			// Unlike the other elements, this label uses fixed pixel coordinates, so it does not
			// scale with the screen.
			GUI.Label(new Rect(845,497,75,63),_sampBgTexture,_sampBgStyle);
			GUI.Label(new Rect(_sampBgPos.x,_sampBgPos.y,_sampBgSize.x,_sampBgSize.y),_sampColorBgTexture,_sampBgStyle);
			
			if(GUI.Button(new Rect(_sampBtnPos.x, _sampBtnPos.y, _sampBtnSize.x, _sampBtnSize.y),_sampBtnTexture,_sampStyle))
			{	
			}
	}
}
