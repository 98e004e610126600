/*
 * Draws a full-screen merchandise offer with an engage button that opens the login page and a skip
 * button that moves to the next scene. Start must run before Draw, because it builds the button
 * styles and, through SetRect, loads the background and chooses button rectangles for portrait or
 * landscape. Draw runs on every GUI pass and only hands control to GCManager.GoToPage when a
 * button reports a click.
 */
using UnityEngine;

public class GCMerchandisePage : ScriptableObject
{
	private Texture2D bgImage;
	private Texture2D logo;
	private Texture2D itemPage;
	private Texture2D rewards;

	private GUIStyle  loginButton;
	private GUIStyle  skipButton;

	private GUIStyle  textStyle;

	/// <summary>
	/// Field initialisers hold portrait values; SetRect replaces all six rectangles in Start, so
	/// these matter only before Start runs.
	/// </summary>
	private Rect logoRect = new Rect (90, 140, 645, 242);
	private Rect pageRect = new Rect (70, 425, 660, 709);
	private Rect rewardRect = new Rect (87, 600, 626, 418);
	private Rect titleRect = new Rect (100, 435, 568, 150);
	
	private Rect loginBtnRect = new Rect (120, 1050, 212, 68);
	private Rect skipBtnRect =  new Rect (456, 1050, 212, 68);
	
	public void Start(){
		
		logo = Resources.Load("GcLogin/GC_logo") as Texture2D;
		itemPage = Resources.Load("GcMerchandise/Wednt_BG") as Texture2D;
		rewards =  Resources.Load("GcMerchandise/Image") as Texture2D;
		
		loginButton = new GUIStyle();
		loginButton.normal.background = Resources.Load("GcLogin/Engage_off") as Texture2D;
		loginButton.active.background = Resources.Load("GcLogin/Engage_on") as Texture2D;
		loginButton.hover.background = Resources.Load("GcLogin/Engage_on") as Texture2D;

		skipButton = new GUIStyle();
		skipButton.normal.background = Resources.Load("GcLogin/Not now_off") as Texture2D;
		skipButton.active.background = Resources.Load("GcLogin/Not now_on") as Texture2D;
		skipButton.hover.background = Resources.Load("GcLogin/Not now_on") as Texture2D;

		textStyle = new GUIStyle();
		textStyle.normal.textColor = Color.white;
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.wordWrap = true;

		SetRect ();
		// Clears the shared loading flag only after every texture and style for this page has been
		// loaded.
		GCManager.loading = false;
	}

	void SetRect(){

		// The orientation is read once here; switching GCInfo.portraitMode later has no effect
		// until Start runs again.
		if(GCInfo.portraitMode){
			logoRect = new Rect (90, 140, 645, 242);
			pageRect = new Rect (70, 425, 660, 709);
			rewardRect = new Rect (87, 600, 626, 418);
			titleRect = new Rect (100, 435, 568, 150);
			
			loginBtnRect = new Rect (70, 950, 660, 180);  
			skipBtnRect = new Rect (535, 1170, 255, 95);

			bgImage = Resources.Load("GcMerchandise/New_Merchandises") as Texture2D;
		}
		else {
			// In landscape the logo rectangle has zero size.
			logoRect = new Rect (0, 0, 0, 0);
			pageRect = new Rect (310, 85, 660, 578);
			rewardRect = new Rect (327, 220, 626, 418);
			
			titleRect = new Rect (340, 85, 568, 150);
			
			loginBtnRect = new Rect (475, 700, 330, 91);
			
			skipBtnRect = new Rect (1050, 710, 171, 71);

			bgImage = Resources.Load("GcMerchandise/New_MerchandisesLand") as Texture2D;
		}

	}

	public void Update(){


	}


	public void Draw(){
		// Covers the whole GCInfo.MAX_WIDTH by MAX_HEIGHT area, so it must be drawn before the
		// buttons to stay behind them.
		GUIExt.DrawTexture(new Rect (0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage); 

		if(GUIExt.Button(loginBtnRect , " " ,loginButton)) {
			// Both buttons can only be reached on a pass where GUIExt.Button returns true, so each
			// click makes exactly one page change.
			GCManager.GoToPage(GCManager.PageName.Login_Page);
		}
		
		if(GUIExt.Button(skipBtnRect , " " ,skipButton)) {
			GCManager.GoToPage(GCManager.PageName.NextScene);
		}
	}

}
