/*
 * Test screen that lets a tester type values into text fields and fire GCManager calls with them,
 * showing the latest server text from GCInfo.testScrMsg in a scroll view. Start must run before
 * Draw, since it builds the styles that every field and button uses. Draw runs on each GUI pass;
 * each GUIExt.TextAreaLabled call returns the edited text, which is stored back into a field so
 * input survives between passes. The layout depends on GCInfo.portraitMode, and in portrait a
 * private page number splits the controls over two pages.
 */
using UnityEngine;

public class GCTestScreen : ScriptableObject {

	/// <summary>
	/// Chooses which portrait page Draw shows; the landscape layout fits every control on page1.
	/// </summary>
	private enum Page
	{
		page1 = 0,
		page2 = 1
	}

	private GUIStyle  okBtn;
	private GUIStyle  fields;

	private GUIStyle  textStyle;

	/// <summary>
	/// Content height of the results scroll view, taken from the label measured on the previous
	/// Draw pass, so it is 0 on the first pass.
	/// </summary>
	private float panelHeight;
	private Vector2 scrollPosition;

	private Page pageNo = Page.page1;

	private string tallyScore = string.Empty;
	private string score = string.Empty;
	private string minutes = string.Empty;
	private string dollars = string.Empty;
	private string currency = string.Empty;

	private string username = string.Empty;
	private string password = string.Empty;

	/// <summary>
	/// Starts as a single space, unlike the other inputs; Convert.ToInt32 rejects an all-space
	/// string, so digits must replace it before spend is pressed.
	/// </summary>
	private string spentcurrency = " ";

	private string powerKey = string.Empty;
	private string powerVal = string.Empty;

	public void Start (){
		// Clears the shared loading flag first, before any style is built.
		GCManager.loading = false;
		okBtn = new GUIStyle();
		// The OK style swaps to the Text_BG texture on hover and press, so the tester can see a
		// button respond.
		okBtn.normal.background = Resources.Load("GcLogin/Login_bg") as Texture2D;
		okBtn.hover.background = Resources.Load("GcLogin/Text_BG") as Texture2D;
		okBtn.active.background = Resources.Load("GcLogin/Text_BG") as Texture2D;
		okBtn.alignment = TextAnchor.MiddleCenter;
		okBtn.normal.textColor = Color.white;

		fields = new GUIStyle();
		fields.normal.background = Resources.Load("GcLogin/Text_BG") as Texture2D;
		fields.normal.textColor = Color.white;
		
		textStyle = new GUIStyle();
		textStyle.normal.textColor = Color.white;
		textStyle.wordWrap = true;
	}//using for Initilizing variabls
	
	public void Update (){
	}


