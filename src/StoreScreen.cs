/*
 * Runs the in-game store as an immediate-mode GUI with four pages chosen by bgNo: skills (0),
 * consumables and health (1), weapons (2) and real-money soul packs (3). Start seeds weapon and
 * skill state from StatsManager and builds the GUIStyles. After a one-second wait, Update rebuilds
 * every row rectangle each frame and applies touch scrolling. OnGUI settles the pending soul
 * spend, draws the current page and handles the arrows, close and popup. A purchase writes its
 * price into GlobalVariables._soulsSpended, and SoulCountUpdate deducts it from the soul total on
 * the next GUI pass; the static _popUP and msg pair blocks further input until the popup is
 * answered.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreScreen : MonoBehaviour
{
    /// <summary>
    /// Drawn over the whole screen after the page content, so it frames the list and the title
    /// arrows.
    /// </summary>
    public Texture2D foreGround;
    public Rect placementRect;
    /// <summary>
    /// Indexed by bgNo in PlaceTitles, so it needs one texture for each of the four pages.
    /// </summary>
    public Texture2D[] titleTex;
    public string[] skillDetails;
    public string[] weaponDetails;
    /// <summary>
    /// Soul prices for one-off items: indices 0–4 are the weapon purchase prices on page 2, and
    /// index 5 is the health potion on page 1. Each entry must parse with Convert.ToInt32.
    /// </summary>
    public string[] ItemCost;
    public string[] otherDetails;
    /// <summary>
    /// Soul amount labels for the in-app rows, read by the same index as MainmenuManager.inAppCost.
    /// </summary>
    public string[] inAppSouls;
    /// <summary>
    /// coolDown, skillPowerCost and healthCost become rows 0–2 of skillsCost and are indexed by the
    /// current upgrade level. They need an entry at index 5 as well, because the cost label is read
    /// before a level-5 item is relabelled "Max".
    /// </summary>
    public string[] coolDown;
    public string[] healthCost;
    public string[] skillPowerCost;
    /// <summary>
    /// The five weapon cost arrays are added to weaponsCost in the order bat, sword, pistol,
    /// assault, shotgun, matching the weaponItems indices. Like the skill arrays, each is indexed
    /// by upgrade level 0–5.
    /// </summary>
    public string[] swordCost;
    public string[] batCost;
    public string[] pistolCost;
    public string[] assaultCost;
    public string[] shotGunCost;
    /// <summary>
    /// Text of the active popup. OnGUI also picks the popup type and the confirm action by testing
    /// it for "Not enough souls" or "Login now".
    /// </summary>
    public static string msg;

    /// <summary>
    /// Per-row cost tables built in Start; the row index matches skillItems and weaponItems, and
    /// the column is the upgrade level being bought.
    /// </summary>
    List<string[]> skillsCost;
    List<string[]> weaponsCost;
    /// <summary>
    /// Visible scroll area shared by pages 2 and 3; the Set* methods also use its y as the top of
    /// the first row.
    /// </summary>
    Rect scrollRect;
    Rect[] titleList;
    Rect[] inAppList;
    Rect[] otherList;
    weaponItem[] skillItems;
    weaponItem[] weaponItems;
    Texture2D backGround;
    Texture2D titleBG;
    Texture2D upgradeBarTex;
    Texture2D descriptionBG;
    Texture2D currWeapon;
    Texture2D soul;
    Texture2D[] inAppTex;
    Texture2D[] otherTex;
    GUIStyle closeButton;
    GUIStyle leftArrow;
    GUIStyle rightArrow;
    GUIStyle buyButton;
    GUIStyle upButton;
    GUIStyle selButton;
    GUIStyle purchaseButton;
    GUIStyle soulPts;
    GUIStyle textStyle;
    GUIStyle textLeft;
    GUIStyle soulLbl;
    /// <summary>
    /// Last touch y measured from the top of the screen; diff is the per-frame drag distance
    /// subtracted from scrollPosition.y.
    /// </summary>
    float _Y;
    float diff;
    /// <summary>
    /// Fling speed in pixels per second, set when a touch ends and decayed by Scroll while
    /// _autoSlide is true.
    /// </summary>
    float _speed;
    const float inertiaDuration = 0.5f;
    float acc;
    bool _autoSlide;
    /// <summary>
    /// Static so any code can raise the popup. While it is true, every purchase, arrow, close and
    /// soul button ignores clicks until PopUp returns 0 or 1.
    /// </summary>
    public static bool _popUP;
    float scrollVelocity;
    float timeTouchPhaseEnded;
    public Vector2 scrollPosition;
    /// <summary>
    /// Read only by VerifyPurchase, which checks just the first entry.
    /// </summary>
    public static List<GooglePurchase> purchaseHistory = new List<GooglePurchase>();
    /// <summary>
    /// Current page: 0 skills, 1 other, 2 weapons, 3 in-app. The arrows keep it within 0–3, and it
    /// also indexes titleList and titleTex.
    /// </summary>
    int bgNo = 0;
    int prevSlide = -1;
    /// <summary>
    /// When Slide is true, the weapon row at currSlide has its description panel pushed 100 pixels
    /// below its button, and SetWeapon shifts the later rows down to make room.
    /// </summary>
    int currSlide = -1;
    bool Slide = false;
    /// <summary>
    /// Counts unscaled frame time until it passes one second; only then does IsLoaded let Update
    /// and OnGUI do their work.
    /// </summary>
    float _screenWaitTime=0.0f;
    bool IsLoaded=false;
    bool canMakePayments;
    SoundHandler _soundHandlerInst;
    /// <summary>
    /// Reused for each analytics event: cleared and given one key before FlurySystem.LogGameEvent
    /// reads it back.
    /// </summary>
    Dictionary<string, string> flurryDict = new Dictionary<string, string>();
    /// <summary>
    /// Seeds all state that Update and OnGUI rely on, so it must finish before the first IsLoaded
    /// frame.
    /// </summary>
    void Start()
    {
        // A player who is not logged in gets the login popup straight away; answering yes in OnGUI
        // leaves for the GCManager scene.
        if ((GCUserDetails.GetInstance().isLoggedIn == false))
        {
            
            _popUP= true;
            
             msg = "You may lose purchase details if not logged in ! Login now?";
        }
        if (GlobalVariables._instance._gameMode == GlobalVariables.GameMode.INGAME)
        {
            // The game may be paused during play; time has to run here so deltaTime advances the
            // load wait and the scroll inertia.
            Time.timeScale = 1.0f;
        }
        scrollPosition = Vector2.zero;
        diff = 0.0f;
        _speed = 0.0f;
        acc = 0.0f;
        // List order defines the row index used by skillItems, the cost lookup and the
        // UpgradeSkill cases.
        skillsCost = new List<string[]>();
        skillsCost.Add(coolDown);
        skillsCost.Add(skillPowerCost);
        skillsCost.Add(healthCost);
        // Order bat, sword, pistol, assault, shotgun must match weaponItems, SelectWeapon and
        // UpgradeWepon.
        weaponsCost = new List<string[]>();
        weaponsCost.Add(batCost);
        weaponsCost.Add(swordCost);
        weaponsCost.Add(pistolCost);
        weaponsCost.Add(assaultCost);
        weaponsCost.Add(shotGunCost);
        scrollRect = new Rect(218.0f, 320.0f, 900.0f, 400.0f);

        backGround = Resources.Load("PlayGame/Playgame_Frame_Inside-BG") as Texture2D;
        titleBG = Resources.Load("InApp/Heading_BG") as Texture2D;
        upgradeBarTex = Resources.Load("Upgrade_Fill") as Texture2D;
        descriptionBG = Resources.Load("Description") as Texture2D;
        currWeapon = Resources.Load("Current_WPN") as Texture2D;
        soul = Resources.Load("soul_5") as Texture2D;
        titleList = new Rect[4];
        
        // skillItems rows 0–2 hold cool-down, skill power and health, matching skillsCost.
        skillItems = new weaponItem[4];
        inAppList = new Rect[8];
        inAppTex = new Texture2D[8];
        otherList = new Rect[7];
        otherTex = new Texture2D[7];
        // weaponItems is a struct array, so the assignments below change the elements in place.
        // Rows 0 (bat) and 2 (pistol) start owned and equipped; the other rows start locked until
        // the saved flags are read.
        weaponItems = new weaponItem[5];
        weaponItems[0].purchased = true;
        weaponItems[0].selected = true;
        weaponItems[1].purchased = false;
        weaponItems[1].selected = false;
        weaponItems[2].purchased = true;
        weaponItems[2].selected = true;
        weaponItems[3].purchased = false;
        weaponItems[3].selected = false;
        weaponItems[4].purchased = false;
        weaponItems[4].selected = false;

        // Purchase flags have to be loaded before selection, because OnGUI shows the select button
        // only for purchased, unselected rows.
        UpdateWeaponPurchase();
       UpdateSelectedWeapon();

        SetStyle();

        UpdateWeaponUpgrade();
        UpdateSkillUpgrade();
        _soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
        IsLoaded = false;
       _screenWaitTime=0.0f;
    }

    /// <summary>
    /// Turns on ownership for the sword (1), assault rifle (3) and shotgun (4) from saved flags. It
    /// never turns ownership off, so the defaults from Start stay for rows 0 and 2.
    /// </summary>
    void UpdateWeaponPurchase()
    {
        if (StatsManager._instance.GetSavedIsSwordAcquired())
            weaponItems[1].purchased = true;
        if (StatsManager._instance.GetSavedIsAssaultRifileAcquired())
            weaponItems[3].purchased = true;
        if (StatsManager._instance.GetSavedIsShortGunAcquired())
            weaponItems[4].purchased = true;

    }

    /// <summary>
    /// Mirrors StatsManager's equipped weapons into the flags, keeping one selected row in the
    /// melee group (0–1) and one in the ranged group (2–4). If a state matches no branch, the
    /// defaults from Start stay.
    /// </summary>
    void UpdateSelectedWeapon()
    {
        if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
        {
            weaponItems[0].selected = true;
            weaponItems[1].selected = false;
        }
        else if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_SWORD)
        {
            weaponItems[1].selected = true;
            weaponItems[0].selected = false;
        }

        if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
        {
            weaponItems[2].selected = true;
            weaponItems[3].selected = false;
            weaponItems[4].selected = false;
        }
        else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
        {
            weaponItems[2].selected = false;
            weaponItems[3].selected = true;
            weaponItems[4].selected = false;
        }
        else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
        {
            weaponItems[2].selected = false;
            weaponItems[3].selected = false;
            weaponItems[4].selected = true;
        }
    }
    /// <summary>
    /// Copies the saved upgrade levels, which decide how many of the five bars are filled and which
    /// cost column applies.
    /// </summary>
    void UpdateWeaponUpgrade()
    {
        weaponItems[0].upgradeLvl = StatsManager._instance.GetSaveUpgradeBat();
        weaponItems[1].upgradeLvl = StatsManager._instance.GetSaveUpgradeSword();
        weaponItems[2].upgradeLvl = StatsManager._instance.GetSaveUpgradePistol();
        weaponItems[3].upgradeLvl = StatsManager._instance.GetSaveUpgradeAssualtRifle();
        weaponItems[4].upgradeLvl = StatsManager._instance.GetSaveUpgradeShortGun();
    }
    void UpdateSkillUpgrade()
    {
        skillItems[0].upgradeLvl = StatsManager._instance.GetSaveUpgradeSplCoolDown();
        skillItems[1].upgradeLvl = StatsManager._instance.GetSaveUpgradeSplGeneric();
        skillItems[2].upgradeLvl = StatsManager._instance.GetSavedUpgradePlayerHealth();
    }

    /// <summary>
    /// Builds every shared GUIStyle. Most buttons use an off texture for normal and an on texture
    /// for both active and hover.
    /// </summary>
    void SetStyle()
    {
        closeButton = new GUIStyle();
        closeButton.normal.background = (Resources.Load("Close_off") as Texture2D);
        closeButton.active.background = (Resources.Load("Close_on") as Texture2D);
        closeButton.hover.background = (Resources.Load("Close_on") as Texture2D);

        leftArrow = new GUIStyle();
        leftArrow.normal.background = (Resources.Load("InApp/Arrow_off") as Texture2D);
        leftArrow.active.background = (Resources.Load("InApp/Arrow_on") as Texture2D);
        leftArrow.hover.background = (Resources.Load("InApp/Arrow_on") as Texture2D);

        rightArrow = new GUIStyle();
        rightArrow.normal.background = (Resources.Load("InApp/ArrowR_off") as Texture2D);
        rightArrow.active.background = (Resources.Load("InApp/ArrowR_on") as Texture2D);
        rightArrow.hover.background = (Resources.Load("InApp/ArrowR_on") as Texture2D);

        buyButton = new GUIStyle();
        buyButton.normal.background = (Resources.Load("Buy_off") as Texture2D);
        buyButton.normal.textColor = Color.white;
        buyButton.active.background = (Resources.Load("Buy_on") as Texture2D);
        buyButton.active.textColor = Color.white;
        buyButton.hover.background = (Resources.Load("Buy_on") as Texture2D);
        buyButton.hover.textColor = Color.white;
        buyButton.alignment = TextAnchor.MiddleCenter;

        upButton = new GUIStyle();
        upButton.normal.background = (Resources.Load("Upgrade_btn_off") as Texture2D);
        upButton.active.background = (Resources.Load("Upgrade_btn_on") as Texture2D);
        upButton.hover.background = (Resources.Load("Upgrade_btn_on") as Texture2D);

        selButton = new GUIStyle();
        selButton.normal.background = (Resources.Load("Select_off") as Texture2D);
        selButton.active.background = (Resources.Load("Select_on") as Texture2D);
        selButton.hover.background = (Resources.Load("Select_on") as Texture2D);

        purchaseButton = new GUIStyle();
        purchaseButton.normal.background = (Resources.Load("Purchase_off") as Texture2D);
        purchaseButton.active.background = (Resources.Load("Purchase_on") as Texture2D);
        purchaseButton.hover.background = (Resources.Load("Purchase_on") as Texture2D);

        soulPts = new GUIStyle();
        soulPts.normal.background = (Resources.Load("PlayGame/Soul_bg_btn_off") as Texture2D);
        soulPts.normal.textColor = Color.white;
        soulPts.active.background = (Resources.Load("PlayGame/Soul_bg_btn_on") as Texture2D);
        soulPts.active.textColor = Color.white;
        soulPts.hover.background = (Resources.Load("PlayGame/Soul_bg_btn_on") as Texture2D);
        soulPts.hover.textColor = Color.white;
        soulPts.alignment = TextAnchor.MiddleCenter;

        textStyle = new GUIStyle();
        textStyle.normal.textColor = Color.white;
        textStyle.hover.textColor = Color.white;
        textStyle.alignment = TextAnchor.MiddleCenter;

        textLeft = new GUIStyle();
        textLeft.normal.textColor = Color.white;
        textLeft.hover.textColor = Color.white;
        textLeft.alignment = TextAnchor.MiddleLeft;
        

        soulLbl = new GUIStyle();
        soulLbl.normal.background = (Resources.Load("soulStrip") as Texture2D);
        soulLbl.normal.textColor = Color.white;
        soulLbl.hover.textColor = Color.white;
        soulLbl.alignment = TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// Lays out the in-app page: seven stacked 100-pixel rows starting 15 pixels below the top of
    /// the scroll area at x 245, each with its texture loaded by number. With scrollRect.y = 320,
    /// row 0 sits at y 335 and row 4 at y 735.
    /// </summary>
    void SetInApp()
    {
        Rect tempRect = scrollRect;
        tempRect.y = tempRect.y + 15;
        tempRect.x = 245.0f;

        // The title slot for page 3; the other Set* methods fill slots 0–2, giving PlaceTitles an
        // entry for every bgNo.
        titleList[3] = new Rect(tempRect.x + 345, 265, 107, 33);
        for (int i = 0; i < 7; i++)
        {
            inAppList[i] = new Rect(tempRect.x, tempRect.y, 800, 100.0f);
            string fileName = "InApp/InApp_Item " + (i + 1);
            inAppTex[i] = (Resources.Load(fileName) as Texture2D);
            tempRect.y += 100;
        }
    }

    /// <summary>
    /// Lays out the three skill rows 100 pixels apart, starting at y 327. Each row gets a normal
    /// and a highlighted background and five upgrade-bar slots.
    /// </summary>
    void SetSkill()
    {
        Rect tempRect = scrollRect;
        tempRect.y = scrollRect.y + 7.0f;
        tempRect.x = 245.0f;
        titleList[0] = new Rect(tempRect.x + 345, 265, 107, 33);
        for (int i = 0; i < 3; i++)
        {
            // A copy of the row position, so that stepping x for the bars leaves tempRect free for
            // the next row.
            Rect nextTempRect = tempRect;
            skillItems[i].rect = new Rect(tempRect.x, tempRect.y, 800, 100.0f);
            string fileName = "Skills/SkillItem" + (i + 1);
            string fileName1 = "StoreHilight/SkillItem" + (i + 1);
            GUIStyle itemStyle = new GUIStyle();
            itemStyle.normal.background = (Resources.Load(fileName) as Texture2D);
            itemStyle.active.background = (Resources.Load(fileName1) as Texture2D);
            itemStyle.hover.background = (Resources.Load(fileName1) as Texture2D);
            skillItems[i].itemStyle = itemStyle;
            skillItems[i].upgradePos = new Rect[5];
            for (int j = 0; j < 5; j++)
            {
                // Bar j is at row.x + 310 + 97·j and row.y + 8. For example, bar 2 of a row at x
                // 245 lands at x 749.
                skillItems[i].upgradePos[j] = new Rect(nextTempRect.x + 310, nextTempRect.y + 8, 90, 35);
                nextTempRect.x += 97;
            }
            tempRect.y += 100;
        }
        
    }

    /// <summary>
    /// Lays out the seven rows of the other page, using the same spacing as SetSkill.
    /// </summary>
    void SetOther()
    {
        Rect tempRect = scrollRect;
        tempRect.y = scrollRect.y + 7.0f;
        tempRect.x = 245.0f;
        titleList[1] = new Rect(tempRect.x + 345, 265, 107, 33);
        for (int i = 0; i < 7; i++)
        {
            otherList[i] = new Rect(tempRect.x, tempRect.y, 800, 100.0f);
            string fileName = "Other/Others_" + (i + 1);
            otherTex[i] = (Resources.Load(fileName) as Texture2D);
            tempRect.y += 100;
        }
        
    }

    /// <summary>
    /// Lays out the weapon rows. Each row keeps two rectangles: rect for its button and bars, and
    /// lableRect for its description panel and buy or upgrade button. The expanded row moves these
    /// apart.
    /// </summary>
    void SetWeapon()
    {

        Rect tempRect = scrollRect;
        float offset=0.0f;
        tempRect.y = scrollRect.y + 15;
        tempRect.x = 245.0f;
        titleList[2] = new Rect(tempRect.x + 330, 265, 115, 35);
        for (int i = 0; i < 5; i++)
        {
            Rect nextTempRect = tempRect;
            // offset is still 0 for rows before the expanded one, so those rows keep their normal
            // position.
            weaponItems[i].rect = new Rect(tempRect.x, tempRect.y+offset, 800, 100.0f);
            nextTempRect.y = nextTempRect.y+offset;
            // On the expanded row, offset becomes 100 after that row's rect is set. Only its
            // lableRect drops a row, and every later row moves down 100. With currSlide = 1, row 1
            // has rect y 435 and lableRect y 535, and row 2 moves to y 635.
            if(Slide && currSlide==i)
            {
                offset=100.0f;
            }
            weaponItems[i].lableRect=new Rect(tempRect.x, tempRect.y+offset, 800, 100.0f);
            string fileName = "StoreNormal/WeaponItem" + (i + 1);
            string fileName1 = "StoreHilight/WeaponItem" + (i + 1);
            GUIStyle itemStyle = new GUIStyle();
            itemStyle.normal.background = (Resources.Load(fileName) as Texture2D);
            itemStyle.active.background = (Resources.Load(fileName1) as Texture2D);
            itemStyle.hover.background = (Resources.Load(fileName1) as Texture2D);
            weaponItems[i].itemStyle = itemStyle;
            weaponItems[i].upgradePos = new Rect[5];
            for (int j = 0; j < 5; j++)
            {
                weaponItems[i].upgradePos[j] = new Rect(nextTempRect.x + 310, nextTempRect.y + 8, 90, 35);

                nextTempRect.x += 97;
            }
            tempRect.y += 100;
        }
        
    }

    /// <summary>
    /// Waits about one second, then marks the screen loaded. Every later frame clears the loading
    /// flag, rebuilds all four layouts (including their Resources.Load calls) and applies
    /// scrolling.
    /// </summary>
    void Update()
    {
        if (_screenWaitTime > 1.0f && !IsLoaded)
        {
            IsLoaded = true;
        }
        else
        {
            // If time is paused, deltaTime is zero and the wait would never end, so time is
            // restarted first.
            if (Time.deltaTime <= 0.0f)
            {
               Time.timeScale = 1.0f;
            } 

            _screenWaitTime += Time.deltaTime;
            
        }
        if (IsLoaded)
        {
            GlobalVariables._instance.IsScreenLoading = false;
            // Rebuilding every frame keeps the weapon rows in step with Slide and currSlide, which
            // change on clicks in OnGUI.
            SetInApp();
            SetSkill();
            SetOther();
            SetWeapon();
            Scroll();
        }
    }

    /// <summary>
    /// Draws each GUI pass in layers: background, current page, title bar with arrows, foreground
    /// frame, then the close and soul buttons and the popup on top.
    /// </summary>
    void OnGUI()
    {
        if (!IsLoaded)
        {
            return;
        }
        // Runs first so that a price set during the previous pass is deducted before the soul
        // count is drawn below.
        SoulCountUpdate();
        GUIExt.DrawTextureNB(new Rect(0.0f, 0.0f, 1280.0f, 800.0f), backGround);
        PlaceScreen();
        GUIExt.DrawTextureNB(new Rect(240, 255, 800, 56), titleBG);
        PlaceTitles();

        // The left arrow appears only above page 0 and the right arrow only below page 3, so bgNo
        // stays within 0–3. Each move resets the scroll area and scroll offset.
        if (bgNo > 0)
        {
            if (GUIExt.Button(new Rect(260, 255, 50, 56), " ", leftArrow))
            {
                if (!_popUP)
                {
                    _soundHandlerInst.Play("button_1",false);
                    bgNo--;
                    scrollRect = new Rect(218.0f, 320.0f, 900.0f, 400.0f);
                    scrollPosition = Vector2.zero;
                }
            }
        }
        if (bgNo < 3)
        {
            if (GUIExt.Button(new Rect(970, 255, 50, 56), " ", rightArrow))
            {
                if (!_popUP)
                {
                    _soundHandlerInst.Play("button_1", false);
                    bgNo++;
                    scrollRect = new Rect(218.0f, 320.0f, 900.0f, 400.0f);
                    scrollPosition = Vector2.zero;
                }
            }
        }

        GUIExt.DrawTextureNB(new Rect(-118.0f, -74.0f, 1516.0f, 948.0f), foreGround);

        // Escape closes the store the same way as the close button. Both are ignored while a popup
        // is open.
        if (GUIExt.Button(new Rect(1056, 68, 100, 100), " ", closeButton) || Input.GetKeyUp(KeyCode.Escape))
        {
            if (!_popUP)
            {
                _soundHandlerInst.Play("button_1", false);
                GlobalVariables._instance.IsStoreActive = false;
                GlobalVariables._instance.IsCameraEnabled = true;
                // Applies the upgrades, destroys the menu object holding this screen and, in play,
                // pauses again and refreshes the player's weapon. Missions and data are saved
                // after that.
                StatsManager._instance.UpdateUpgrades();
                Destroy(GlobalVariables._instance._menuScreen);
                GlobalVariables._instance._menuScreen = null;

                if(GlobalVariables._instance._gameMode == GlobalVariables.GameMode.INGAME)
                {
                    Time.timeScale = 0.0f;
                    GlobalVariables._instance.GetPlayerReference().transform.GetComponent<PlayerManager>().UpdatingWeapon();
                }

                MissionManager._instance.CheckMissionStatus();

                StatsManager._instance.SaveData();
            }
        }
        // The soul total doubles as a button that jumps to the in-app page.
        string soulsText = string.Empty;
        soulsText += StatsManager._instance._soulsCollectedTotal;
        if (GUIExt.ButtonS(new Rect(862, 186, 204, 64), soulsText, soulPts))
        {
            if (!_popUP)
            {
                _soundHandlerInst.Play("button_1", false);
                bgNo = 3;
            }
        }
        GUIExt.DrawTexture(new Rect(870, 198, 35, 35), soul);

        // Called on every pass while _popUP is set. Low-soul and login prompts use popup type 1
        // and other messages use type 2. Only a return of 0 (confirm) or 1 (dismiss) closes the
        // popup; any other value keeps it open.
        if (_popUP)
        {
            int returnID=2;
            if (StoreScreen.msg.Contains("Not enough souls") || StoreScreen.msg.Contains("Login now"))
            {
                returnID = GameInfo.GetInstance().PopUp(StoreScreen.msg,1);
            }
            else
            {
                returnID = GameInfo.GetInstance().PopUp(StoreScreen.msg,2);
            }
            if (returnID == 0)
            {
                // Confirming the low-soul prompt opens the in-app page so more souls can be
                // bought.
                if (StoreScreen.msg.Contains("Not enough souls"))
                {
                    bgNo = 3;
                }
                // Confirming the login prompt leaves the store entirely. It clears the store
                // flags, destroys the two MainmenuManager objects and loads the GCManager scene.
                if (StoreScreen.msg.Contains("Login now"))
                {                   
                    GlobalVariables._instance.IsStoreActive = false;
                    GlobalVariables._instance.IsCameraEnabled = true;
                    GlobalVariables._instance._menuScreen = null;

                    Destroy(MainmenuManager.gcObj);
                    Destroy(MainmenuManager.adObj);
                    Application.LoadLevel("GCManager");
                }
                _popUP = false;
            }
            else if (returnID == 1)
            {
                _popUP = false;
            }
        }


    }

    /// <summary>
    /// Settles the pending spend. Purchase handlers only assign GlobalVariables._soulsSpended, so a
    /// later assignment in the same pass replaces an earlier one instead of adding to it. The value
    /// is charged to missions 7 or 19 when one of them is the starting mission, subtracted from the
    /// soul total, zeroed and then saved.
    /// </summary>
    void SoulCountUpdate()
    {
        if (GlobalVariables._instance._soulsSpended > 0)
        {
            if (MissionManager._instance._startingMission == 7)
            {
                MissionManager._instance._m7SpendedSouls += GlobalVariables._instance._soulsSpended;
            }
            else if (MissionManager._instance._startingMission == 19)
            {
                MissionManager._instance._m19SpendedSouls += GlobalVariables._instance._soulsSpended;
            }
            

            StatsManager._instance._soulsCollectedTotal -= GlobalVariables._instance._soulsSpended;
            GlobalVariables._instance._soulsSpended = 0;
            if (GlobalVariables._instance._soulsSpended == 0)
            {
                StatsManager._instance.SaveTotalSoulsCollected();
            }
        }

        
    }


    /// <summary>
    /// Draws the page chosen by bgNo and handles its buttons. Pages 2 and 3 are wrapped in a scroll
    /// view whose content height comes from a row position.
    /// </summary>
    void PlaceScreen()
    {
        switch (bgNo)
        {
            case 3:
                // Content height is 90% of the y of in-app row 4. Row 4 is at y 735, so the height
                // is 661.5 before GUIExt.Coverter is applied.
                scrollPosition = GUI.BeginScrollView(GUIExt.Coverter(scrollRect), scrollPosition, GUIExt.Coverter(new Rect(225f, 330f, 800, inAppList[4].y * 0.9f)));
                for (int i = 0; i < 4; i++)
                {
                    string temp = " ";
                    GUIExt.DrawTextureNB(inAppList[i], inAppTex[i]);
                    // Hides the buy button only for row 4 when ads are already active; other rows
                    // always show it.
                    if ((i == 4 && StatsManager.GetInstance().GetSavedIsAdsActive() == false) || i != 4)
                    if (GUIExt.ButtonSmall(new Rect(inAppList[i].x + 665, inAppList[i].y + 45, 125, 45), " ", buyButton))
                    {
                        if (!_popUP)
                        {
                            _soundHandlerInst.Play("button_1", false);
                              // A missing connection opens a popup. Nothing happens if the product
                              // list from MainmenuManager is empty, so a purchase starts only when
                              // a connection and products are present.
                              GCManager.CheckInternet();
                            if (GCInfo._internetAvailable == false)
                            {
                                _popUP = true;
                                msg = "Check your internet connection";
                            }
                            else
                                if (MainmenuManager._products.Count <= 0)
                                {

                                }
                                else
                                {
                                    // The row index chooses the product ID passed to
                                    // VerifyPurchase.
                                    switch (i)
                                    {
                                        case 0:
                                            VerifyPurchase("soulspack_15000");
                                            break;
                                        case 1:
                                            VerifyPurchase("soulspack_35000");
                                            break;
                                        case 2:
                                            VerifyPurchase("soulspack_70000");
                                            break;
                                        case 3:
                                            VerifyPurchase("soulspack_100000");
                                            break;
                                        case 4:
                                            break;
                                    }
                                }
                        }
                    }
                    // Each row shows its price from MainmenuManager.inAppCost and its soul amount
                    // from inAppSouls, both at the row index.
                    switch (i)
                    {
                        case 0:
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 480, inAppList[i].y + 20, 200, 45), MainmenuManager.inAppCost[0] + temp, textStyle);
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 120, inAppList[i].y + 35, 370, 45), this.inAppSouls[0] + " ", textLeft);
                            break;
                        case 1:
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 480, inAppList[i].y + 20, 200, 45), MainmenuManager.inAppCost[1] + temp, textStyle);
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 120, inAppList[i].y + 35, 370, 45), this.inAppSouls[1] + " ", textLeft);
                            break;
                        case 2:
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 480, inAppList[i].y + 20, 200, 45), MainmenuManager.inAppCost[2] + temp, textStyle);
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 120, inAppList[i].y + 35, 370, 45), this.inAppSouls[2] + " ", textLeft);
                            break;
                        case 3:
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 480, inAppList[i].y + 20, 200, 45), MainmenuManager.inAppCost[3] + temp, textStyle);
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 120, inAppList[i].y + 35, 370, 45), this.inAppSouls[3] + " ", textLeft);
                            break;
                        case 4:
                            if (StatsManager.GetInstance().GetSavedIsAdsActive())
                            { MainmenuManager.inAppCost[0] = "purchased"; }
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 480, inAppList[i].y + 20, 200, 45), MainmenuManager.inAppCost[4] + temp, textStyle);
                            GUIExt.LabelS1(new Rect(inAppList[i].x + 120, inAppList[i].y + 35, 370, 45), this.inAppSouls[4] + " ", textLeft);
                            break;
                    }
                }
                GUI.EndScrollView();
                break;
            case 0:
                // Skill rows 0 and 1 are drawn here. The health skill (row 2) appears on page 1
                // instead.
                for (int i = 0; i < 2; i++)
                {
                    if (GUIExt.Button(skillItems[i].rect, " ", skillItems[i].itemStyle))
                    {

                    }
                    // Fills one bar for each level gained. Level 3, for example, fills bars 0–2.
                    for (int j = 0; j < 5; j++)
                    {
                        if (skillItems[i].upgradeLvl >= j + 1)
                        {
                            GUIExt.DrawTextureNB(skillItems[i].upgradePos[j], upgradeBarTex);
                        }
                    }
                    if (GUIExt.Button(new Rect(skillItems[i].rect.x + 665, skillItems[i].rect.y + 45, 125, 45), " ", upButton))
                    {
                        // Below level 5 and with no popup open, the price is skillsCost[i][level].
                        // If the soul total covers it, the price is recorded and the level is
                        // raised before UpgradeSkill persists it; otherwise the low-soul popup
                        // opens. A level-2 cool-down upgrade costs coolDown[2] and leaves the row
                        // at level 3.
                        if (skillItems[i].upgradeLvl < 5 && !_popUP)
                        {
                            _soundHandlerInst.Play("button_1", false);

                                if (StatsManager._instance.GetTotalSoulsCollected() >= System.Convert.ToInt32(this.skillsCost[i][skillItems[i].upgradeLvl]))
                                {
                                    GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(this.skillsCost[i][skillItems[i].upgradeLvl]);
                                    GCManager.CurrencySpender(System.Convert.ToInt32(this.skillsCost[i][skillItems[i].upgradeLvl]));
                                    skillItems[i].upgradeLvl++;
                                    UpgradeSkill(i);
                                    StatsManager._instance.SaveData();
                                    flurryDict.Clear();
                                    // The logged value is the new level, taken after the
                                    // increment.
                                    flurryDict.Add("SkillNo" + i, skillItems[i].upgradeLvl.ToString());
                                    FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUpgrade, "SkillNo" + i, flurryDict["SkillNo" + i]);
                                }
                                else
                                {
                                    _popUP = true;
                                    msg = "Not enough souls , Do you want to buy more ?";

                                }

                        }
                    }
                    // The price for the next level is shown until the level reaches 5, when the
                    // label becomes "Max".
                    string cost = skillsCost[i][skillItems[i].upgradeLvl];
                    if (skillItems[i].upgradeLvl == 5)
                    {
                        cost = "Max";
                    }
                    GUIExt.LabelS1(new Rect(skillItems[i].rect.x + 530, skillItems[i].rect.y + 45, 125, 45), cost, soulLbl);
                    // textStyle is shared, so its alignment is switched to left for the
                    // description and set back to centre straight after.
                    textStyle.alignment = TextAnchor.MiddleLeft;
    
  
                    GUIExt.LabelS1(new Rect(skillItems[i].rect.x + 120, skillItems[i].rect.y + 45, 400, 45), skillDetails[i], textStyle);
                    textStyle.alignment = TextAnchor.MiddleCenter;
                }
                break;
            case 1:

                // Page 1 uses two of its three slots: slot 0 is the health potion and slot 2 the
                // health skill upgrade. Slot 1 draws nothing.
                for (int i = 0; i < 3; i++)
                {
                    if (i == 0)
                    {
                        GUIExt.DrawTextureNB(otherList[i], otherTex[i]);
                        if (GUIExt.ButtonSmall(new Rect(otherList[i].x + 665, otherList[i].y + 45, 125, 45), " ", buyButton))
                        {
                            if (!_popUP)
                            {
                                _soundHandlerInst.Play("button_1", false);
                                // The potion costs ItemCost[5]. A purchase adds one potion, saves
                                // the potion count and saves the data.
                                if (StatsManager._instance.GetTotalSoulsCollected() >= System.Convert.ToInt32(this.ItemCost[i+5]))
                                {
                                    GCManager.CurrencySpender(System.Convert.ToInt32(this.ItemCost[i+5]));
                                    GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(this.ItemCost[i+5]);
                                    StatsManager._instance._playerHealthPotion += 1;
                                    StatsManager._instance.SaveUpgradeHealthPotion();
                                    StatsManager._instance.SaveData();
                                }
                                else
                                {
                                    _popUP = true;
                                    msg = "Not enough souls , Do you want to buy more ?";
                                }
                            }
                        }
                        GUIExt.LabelS1(new Rect(otherList[i].x + 520, otherList[i].y + 45, 125, 45), this.ItemCost[i + 5], soulLbl);
                        textStyle.alignment = TextAnchor.MiddleLeft;
                        GUIExt.LabelS1(new Rect(skillItems[i].rect.x + 120, skillItems[i].rect.y + 45, 400, 45), otherDetails[i], textStyle);
                        textStyle.alignment = TextAnchor.MiddleCenter;
                        
                    }
                    else if (i ==2)
                    {
                      // The health skill's level and costs come from skillItems[2] and
                      // skillsCost[2], but it is drawn with skillItems[1]'s rectangles, in the
                      // second row position.
                      if (GUIExt.Button(skillItems[(i-1)].rect, " ", skillItems[i].itemStyle))
                        {

                        }
                        for (int j = 0; j < 5; j++)
                        {
                            if (skillItems[i].upgradeLvl >= j + 1)
                            {
                                GUIExt.DrawTextureNB(skillItems[(i-1)].upgradePos[j], upgradeBarTex);
                            }
                        }
                        if (GUIExt.Button(new Rect(skillItems[(i-1)].rect.x + 665, skillItems[(i-1)].rect.y + 45, 125, 45), " ", upButton))
                        {
                            // Follows the same check, charge, raise and persist steps as the skill
                            // page, and logs the event under a fixed "Health" key.
                            if (skillItems[i].upgradeLvl < 5 && !_popUP)
                            {
                                _soundHandlerInst.Play("button_1", false);

                                    if (StatsManager._instance.GetTotalSoulsCollected() >= System.Convert.ToInt32(this.skillsCost[i][skillItems[i].upgradeLvl]))
                                    {
                                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(this.skillsCost[i][skillItems[i].upgradeLvl]);
                                        GCManager.CurrencySpender(System.Convert.ToInt32(this.skillsCost[i][skillItems[i].upgradeLvl]));
                                        skillItems[i].upgradeLvl++;
                                        UpgradeSkill(i);
                                        StatsManager._instance.SaveData();
                                        flurryDict.Clear();
                                        flurryDict.Add("Health", skillItems[i].upgradeLvl.ToString());
                                        FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUpgrade, "Health", flurryDict["Health"]);
                                    }
                                    else
                                    {
                                        _popUP = true;
                                        msg = "Not enough souls , Do you want to buy more ?";

                                    }

                            }
                        }
                        string cost = skillsCost[i][skillItems[i].upgradeLvl];
                        if (skillItems[i].upgradeLvl == 5)
                        {
                            cost = "Max";
                        }
                        GUIExt.LabelS1(new Rect(skillItems[(i-1)].rect.x + 540, skillItems[(i-1)].rect.y + 45, 125, 45), cost, soulLbl);
                        textStyle.alignment = TextAnchor.MiddleLeft;
                        GUIExt.LabelS1(new Rect(skillItems[(i-1)].rect.x + 120, skillItems[(i-1)].rect.y + 45, 400, 45), skillDetails[i], textStyle);
                        textStyle.alignment = TextAnchor.MiddleCenter;
                    }
                }
                break;
            case 2:
                // Content height is the y of the last weapon row: 735, or 835 when an earlier row
                // is expanded.
                scrollPosition = GUI.BeginScrollView(GUIExt.Coverter(scrollRect), scrollPosition, GUIExt.Coverter(new Rect(225f, 330f, 800, (weaponItems[4].rect.y))));
                for (int i = 0; i < 5; i++)
                {
                    GUIExt.DrawTextureNB(weaponItems[i].lableRect,descriptionBG);
                    // An owned weapon shows its upgrade button and next-level price on its
                    // description panel. An unowned one shows a purchase button with its ItemCost
                    // price.
                    if (weaponItems[i].purchased)
                    {
                        if (GUIExt.Button(new Rect(weaponItems[i].lableRect.x + 665, weaponItems[i].lableRect.y + 45, 125, 45), " ", upButton))
                        {
                            if (weaponItems[i].upgradeLvl < 5 && !_popUP)
                            {
                                _soundHandlerInst.Play("button_1", false);
                                    // Uses the same affordability check as skills. On success the
                                    // row's level is raised and UpgradeWepon saves the matching
                                    // StatsManager value.
                                    if (StatsManager._instance.GetTotalSoulsCollected() >= System.Convert.ToInt32(this.weaponsCost[i][weaponItems[i].upgradeLvl]))
                                    {
                                        GCManager.CurrencySpender(System.Convert.ToInt32(this.weaponsCost[i][weaponItems[i].upgradeLvl]));
                                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(this.weaponsCost[i][weaponItems[i].upgradeLvl]);
                                        weaponItems[i].upgradeLvl++;
                                        UpgradeWepon(i);
                                        StatsManager._instance.SaveData();
                                        flurryDict.Clear();
                                        flurryDict.Add("Wepon" + i, weaponItems[i].upgradeLvl.ToString());
                                        FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUpgrade, "Wepon" + i, flurryDict["Wepon" + i]);
                                    }
                                    else
                                    {
                                        _popUP = true;
                                        msg = "Not enough souls , Do you want to buy more ?";

                                    }
                            }
                        }

                        string cost = weaponsCost[i][weaponItems[i].upgradeLvl];
                        if (weaponItems[i].upgradeLvl == 5)
                        {
                            cost = "Max";
                        }
                        GUIExt.LabelS1(new Rect(weaponItems[i].lableRect.x + 530, weaponItems[i].lableRect.y + 45, 125, 45), cost, soulLbl);
                        textStyle.alignment = TextAnchor.MiddleLeft;
                        GUIExt.LabelS1(new Rect(weaponItems[i].lableRect.x + 50, weaponItems[i].lableRect.y + 45, 400, 45), weaponDetails[i], textStyle);
                        textStyle.alignment = TextAnchor.MiddleCenter;

                    }
                    else
                    {
                        if (GUIExt.Button(new Rect(weaponItems[i].lableRect.x + 665, weaponItems[i].lableRect.y + 45, 125, 45), " ", purchaseButton))
                        {
                            if (!weaponItems[i].purchased)
                                if (!_popUP)
                                {
                                    _soundHandlerInst.Play("button_1", false);
                                    if (StatsManager._instance.GetTotalSoulsCollected() >= System.Convert.ToInt32(this.ItemCost[i]))
                                    {
                                        // Marks the weapon owned at once. Only rows 1, 3 and 4
                                        // have saved acquisition flags, because rows 0 and 2 start
                                        // owned.
                                        weaponItems[i].purchased = true;
                                        GCManager.CurrencySpender(System.Convert.ToInt32(this.ItemCost[i]));
                                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(this.ItemCost[i]);
                                        if (i == 1)
                                        {
                                            StatsManager._instance.IsSwordAcquired = true;
                                            StatsManager._instance.SaveIsSwordAcquired();
                                        }
                                        else if (i == 3)
                                        {
                                            StatsManager._instance.IsAssaultRifileAcquired = true;
                                            StatsManager._instance.SaveIsAssaultRifileAcquired();
                                        }
                                        else if (i == 4)
                                        {
                                            StatsManager._instance.IsShortGunAcquired = true;
                                            StatsManager._instance.SaveIsShortGunAcquired();
                                        }

                                    }
                                    else
                                    {
                                        _popUP = true;
                                        msg = "Not enough souls , Do you want to buy more ?";

                                    }
                                }
                        }
                        GUIExt.LabelS1(new Rect(weaponItems[i].lableRect.x + 545, weaponItems[i].lableRect.y + 45, 125, 45), this.ItemCost[i], soulLbl);
                        textStyle.alignment = TextAnchor.MiddleLeft;
                        GUIExt.LabelS1(new Rect(weaponItems[i].lableRect.x + 50, weaponItems[i].lableRect.y + 45, 400, 45), "Click to buy", textStyle);
                        textStyle.alignment = TextAnchor.MiddleCenter;
                    }
                    // Tapping the row button plays a click and expands that row; tapping the
                    // expanded row again collapses it. SetWeapon moves the rows on the next
                    // Update.
                    if (GUIExt.Button(weaponItems[i].rect, " ", weaponItems[i].itemStyle))
                    {
                        _soundHandlerInst.Play("button_1", false);
                        if(Slide && currSlide==i)
                        {
                            Slide=false;
                        }
                        else
                        {
                            Slide = true;
                            currSlide = i;
                        }
                    }

                    for (int j = 0; j < 5; j++)
                    {
                        if (weaponItems[i].upgradeLvl >= j + 1)
                        {
                            GUIExt.DrawTextureNB(weaponItems[i].upgradePos[j], upgradeBarTex);
                        }
                    }

                    // An owned but unselected weapon gets a select button; the equipped one shows
                    // the current-weapon badge. Unowned rows show neither.
                    if (weaponItems[i].selected == false && weaponItems[i].purchased)
                    {
                        if (GUIExt.Button(new Rect(weaponItems[i].rect.x + 665, weaponItems[i].rect.y + 45, 125, 45), " ", selButton))
                        {
                            _soundHandlerInst.Play("button_1", false);
                            SelectWeapon(i);
                        }
                    }
                    else if (weaponItems[i].purchased)
                    {
                        GUIExt.DrawTextureNB(new Rect(weaponItems[i].rect.x + 665, weaponItems[i].rect.y + 45, 125, 45), currWeapon);
                    }

                }
                
                GUI.EndScrollView();
                break;
        }
    }

    /// <summary>
    /// Equips the weapon and clears the other flags in its group, so one melee weapon (0–1) and one
    /// ranged weapon (2–4) stay selected.
    /// </summary>
    void SelectWeapon(int no)
    {
        switch (no)
        {
            case 0:
                StatsManager._instance._playerMeleeWeapon = StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT;
                weaponItems[0].selected = true;
                weaponItems[1].selected = false;
                break;
            case 1:
                StatsManager._instance._playerMeleeWeapon = StatsManager.E_MELEEWEAPONSTATE.e_SWORD;
                weaponItems[1].selected = true;
                weaponItems[0].selected = false;
                break;
            case 2:
                StatsManager._instance._playerRangedWeapon = StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL;
                weaponItems[2].selected = true;
                weaponItems[3].selected = false;
                weaponItems[4].selected = false;
                break;
            case 3:
                StatsManager._instance._playerRangedWeapon = StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE;
                weaponItems[2].selected = false;
                weaponItems[3].selected = true;
                weaponItems[4].selected = false;
                break;
            case 4:
                StatsManager._instance._playerRangedWeapon = StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN;
                weaponItems[2].selected = false;
                weaponItems[3].selected = false;
                weaponItems[4].selected = true;
                break;
        }
    }

    /// <summary>
    /// Raises StatsManager's value for the weapon and saves it if the saved level is below 5. It
    /// also assigns _soulsSpended from the cost at the saved level, which replaces the value set by
    /// the caller before SoulCountUpdate runs.
    /// </summary>
    void UpgradeWepon(int no)
    {
        string[] costs;
        switch (no)
        {
            case 0:
                 costs = weaponsCost[no];
                    int batLevel = StatsManager._instance.GetSaveUpgradeBat();
                    if (batLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[batLevel]);
                        StatsManager._instance._batUpgradeValue++;
                        StatsManager._instance.SaveUpgradeBat();
                    }
                break;
            case 1:
                costs = weaponsCost[no];
                    int swordLevel = StatsManager._instance.GetSaveUpgradeSword();
                    if (swordLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[swordLevel]);
                        StatsManager._instance._swordUpgradeValue++;
                        StatsManager._instance.SaveUpgradeSword();
                    }
                break;
            case 2:
                costs = weaponsCost[no];
                    int pistolLevel = StatsManager._instance.GetSaveUpgradePistol();
                    if (pistolLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[pistolLevel]);
                        StatsManager._instance._pistolUpgradeValue++;

                        StatsManager._instance.SaveUpgradePistol();
                    }
                break;
            case 3:
                costs = weaponsCost[no];
                    int rifleLevel = StatsManager._instance.GetSaveUpgradeAssualtRifle();
                    if (rifleLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[rifleLevel]);
                        StatsManager._instance._assaultRifileUpgradeValue++;
                        StatsManager._instance.SaveUpgradeAssualtRifle();
                    }
                break;
            case 4:
                costs = weaponsCost[no];
                    int shotGunLevel = StatsManager._instance.GetSaveUpgradeShortGun();
                    if (shotGunLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[shotGunLevel]);
                        StatsManager._instance._shotGunUpgradeValue++;
                        StatsManager._instance.SaveUpgradeShortGun();
                    }
                break;
        }
        
    }
    /// <summary>
    /// Same pattern as UpgradeWepon for skills 0–2: below saved level 5 it assigns _soulsSpended
    /// from the cost at the saved level, raises the StatsManager value and saves that upgrade.
    /// </summary>
    void UpgradeSkill(int no)
    {
        string[] costs;
        switch (no)
        {
            case 0:
                 costs = skillsCost[no];
                    int coolDownLevel = StatsManager._instance.GetSaveUpgradeSplCoolDown();
                    if (coolDownLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[coolDownLevel]);
                        StatsManager._instance._splSkillCoolDownValue++;

                        StatsManager._instance.SaveUpgradeSplCoolDown();
                    }
                
                break;
            case 1:
                 costs = skillsCost[no];
                    int genericLevel = StatsManager._instance.GetSaveUpgradeSplGeneric();
                    if (genericLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[genericLevel]);
                        StatsManager._instance._splSkillGenericValue++;
                        StatsManager._instance.SaveUpgradeSplGeneric();
                    }
                break;
            case 2:
                  costs = skillsCost[no];
                    int healthLevel = StatsManager._instance.GetSavedUpgradePlayerHealth();
                    if (healthLevel < 5)
                    {
                        GlobalVariables._instance._soulsSpended = System.Convert.ToInt32(costs[healthLevel]);
                        StatsManager._instance._playerHealthUpgradedValue++;
                        StatsManager._instance.SaveUpgradePlayerHealth();
                    }
                break;
        }
        
    }

    /// <summary>
    /// Draws the title for the current page; titleList and titleTex must have an entry for each
    /// bgNo from 0 to 3.
    /// </summary>
    void PlaceTitles()
    {
        GUIExt.DrawTextureNB(titleList[bgNo], titleTex[bgNo]);
    }
    /// <summary>
    /// Touch scrolling with inertia, active only while the pointer is more than CoverterInt(170)
    /// pixels below the top of the screen, so the title bar and header do not scroll.
    /// </summary>
    void Scroll()
    {
        if ((Screen.height - Input.mousePosition.y) > GameInfo.GetInstance().CoverterInt(170))
        {
            if (_autoSlide)
            {
                if (Time.deltaTime == 0)
                {
                    Time.timeScale = 1.0f;
                }
                // The step per frame is speed / (deltaTime·100), capped at 25 pixels, while speed
                // decays by 20% each frame. A 600 px/s fling at 60 fps gives 600/1.67 ≈ 360, which
                // is capped at 25. The step keeps the sign of the last drag.
                acc = _speed / (Time.deltaTime * 100f);
                if (acc > 25)
                {
                    acc = 25.0f;
                }
                _speed *= 0.80f;
                if (diff < 0.0f)
                {
                    diff = -acc;
                }
                else
                {
                    diff = acc;
                }
                // When speed drops below 1, one more decay step runs, then the slide stops and
                // diff is zeroed so the list stays still.
                if (_speed < 1)
                {
                    acc = _speed / (Time.deltaTime * 100f);
                    if (acc > 25)
                    {
                        acc = 25.0f;
                    }
                    _speed *= 0.80f;
                    if (diff < 0.0f)
                    {
                        diff = -acc;
                    }
                    else
                    {
                        diff = acc;
                    }
                    if (_speed < 1)
                    {
                        _autoSlide = false;
                        _speed = 0.0f;
                        diff = 0.0f;
                    }
                }
            }
            foreach (Touch touch in Input.touches)
            {
                // A new touch stops any running fling and records the starting y measured from the
                // top.
                if (touch.phase == TouchPhase.Began)
                {
                    _autoSlide = false;

                    _Y = (Screen.height - touch.position.y);
                }
                if (touch.phase == TouchPhase.Moved)
                {
                    // diff is the drag since the previous frame. Dragging down gives a positive
                    // diff, which lowers scrollPosition.y.
                    diff = (Screen.height - touch.position.y - _Y);
                    _Y = (Screen.height - touch.position.y);

                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    // Fling speed is the last drag distance over the frame time. For example, 10
                    // pixels in 1/60 s gives 600 px/s. A speed that truncates to 0 starts no
                    // fling.
                    _speed = Mathf.Abs(diff) / Time.deltaTime;
                    if (((int)_speed) != 0)
                    {
                        _autoSlide = true;
                    }

                }
            }

            scrollPosition.y -= diff;
        }
    }
    /// <summary>
    /// Value type stored in arrays, so fields must be written through the array index; changing a
    /// copy would not update the row.
    /// </summary>
    public struct weaponItem
    {
        public int upgradeLvl;
        public Rect rect;
        public Rect lableRect;
        public Rect[] upgradePos;
        public GUIStyle upgradeButton;
        public GUIStyle selectButton;
        public GUIStyle itemStyle;
        public bool purchased;
        public bool selected;
    }
    /// <summary>
    /// Starts a store purchase for the product. With an empty history it buys at once. If the first
    /// history entry is the same product, that entry is consumed before the new purchase. If the
    /// first entry is a different product, the method returns without buying.
    /// </summary>
    public void VerifyPurchase(string prodID)
    {
        if (purchaseHistory.Count > 0)
        {
            if (prodID == purchaseHistory[0].productId)
            {
                GoogleIAB.consumeProduct(prodID);
            }
            else
            {
                return;
            }
        }

		GoogleIAB.purchaseProduct(prodID);
    }

 

}
