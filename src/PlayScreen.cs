/*
 * Draws a character selection screen with immediate-mode GUI through GUIExt: Start loads textures
 * and builds button styles, Update waits about one second of frame time before enabling input, and
 * OnGUI draws the frame, characters, buttons and popups. Swipes and arrow clicks add signed
 * 1280-unit moves to moveList; Update takes the first queued move when no slide runs, and
 * ChangeCharacter eases charPos.x toward targetX until it arrives, then drops that move.
 * PlaceCharacters lays the characters out 1280 units apart from charPos, and bgNo tracks which one
 * is centred. Unlocking spends souls through a pending amount that SoulCountUpdate settles on the
 * next GUI pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayScreen : MonoBehaviour {

    //--------------------------------------------------------
    private Texture2D backGround;
    private Texture2D foreGround, shadow, line, textBG, soul, alpha, popUpBg, GcLogo;
	private GUIStyle textStyle;
	private GUIStyle headingStyle;
	private GUIStyle leftArrow;
	private GUIStyle rightArrow;
	private GUIStyle selectButton;
	private GUIStyle playButton;
    private GUIStyle playerLock;
	private GUIStyle closeButton;
    private GUIStyle soulPts;
		private GUIStyle continueBtn;
		private GUIStyle startBtn;
	    private GUIStyle yesBtn;
      private GUIStyle noBtn;
	/// <summary>
	/// characters, charName, charDescription and charCost are read with the same index;
	/// PlaceCharacters loops over characters.Length, while the rest of the screen assumes five
	/// entries.
	/// </summary>
	public Texture2D[] characters, textBg;
	public string[] charName, charDescription;
	 public int[] charCost;
    public Rect placementRect, prevCharPos;
    private bool isSliding, play, showPopUp, showStore;
	/// <summary>
	/// Index i is true while character i is locked; Start replaces these defaults with the saved
	/// values.
	/// </summary>
	private bool[] charLockState = new bool[] {false,true,true,true,true};
    public Rect	charPos = new Rect(250, 180, 257, 446);
    private float slideEndTime, slideTimeLeft, frameDistance,forward, reverse, limit, targetX;
    private int bgNo, check;
	#region NoPopup    
    private bool _popUP;
    /// <summary>
    /// moveList queues signed slide distances in arrival order; prevList receives charPos.x at the
    /// moment each move is queued.
    /// </summary>
    private List<float> moveList, prevList; 
	#endregion
    public float distance;
    public bool showFrame;

    private Vector3 mouseDownVector;
	
	#region NOS Result
	private SoundHandler _soundHandlerInst;
	#endregion
	#region NOS Loading
	/// <summary>
	/// Frame time accumulated since Start; input and drawing stay off until it passes one second.
	/// </summary>
	private float _screenWaitTime = 0;
	private bool IsLoaded = false;
	
	#endregion 
	#region NOS Launch
	/// <summary>
	/// Set just before a scene load so that OnGUI covers the screen with the loading picture.
	/// </summary>
	bool IsNextSceneActive;
	#endregion
	//
    void Start() {

        GlobalVariables._instance.IsCameraEnabled = false;
        backGround = Resources.Load("PlayGame/Playgame_Frame_Inside-BG") as Texture2D;
        foreGround = Resources.Load("PlayGame/PlayGame_Frame_BG") as Texture2D;
        shadow = Resources.Load("PlayGame/Shadow") as Texture2D;
        line = Resources.Load("PlayGame/thinline") as Texture2D;
        textBG = Resources.Load("PlayGame/Text_BG") as Texture2D;
        alpha = Resources.Load("PlayGame/Alpha") as Texture2D;
        popUpBg = Resources.Load("PlayGame/Pop_up") as Texture2D;
        soul = Resources.Load("soul_5") as Texture2D;
        // Replaces the field initializer; x=164 is where charPos rests with character 0 centred,
        // and showing character n moves it to 164 - 1280n.
        charPos = new Rect(164, 160, 315, 476);
        moveList = new List<float>();
        prevList = new List<float>();
        setStyles();
        // Must follow the array setup above; it overwrites all five lock flags with the values
        // from StatsManager.
        UpdatePlayerLockStatus();
        _soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		IsLoaded = false;
		_screenWaitTime =0;
		IsNextSceneActive = false;
    }
    #region Player lock status
    void UpdatePlayerLockStatus()
    {
        charLockState [0] = StatsManager._instance.GetSavedIsPlayer1Locked();
        charLockState [1] = StatsManager._instance.GetSavedIsPlayer2Locked();
        charLockState [2] = StatsManager._instance.GetSavedIsPlayer3Locked();
        charLockState [3] = StatsManager._instance.GetSavedIsPlayer4Locked();
        charLockState [4] = StatsManager._instance.GetSavedIsPlayer5Locked();
    }
    #endregion


    /// <summary>
    /// Each button style uses its on texture for both hover and press; the buttons are drawn with a
    /// blank label, so the texture is the whole visible button.
    /// </summary>
    void setStyles() {

        #region Text Format

        textStyle = new GUIStyle();
        textStyle.normal.textColor = Color.white;
        textStyle.active.textColor = Color.white;
        textStyle.hover.textColor = Color.white;
        textStyle.alignment = TextAnchor.UpperCenter;
        textStyle.wordWrap = true;

        headingStyle = new GUIStyle();
        headingStyle.normal.textColor = Color.white;
        headingStyle.active.textColor = Color.white;
        headingStyle.hover.textColor = Color.white;
        headingStyle.alignment = TextAnchor.MiddleCenter;
        headingStyle.wordWrap = true;
        #endregion

        leftArrow = new GUIStyle();
        leftArrow.normal.background = Resources.Load<Texture2D>("PlayGame/Arrow_off");
        leftArrow.active.background = Resources.Load<Texture2D>("PlayGame/Arrow_on");
        leftArrow.hover.background = Resources.Load<Texture2D>("PlayGame/Arrow_on");
        //--------------------------------------------------
        rightArrow = new GUIStyle();
        rightArrow.normal.background = Resources.Load<Texture2D>("PlayGame/Arrow_rght_off");
        rightArrow.active.background = Resources.Load<Texture2D>("PlayGame/Arrow_rght_on");
        rightArrow.hover.background = Resources.Load<Texture2D>("PlayGame/Arrow_rght_on");
        //--------------------------------------------------
        selectButton = new GUIStyle();
        selectButton.normal.background = Resources.Load<Texture2D>("PlayGame/Select_off");
        selectButton.active.background = Resources.Load<Texture2D>("PlayGame/Select_on");
        selectButton.hover.background = Resources.Load<Texture2D>("PlayGame/Select_on");
        //--------------------------------------------------
        playButton = new GUIStyle();
        playButton.normal.background = Resources.Load<Texture2D>("PlayGame/Play_off");
        playButton.active.background = Resources.Load<Texture2D>("PlayGame/Play_on");
        playButton.hover.background = Resources.Load<Texture2D>("PlayGame/Play_on");
        //--------------------------------------------------
        playerLock = new GUIStyle();
        playerLock.normal.background = Resources.Load<Texture2D>("PlayGame/Unlock_off");
        playerLock.active.background = Resources.Load<Texture2D>("PlayGame/Unlock_on");
        playerLock.hover.background = Resources.Load<Texture2D>("PlayGame/Unlock_on");
        // The lock button shows the character's cost as its text, right-aligned with 20 pixels of
        // padding.
        playerLock.padding.right = 20;
        playerLock.normal.textColor = Color.white;
        playerLock.alignment = TextAnchor.MiddleRight;
        //--------------------------------------------------
        closeButton = new GUIStyle();
        closeButton.normal.background = Resources.Load<Texture2D>("Close_off");
        closeButton.active.background = Resources.Load<Texture2D>("Close_on");
        closeButton.hover.background = Resources.Load<Texture2D>("Close_on");
        //--------
        soulPts = new GUIStyle();
        soulPts.normal.background = Resources.Load<Texture2D>("PlayGame/Soul_bg_btn_off");
        soulPts.active.background = Resources.Load<Texture2D>("PlayGame/Soul_bg_btn_on");
        soulPts.hover.background = Resources.Load<Texture2D>("PlayGame/Soul_bg_btn_on");
        //--
			yesBtn = new GUIStyle();
			yesBtn.normal.background = Resources.Load<Texture2D>("PlayGame/Yes_off");
			yesBtn.active.background = Resources.Load<Texture2D>("PlayGame/Yes_on");
			yesBtn.hover.background = Resources.Load<Texture2D>("PlayGame/Yes_on");
			//--
			noBtn = new GUIStyle();
			noBtn.normal.background = Resources.Load<Texture2D>("PlayGame/No_off");
			noBtn.active.background = Resources.Load<Texture2D>("PlayGame/No_on");
			noBtn.hover.background = Resources.Load<Texture2D>("PlayGame/No_on");
			//--
			continueBtn = new GUIStyle();
			continueBtn.alignment = TextAnchor.MiddleCenter;
			continueBtn.normal.background = Resources.Load<Texture2D>("PlayGame/Continue");
			continueBtn.active.background = Resources.Load<Texture2D>("PlayGame/Continue_on");
			continueBtn.hover.background = Resources.Load<Texture2D>("PlayGame/Continue_on");
			//--
			startBtn = new GUIStyle();
			startBtn.normal.background = Resources.Load<Texture2D>("PlayGame/Start ");
			startBtn.active.background = Resources.Load<Texture2D>("PlayGame/Start_on");
			startBtn.hover.background = Resources.Load<Texture2D>("PlayGame/Start_on");
			
			GcLogo = Resources.Load("GC logo WHITE_LETTERS") as Texture2D;
    }


    void Update() {
		// IsLoaded becomes true on the Update after the accumulated time first exceeds one second;
		// the else branch keeps adding frame time.
		if(_screenWaitTime > 1 && !IsLoaded){
			IsLoaded = true;
		}
		else{
			//taking  care of when unity sets time scale to 0 when pausing the game
			if(Time.deltaTime <= 0.0f)
				Time.timeScale = 1;
            _screenWaitTime += Time.deltaTime;
        }
		if(IsLoaded){
	        GlobalVariables._instance.IsScreenLoading = false;
	        ChangeCharacter();
	        // While the continue/start popup is open, swipes are ignored and no queued move
	        // starts.
	        if (!showPopUp) {
	            if (Input.GetMouseButtonDown(0)) {
	                mouseDownVector = Input.mousePosition;
	            }
	            else if (Input.GetMouseButtonUp(0)) {
	                float movePos = mouseDownVector.x - Input.mousePosition.x;
	                // Same sign convention as the arrows: a leftward drag of more than 80 units,
	                // scaled by GUIExt.convertWidth, queues -1280, which moves the strip left and
	                // shows the next character.
	                if (movePos > GUIExt.convertWidth(80.0f) && bgNo < 4) {
	                    distance = -1280f;
	                    Debug.Log("added");
	                    moveList.Add(distance);
	                    prevList.Add(charPos.x);
	                }
	                else if (movePos < -GUIExt.convertWidth(80.0f) && bgNo > 0) {
	                    distance = 1280f;
	                    moveList.Add(distance);
	                    prevList.Add(charPos.x);
	                }
	                mouseDownVector = Vector3.zero;
	                movePos = 0;
	            }
	            // Moves run one at a time: a new one starts only after ChangeCharacter ends the
	            // current slide.
	            if (moveList.Count > 0 && !isSliding) {
	                slideEndTime = Time.time + 1.2f;
	                distance = moveList[0];
	                // Example: from character 0, charPos.x is 164 and a -1280 move gives targetX
	                // -1116, which is in range, so the slide starts and bgNo becomes 1. From
	                // character 4, charPos.x is -4956 and another -1280 gives -6236, so nothing
	                // slides; a +1280 from character 0 gives 1444, which fails the upper bound.
	                targetX = charPos.x + distance;
	                if (targetX < 200f && targetX > -5000f) {
	                    isSliding = true;
	                    if (distance > 0 && bgNo > 0) {
	                        bgNo--;
	                    }
	                    else if (distance < 0 && bgNo < 4) {
	                        bgNo++;
	                    }
	                }
	                else {
	                    // An out-of-range move discards the whole queue, including any moves
	                    // behind it.
	                    moveList = new List<float>();
	                    prevList = new List<float>();
	                }
	            }

	        }
		}
    }

	/// <summary>
	/// Settles the souls recorded as spent: the counter for starting mission 7 or 19 gets the
	/// amount added, the running total loses it and the total is saved. Resetting the pending
	/// amount to zero makes this happen once per purchase, although OnGUI calls it on every pass.
	/// </summary>
	void SoulCountUpdate(){
		if (GlobalVariables._instance._soulsSpended > 0) {
			if(MissionManager._instance._startingMission == 7){
				MissionManager._instance._m7SpendedSouls += GlobalVariables._instance._soulsSpended;	
			}else if(MissionManager._instance._startingMission == 19){
				MissionManager._instance._m19SpendedSouls += GlobalVariables._instance._soulsSpended;	
			}

			StatsManager._instance._soulsCollectedTotal -= GlobalVariables._instance._soulsSpended;
			GlobalVariables._instance._soulsSpended = 0;
			if(GlobalVariables._instance._soulsSpended == 0)
				StatsManager._instance.SaveTotalSoulsCollected();
        }
	}

    void OnGUI() {
		// Nothing is drawn until Update has marked the screen loaded.
		if(!IsLoaded) return;
		#region Soul Tab
        SoulCountUpdate();
		#endregion 
        // Draw order sets the layering: background, then characters, then the larger frame texture
        // at negative offsets on top of them.
        GUIExt.DrawTextureNB(new Rect(0f, 0f, 1280f, 800f), backGround);
        PlaceCharacters();
        GUIExt.DrawTextureNB(new Rect(-118f, -74f, 1516f, 948), foreGround);
        GUIExt.DrawTexture(new Rect(1024f, 700f, 256f, 98f), GcLogo);
        // GUIExt.Button is evaluated first, so the arrow is always drawn and the other conditions
        // only decide whether the click counts. Clicks queue moves like swipes; bgNo changes only
        // when Update starts the move.
        if (GUIExt.Button(new Rect(210f, 606f, 120f, 116f), " ", leftArrow) && bgNo > 0 && !showPopUp && !_popUP && !showStore) {
				_soundHandlerInst.Play("button_1",false);
            distance = 1280f;
            Debug.Log("click");
            moveList.Add(distance);
            prevList.Add(charPos.x);
            play = false;
        }
        else if (GUIExt.Button(new Rect(975f, 606f, 120f, 116f), " ", rightArrow) && bgNo < 4 && !showPopUp && !_popUP && !showStore) {
				_soundHandlerInst.Play("button_1",false);
            distance = -1280f;
            moveList.Add(distance);
            prevList.Add(charPos.x);
            play = false;
        }

        // An unlocked character gets the play button; a locked one gets the unlock button labelled
        // with its cost instead.
        if (!showPopUp && !charLockState[bgNo]) {
            if (GUIExt.Button(new Rect(595, 545, 230, 85), " ", playButton) && !showPopUp && !_popUP) {
				_soundHandlerInst.Play("button_1",false);
                Debug.Log(bgNo);
                switch (bgNo) {
                    case 0:
                        StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_ONE;
                        break;
                    case 1:
                        StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_TWO;
                        break;
                    case 2:
                        StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_THREE;
                        break;
                    case 3:
                        StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_FOUR;
                        break;
                    case 4:
                        StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_FIVE;
                        break;
                }
				
                // A saved highest level above 1 opens the continue/start popup; otherwise play
                // starts at level 1.
                if (StatsManager._instance.GetSaveHighestLevelPlayed() > 1) {
                    showPopUp = true;
                }
                else {
                    GlobalVariables.GetInstance()._currentLevel = 1;
                    GlobalVariables._instance.SaveLevelPlayed();
					IsNextSceneActive = true;
					FlurySystem.LogGameEvent(FlurySystem.Scenarios.LengthOfSession);
					
                    Application.LoadLevel("game");
                }
            }
        }
        else if (!showPopUp && charLockState[bgNo] && GUIExt.ButtonSmall(new Rect(495, 545, 422, 68), charCost[bgNo].ToString(), playerLock) && !showStore) {
			_soundHandlerInst.Play("button_1",false);
            // The cost is checked against the saved total; the pending amount set below is
            // deducted later by SoulCountUpdate.
            if (System.Convert.ToInt32(charCost[bgNo]) <= StatsManager._instance.GetTotalSoulsCollected() ) {
                GCManager.CurrencySpender(System.Convert.ToInt32(charCost[bgNo]));
                GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(charCost[bgNo]);
                // The in-memory flag unlocks at once, so the play button replaces the unlock
                // button on the next pass; the branches below save the matching player's flag.
                charLockState[bgNo] = false;
                if(bgNo==0)
                {
                    StatsManager._instance.IsPlayer1Locked = false;
                    StatsManager._instance.SaveIsPlayer1Locked();
                }
                else if(bgNo==1)
                {
                    StatsManager._instance.IsPlayer2Locked = false;
                    StatsManager._instance.SaveIsPlayer2Locked();
                }
                else if(bgNo==2)
                {
                    StatsManager._instance.IsPlayer3Locked = false;
                    StatsManager._instance.SaveIsPlayer3Locked();
                }
                else if(bgNo==3)
                {
                    StatsManager._instance.IsPlayer4Locked = false;
                    StatsManager._instance.SaveIsPlayer4Locked();
                }
                else if(bgNo==4)
                {
                    StatsManager._instance.IsPlayer5Locked = false;
                    StatsManager._instance.SaveIsPlayer5Locked();
                }   
            }
            else {
                // Too few souls opens the not-enough-souls popup handled near the end of OnGUI.
                _popUP = true;
            }
        }
        if (GUIExt.Button(new Rect(1056, 68, 100, 100), " ", closeButton) && !showPopUp && !_popUP && !showStore) {
				_soundHandlerInst.Play("button_1",false);
            GlobalVariables._instance.IsCameraEnabled = true;
            Destroy(GlobalVariables._instance._menuScreen);
            GlobalVariables._instance._menuScreen = null;
        }

        #region Soul Section
        // Opens the store question; the soul icon and total are drawn over this button.
        if (GUIExt.Button(new Rect(862,186,204,64)," ",soulPts) && !showPopUp && !_popUP)
        {
				_soundHandlerInst.Play("button_1",false);
            showStore = true;
        }
        GUIExt.DrawTexture(new Rect(870, 198, 35, 35), soul);
        string soulsText = string.Empty;
        // Appending the number to an empty string turns the total into text.
        soulsText += StatsManager._instance.GetTotalSoulsCollected();
        GUIExt.LabelS1(new Rect(900, 198, 120, 40), soulsText, textStyle);

        #endregion 

        if (showPopUp) {
            GUIExt.DrawTextureNB(new Rect(0f, 0f, 1280f, 800f), alpha);
            GUIExt.DrawTextureNB(new Rect(361.5f, 267.5f, 557f, 265f), popUpBg);
            if (GUIExt.Button(new Rect(425, 330, 438, 80),string.Empty,continueBtn) && !_popUP && !showStore) {
					//call sound handler
					_soundHandlerInst.Play("button_1",false);
                // Continuing costs a flat 250 souls and resumes at the saved highest level; with
                // fewer than 250 the not-enough-souls popup opens instead.
                if (StatsManager._instance.GetTotalSoulsCollected() >= 250) {
                    GCManager.CurrencySpender(250);
                    GlobalVariables.GetInstance()._soulsSpended = 250;
                    GlobalVariables.GetInstance()._currentLevel = StatsManager._instance.GetSaveHighestLevelPlayed();
                    GlobalVariables._instance.SaveLevelPlayed();
						IsNextSceneActive = true;
                    Application.LoadLevel("game");
                }
                else {
                    _popUP = true;
                }
            }
            // The alignment is changed for these labels and set back afterwards; textStyle is
            // shared with the character text and the soul count, which keep its upper-centre
            // setting.
            textStyle.alignment = TextAnchor.MiddleLeft;
            GUIExt.LabelS(new Rect(445, 330, 400, 80), "Do you want to continue?", textStyle);
			textStyle.alignment = TextAnchor.MiddleCenter;
            GUIExt.LabelS1(new Rect(765,345,100,40),"250",textStyle);
			textStyle.alignment = TextAnchor.UpperCenter;
			
            // Starting over costs nothing and sets the level back to 1.
            if (GUIExt.Button(new Rect(425, 410, 438, 65),string.Empty,startBtn) && !_popUP && !showStore) {
					//call sound handler
					_soundHandlerInst.Play("button_1",false);
                GlobalVariables.GetInstance()._currentLevel = 1;
                GlobalVariables._instance.SaveLevelPlayed();
					IsNextSceneActive = true;
					FlurySystem.LogGameEvent(FlurySystem.Scenarios.LengthOfSession);
                Application.LoadLevel("game");
            }
        }
        #region Soul button functionality. Show store if no proper souls exists

        if (showStore) {
            GUIExt.DrawTextureNB(new Rect(0f, 0f, 1280f, 800f), alpha);
            GUIExt.DrawTextureNB(new Rect(361.5f, 267.5f, 557f, 265f), popUpBg);
            GUIExt.LabelS1(new Rect(361.5f, 320, 557, 80), "Do you want to go to the store?", textStyle);
            // No only hides this question; Yes swaps the menu screen for the store.
            if (GUIExt.Button(new Rect(450, 405, 180, 65), string.Empty,noBtn)) {
                    showStore = false;
            }
            if (GUIExt.Button(new Rect(660, 405, 180, 65),string.Empty,yesBtn)) {
					//call sound handler
					_soundHandlerInst.Play("button_1",false);
                GlobalVariables._instance.IsCameraEnabled = true;
                Destroy(GlobalVariables._instance._menuScreen);
                GlobalVariables._instance._menuScreen = null;
                GlobalVariables._instance.IsStoreActive = true;
                // The new store object becomes GlobalVariables._instance._menuScreen, so a later
                // destroy of the menu screen removes the store.
                GlobalVariables._instance._menuScreen = (GameObject)Instantiate(Resources.Load("UI/StoreScreenPrefab"), new Vector3(640f, 0f, 0f), Quaternion.identity);
            }
        }
        #endregion 
        #region NoPopUp
        if (_popUP) {
            // Any result other than 0 or 1 leaves _popUP set, so the popup is asked again on the
            // next GUI pass.
            int popUpResult = GameInfo.GetInstance().PopUp("Not enough souls , Do you want to buy more ?",1);
            if (popUpResult == 0)//yes has been clicked
            {
                _popUP = false;
                showStore = true;
            }
            else if (popUpResult == 1)//no has been clicked
            {
                _popUP = false;
                //go back to play screen
            }
        } 
		#endregion
		#region NOSLaunch
		// Drawn last, at full screen size with GUI rather than GUIExt, so it covers everything
		// else drawn in this pass.
		if(IsNextSceneActive)
		{
			//show loading pic
			Texture loadingPic = Resources.Load("Loading") as Texture;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loadingPic);
		}
		#endregion
    }

    void PlaceCharacters() {
        // Works on a copy of charPos and steps x by 1280 per character, so slot i sits at
        // charPos.x + 1280i.
        Rect charRect = charPos;
        for (int i = 0; i < characters.Length; i++) {
            // Only the centred character and its neighbours are drawn. Example: at bgNo 2 after a
            // finished slide, charPos.x is -2396, so character 2 is drawn at x=164 and characters
            // 1 and 3 at -1116 and 1444.
            if (i == bgNo || i == bgNo + 1 || i == bgNo - 1) {
                GUIExt.DrawTextureNB(new Rect(charRect.x, charRect.y + 410, 250, 80), shadow);
                GUIExt.DrawTextureNB(charRect, characters[i]);
                GUIExt.DrawTextureNB(new Rect(charRect.x + 280, charRect.y + 80, 500, 308), textBG);
                GUIExt.LabelSH(new Rect(charRect.x + 300, charRect.y + 95, 460, 50), charName[i], headingStyle);
                GUIExt.LabelSH(new Rect(charRect.x + 320, charRect.y + 200, 420, 100), charDescription[i], textStyle);
            }
            charRect.x += 1280f;
        }
    }

    void ChangeCharacter() {
        if (isSliding) {
            // check counts the frames of the current slide and drops back to zero when no slide
            // runs.
            check++;
            frameDistance = distance * Time.deltaTime;
            // Each frame charPos.x moves half the remaining distance to targetX, so the slide is
            // fastest at the start; it ends only when the float reaches targetX exactly, and then
            // the finished move leaves the queue.
            charPos.x = Mathf.Lerp(charPos.x, targetX, 0.5f);
            slideTimeLeft = slideEndTime - Time.time;
            if (charPos.x == targetX) {
                isSliding = false;
                slideTimeLeft = 0.0f;
                if (moveList.Count > 0) {
                    moveList.RemoveAt(0);
                }
            }
			Debug.Log(targetX);
        }
        else {
            check = 0;
        }
    }

}