	public void Draw() {
		// Page1 holds login, tally, currency, score and other calls in portrait; in landscape it
		// also holds the power controls.
		if ( pageNo == Page.page1 ) {
			if (GCInfo.portraitMode) {
				
				GUIExt.Label (new Rect (50, 50, 400, 50), "GC Tally Test Page", new GUIStyle ());
				// The points label reads the GCUserDetails instance on every pass, so it shows the
				// newest value without a refresh.
				GUIExt.Label (new Rect (450, 50, 300, 50), "GC PTS :"+GCUserDetails.GetInstance().gcPoints, new GUIStyle ());
				//Login
				GUIExt.Label (new Rect (40, 110, 200, 50), "Login User", textStyle );
				username = GUIExt.TextAreaLabled(new Rect(40, 160, 300,50 ),username,"name"  , fields);
				password = GUIExt.TextAreaLabled(new Rect(40, 220, 300,50 ),password,"password" , fields);
				
				if(GUIExt.Button(new Rect(40, 280, 200,50 ),"Login" , okBtn)){
					// The credentials go to LoginUser as a two-item array, username first and
					// password second.
					string[] stringArr = {username, password};
					GCManager.MakeCall(GCManager.APICall.LoginUser , stringArr);
				}
				
				//Tally:::::::::::::::::
				GUIExt.Label (new Rect (40, 350, 200, 50), "Tally Score", textStyle );
				tallyScore = GUIExt.TextAreaLabled(new Rect(40, 390, 300,50 ),tallyScore,"Tally Score" , fields);
				minutes = GUIExt.TextAreaLabled(new Rect(40, 450, 300,50 ),minutes,"minutes" , fields);
				dollars = GUIExt.TextAreaLabled(new Rect(40, 510, 300,50 ),dollars,"$ spent" , fields);
				if(GUIExt.Button(new Rect(40, 570, 200,50 ),"tally" , okBtn)){
					// All three fields must hold integer text: Convert.ToInt32 throws
					// FormatException on an empty or non-numeric string, for example an empty
					// minutes field, and then TallyUpGCPoints is not called.
					GCManager.TallyUpGCPoints(System.Convert.ToInt32(tallyScore) , System.Convert.ToInt32(minutes) , System.Convert.ToInt32(dollars));
				}
				
				//Currency :::::::::::::::::
				GUIExt.Label (new Rect (40, 650, 300, 50), "Add Currency", textStyle );
				currency = GUIExt.TextAreaLabled(new Rect(40, 690, 300,50 ),currency,"Currency" , fields);
				
				if(GUIExt.Button(new Rect(40, 750, 200,50 ),"add" , okBtn)){

					// Same integer rule as the tally fields; a value such as "50" becomes 50
					// before it reaches CurrencyUpdater.
					GCManager.CurrencyUpdater(System.Convert.ToInt32(currency) );
				}
				
				//Submit Score
				GUIExt.Label (new Rect (460, 110, 300, 50), "Submit Score", textStyle );
				score = GUIExt.TextAreaLabled(new Rect(460,150, 300,50 ),score,"Score"  , fields);
				
				if(GUIExt.Button(new Rect(460, 210, 200,40 ),"submit" , okBtn)){
					GCManager.SetGameScore(System.Convert.ToInt32(score) );
				}

				//Currency Spender
				GUIExt.Label (new Rect (460, 270, 300, 50), "Spend Currency", textStyle );
				spentcurrency = GUIExt.TextAreaLabled(new Rect(460, 310, 300,50 ),spentcurrency,"Spend Currency" , fields);
				
				if(GUIExt.Button(new Rect(460, 370, 200,40 ),"spend" , okBtn)){
					GCManager.CurrencySpender(System.Convert.ToInt32(spentcurrency));
				}


				GUIExt.Label (new Rect (460, 440, 300, 50), "Other Calls", textStyle );

				if(GUIExt.Button(new Rect(460, 490, 300,40 ),"Check Connection" , okBtn)){
					// Resets internetCheckDone; the OK status text is written only when
					// GCInfo._internetAvailable is already true, otherwise testScrMsg keeps its
					// previous text.
					GCManager.internetCheckDone = false;
					if(GCInfo._internetAvailable){
						GCInfo.testScrMsg = "{\"status\":\"OK\"}";
					}
				}

				if(GUIExt.Button(new Rect(460, 550, 300,40 ),"List Of Games" , okBtn)){
					GCManager.MakeCall(GCManager.APICall.ShowGameList);
				}
				
				if(GUIExt.Button(new Rect(460, 610, 300,40 ),"Promotions" , okBtn)){
					GCManager.MakeCall(GCManager.APICall.ShowNotification);
				}
				
				if(GUIExt.Button(new Rect(460, 670, 300,40 ),"Rewards" , okBtn)){
					GCManager.MakeCall(GCManager.APICall.RewardList);
				}

				if(GUIExt.Button(new Rect(460, 730, 300,40 ),"Leaderboard" , okBtn)){
					// The portrait Leaderboard button requests LeaderAllTime, while the landscape
					// one requests LeaderWeekly.
					GCManager.MakeCall(GCManager.APICall.LeaderAllTime);
				}
				
				//Results Summary
				scrollPosition = GUI.BeginScrollView(GCInfo.Converter( new Rect (30, 850, 750, 430)), scrollPosition, GCInfo.Converter( new Rect (0, 0, 720, panelHeight)) );
				
				// The measured label height becomes the content height for the next pass, so a
				// longer response grows the scroll area one frame later.
				panelHeight = GUIExt.LabelAutoSize (new Rect (0, 25, 700, 430), "Server Responce : \n" +  GCInfo.testScrMsg, textStyle );
				
				// EndScrollView must pair with the BeginScrollView above in the same pass, or
				// Unity's GUI reports mismatched groups.
				GUI.EndScrollView();

				// Anchored 200 units in from GCInfo.MAX_WIDTH; pageNo changes now, and page2 is
				// first drawn on the next pass.
				if(GUIExt.Button(new Rect( GCInfo.MAX_WIDTH-200, 0,150,40 ),"Next" , okBtn)){
					pageNo = Page.page2;
				}
			}
			else {
				//Title
				GUIExt.Label (new Rect (50, 50, 400, 50), "GC Tally Test Page", new GUIStyle ());
				// The landscape page draws the same title and points label as the portrait one, at
				// the same positions.
				GUIExt.Label (new Rect (450, 50, 300, 50), "GC PTS :"+GCUserDetails.GetInstance().gcPoints, new GUIStyle ());

				//Login
				GUIExt.Label (new Rect (30, 140, 200, 50), "Login User", textStyle );
				username = GUIExt.TextAreaLabled(new Rect(30, 190, 300,50 ),username,"name"  , fields);
				password = GUIExt.TextAreaLabled(new Rect(30, 250, 300,50 ),password,"password" , fields);
				
				if(GUIExt.Button(new Rect(30, 310, 200,50 ),"Login" , okBtn)){
					string[] stringArr = {username, password};
					GCManager.MakeCall(GCManager.APICall.LoginUser , stringArr);
				}
				
				//Tally:::::::::::::::::
				GUIExt.Label (new Rect (30, 370, 200, 50), "Tally Score", textStyle );
				tallyScore = GUIExt.TextAreaLabled(new Rect(30, 410, 300,50 ),tallyScore,"Tally Score" , fields);
				minutes = GUIExt.TextAreaLabled(new Rect(30, 470, 300,50 ),minutes,"minutes" , fields);
				dollars = GUIExt.TextAreaLabled(new Rect(30, 530, 300,50 ),dollars,"$ spent" , fields);
				if(GUIExt.Button(new Rect(30, 590, 200,50 ),"tally" , okBtn)){
					// Same integer rule as the portrait tally button; any empty field stops the
					// call.
					GCManager.TallyUpGCPoints(System.Convert.ToInt32(tallyScore) , System.Convert.ToInt32(minutes) , System.Convert.ToInt32(dollars));
				}

				//Power
				GUIExt.Label (new Rect (30, 650, 200, 50), "Add a Power", textStyle );
				powerKey = GUIExt.TextAreaLabled(new Rect(30, 680, 300,50 ),powerKey,"key" , fields);
				powerVal = GUIExt.TextAreaLabled(new Rect(30, 740, 300,50 ),powerVal,"value" , fields);

				if(GUIExt.Button(new Rect(400, 680, 200,50 ),"Add power" , okBtn)){
					// A new dictionary is built on each press, so it holds exactly one key and
					// value pair from the two power fields.
					System.Collections.Generic.Dictionary <string , string> userPower = new System.Collections.Generic.Dictionary<string, string>();
					userPower.Add(powerKey , powerVal);
					GCManager.MakeCall(GCManager.APICall.SubmitDetail , userPower);
				}

				if(GUIExt.Button(new Rect(400, 740, 200,50 ),"show power" , okBtn)){
					// RetrieveDetails takes no arguments; its response is expected to show up
					// through testScrMsg in the scroll view.
					GCManager.MakeCall(GCManager.APICall.RetrieveDetails);
				}
				
				//Submit Score
				GUIExt.Label (new Rect (400, 140, 300, 50), "Submit Score", textStyle );
				score = GUIExt.TextAreaLabled(new Rect(400,190, 300,50 ),score,"Score"  , fields);
				
				if(GUIExt.Button(new Rect(400, 250, 200,40 ),"submit" , okBtn)){
					GCManager.SetGameScore(System.Convert.ToInt32(score) );
				}
				
				//Currency :::::::::::::::::
				GUIExt.Label (new Rect (400, 310, 300, 50), "Add Currency", textStyle );
				currency = GUIExt.TextAreaLabled(new Rect(400, 350, 300,50 ),currency,"Currency" , fields);
				
				if(GUIExt.Button(new Rect(400, 410, 200,50 ),"add" , okBtn)){
					GCManager.CurrencyUpdater(System.Convert.ToInt32(currency) );
				}
				
				//Currency Spender
				GUIExt.Label (new Rect (400, 480, 300, 50), "Spend Currency", textStyle );
				spentcurrency = GUIExt.TextAreaLabled(new Rect(400, 530, 300,50 ),spentcurrency,"Spend Currency" , fields);
				
				if(GUIExt.Button(new Rect(400, 590, 200,50 ),"spend" , okBtn)){
					GCManager.CurrencySpender(System.Convert.ToInt32(spentcurrency));
				}

				//Check Connection
				if(GUIExt.Button(new Rect(740, 720, 350,45 ),"Check Connection" , okBtn)){
					GCManager.internetCheckDone = false;
					if(GCInfo._internetAvailable){
						GCInfo.testScrMsg = "{\"status\":\"OK\"}";
					}
				}


				//other calls
				GUIExt.Label (new Rect (750, 50, 250, 50), "Other Calls", textStyle );

				if(GUIExt.Button(new Rect(750, 110, 250,40 ),"List Of Games" , okBtn)){
					GCManager.MakeCall(GCManager.APICall.ShowGameList);
				}
				
				if(GUIExt.Button(new Rect(750, 170, 250,40 ),"Promotions" , okBtn)){
					GCManager.MakeCall(GCManager.APICall.ShowNotification);
				}
				
				if(GUIExt.Button(new Rect(1020, 110, 250,40 ),"Rewards" , okBtn)){
					GCManager.MakeCall(GCManager.APICall.RewardList);
				}

				if(GUIExt.Button(new Rect(1020, 170, 250,40 ),"Leaderboard" , okBtn)){
					// Weekly leaderboard here, unlike the all-time call on the portrait page.
					GCManager.MakeCall(GCManager.APICall.LeaderWeekly);
				}		
				
				//Results Summary
				scrollPosition = GUI.BeginScrollView(GCInfo.Converter( new Rect (740, 250, 520, 410)), scrollPosition, GCInfo.Converter( new Rect (740, 0, 490, panelHeight)) );
				
				// Here both the content rectangle and the label start at x 740 inside the scroll
				// view, unlike the portrait layout, which starts at 0.
				panelHeight = GUIExt.LabelAutoSize (new Rect (740, 25, 500, 410), "Server Responce : \n" +  GCInfo.testScrMsg, textStyle );
				
				GUI.EndScrollView();
			}
		}
		else {
			// Page2 is drawn only in portrait; if pageNo is page2 while in landscape, Draw shows
			// nothing, because landscape has no Back button.
			if(GCInfo.portraitMode){
				GUIExt.Label (new Rect (50, 50, 400, 50), "GC Tally Test Page", new GUIStyle ());
				GUIExt.Label (new Rect (450, 50, 300, 50), "GC PTS :"+GCUserDetails.GetInstance().gcPoints, new GUIStyle ());

				//Power
				GUIExt.Label (new Rect (40, 200, 200, 50), "Add a Power", textStyle );
				powerKey = GUIExt.TextAreaLabled(new Rect(40, 240, 300,50 ),powerKey,"key" , fields);
				powerVal = GUIExt.TextAreaLabled(new Rect(40, 300, 300,50 ),powerVal,"value" , fields);
				
				if(GUIExt.Button(new Rect(400, 240, 200,50 ),"Add power" , okBtn)){
					System.Collections.Generic.Dictionary <string , string> userPower = new System.Collections.Generic.Dictionary<string, string>();
					userPower.Add(powerKey , powerVal);
					// Same single-pair dictionary as the landscape power controls, sent with
					// SubmitDetail.
					GCManager.MakeCall(GCManager.APICall.SubmitDetail , userPower);
				}
				if(GUIExt.Button(new Rect(400, 300, 200,50 ),"show power" , okBtn)){
					GCManager.MakeCall(GCManager.APICall.RetrieveDetails);
				}

				//Results Summary
				scrollPosition = GUI.BeginScrollView(GCInfo.Converter( new Rect (30, 850, 750, 430)), scrollPosition, GCInfo.Converter( new Rect (0, 0, 720, panelHeight)) );
				
				// Same one-pass delay as on page1: the height measured here sizes the scroll
				// content on the next pass.
				panelHeight = GUIExt.LabelAutoSize (new Rect (0, 25, 700, 430), "Server Responce : \n" +  GCInfo.testScrMsg, textStyle );
				
				GUI.EndScrollView();
				
				if(GUIExt.Button(new Rect( GCInfo.MAX_WIDTH-200, 0,150,40 ),"Back" , okBtn)){
					// Going back keeps every typed value, since the fields belong to this object
					// and are not cleared.
					pageNo = Page.page1;
				}
			}
		}//for else
	}//for OnGUI drawing
}
