/*
 * Holds shared session and player data in one lazily created ScriptableObject reached through
 * GetInstance. On its first call, GetInstance also builds the static popup styles and textures
 * from Resources. PopUp draws a confirmation box on each call and reports which button was
 * pressed. The converter methods scale rectangles and lengths from a 1024 by 768 layout to the
 * screen size captured when the instance was created.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class GameInfo : ScriptableObject {

	public XmlDocument root;

	public bool   _internetAvailable;
	public string _fbAccessToken;
	public string _uId;
	public string _openGames;
	public string _maxGames;
	public string _isVIP;
	public string _fbUserId;
	public string _playerCoins;
	public string _sessionId;
	public string _friendFbId;
	public string _friendUId;
	public string _friendName;
	public string _movieId;
	public string _roundNum;
	public string _isMyturn;
	public bool isLoginClicked;
	
	public bool gotAd;
	public bool release;

	public Texture2D bannerAd;	
	
	public static GUIStyle _yesBtn;
	public static GUIStyle _noBtn;
	public static GUIStyle _text;
	public static GUIStyle _quit;
	public static GUIStyle textStyle;
	public static GUIStyle _okBtn;
	
	public bool _isLoading;

	public static Texture2D _bG;
	public static Texture2D _popUp;

	/// <summary>
	/// With the constructor private, GetInstance is the way to get the object; it creates it
	/// through ScriptableObject.CreateInstance and keeps it in the static field below for later
	/// calls.
	/// </summary>
	private GameInfo(){}
	private static GameInfo _instance = null;
	
	public static Dictionary<string,string> _fbFriendList = new Dictionary<string, string>();

	/// <summary>
	/// Read from Screen when the instance is created, so a later change of resolution is not
	/// reflected in the converters.
	/// </summary>
	public float TARGET_WIDTH = Screen.width;
	public float TARGET_HEIGHT = Screen.height;

	public float MAX_WIDTH = 1024;
	public float MAX_HEIGHT = 768;
	
	public string _startscene = string.Empty;
	public string _cameFrom = string.Empty;
	public string _endscene = string.Empty;
	public string _lastplayedprofile = string.Empty;
	public string _currentScene = string.Empty;


	// some uidgets
	public string _dBugMsg = "hi";
	public string _fbUserName = "Sample Player";


	public string _domain = "http://gameserver.example/unityAPI/";

	public bool _sfxOn   = true;


	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>
	/// A <see cref="GameInfo"/>
	/// </returns>
	public static GameInfo GetInstance()
	{
		// Only the first call builds the styles and textures and replaces the friend list, so this
		// setup runs once for the lifetime of the instance.
		if(_instance == null){
			_instance = (GameInfo)ScriptableObject.CreateInstance ("GameInfo");
			
			_noBtn= new GUIStyle();
			_noBtn.normal.background = Resources.Load("PopUp/No_off") as Texture2D;
			_noBtn.active.background = Resources.Load("PopUp/No_on") as Texture2D;
			_noBtn.hover.background = Resources.Load("PopUp/No_on") as Texture2D;
			
			_quit = new GUIStyle();
			_quit.normal.background = Resources.Load("PopUp/Yes_off") as Texture2D;
			_quit.active.background = Resources.Load("PopUp/Yes_on") as Texture2D;
			_quit.hover.background = Resources.Load("PopUp/Yes_on") as Texture2D;
			
			_okBtn = new GUIStyle();
			_okBtn.normal.background = Resources.Load("PopUp/ok_off") as Texture2D;
			_okBtn.active.background = Resources.Load("PopUp/ok_on") as Texture2D;
			_okBtn.hover.background = Resources.Load("PopUp/ok_on") as Texture2D;
			
			_text = new GUIStyle();
			_text.alignment = TextAnchor.MiddleCenter;
			_text.normal.textColor = Color.white;
			_text.active.textColor = Color.white;
			_text.wordWrap = true;
			
			textStyle = new GUIStyle();
			textStyle.alignment = TextAnchor.UpperCenter;
			textStyle.normal.textColor = Color.white;
			textStyle.wordWrap = true;
			_bG = Resources.Load("black_Alpha") as Texture2D;
			_popUp = Resources.Load("PopUp/Quit_Pop_up") as Texture2D;
			
			_fbFriendList = new Dictionary<string, string>();
			
			
		}
		return _instance;
	}


	
	/// <summary>
	/// Pops up.
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	/// <param name='type'>
	/// Type.
	/// </param>
	public int PopUp(string text,int type)
	{
		// Draws the dialog and checks its buttons on each call. It returns 0 when the yes or ok
		// button is pressed, 1 for no, and 2 when nothing was pressed. A type other than 1 or 2
		// draws no buttons and always returns 2.
		GUIExt.DrawTexture(new Rect(0,0,1280,800),_bG);
		GUIExt.DrawTexture(new Rect (366,250,557,300),_popUp);
		GUIExt.LabelS(new Rect(425, 275, 450, 200), text, _text);
		
		if (type ==1) 
		{
			if(GUIExt.Button(new Rect(416,425,170,70)," ",_quit))
			{
				return 0;
			}
			if(GUIExt.Button(new Rect(703,425,170,70)," ",_noBtn))
			{
				return 1;
			}
		}
		else if(type ==2)
		{
			if(GUIExt.Button(new Rect(560,425,170,70)," ",_quit)){			
				return 0;
			}
		}
		return 2;
	}
	
	
	
	/// <summary>
	/// Scales each coordinate from the 1024 by 768 layout: x 512 with a target width of 2048
	/// becomes 1024, and y 384 with a target height of 1536 becomes 768.
	/// </summary>
	public Rect Coverter(Rect drawRect)
	{
		return new Rect(drawRect.x/GetInstance().MAX_WIDTH*GetInstance().TARGET_WIDTH,
		drawRect.y/GetInstance().MAX_HEIGHT*GetInstance().TARGET_HEIGHT,
		drawRect.width/GetInstance().MAX_WIDTH*GetInstance().TARGET_WIDTH,
		drawRect.height/GetInstance().MAX_HEIGHT*GetInstance().TARGET_HEIGHT);
	}
	
	public float ConverterWidth(float width)
	{
		return (width/GetInstance().MAX_WIDTH)*GetInstance().TARGET_WIDTH;
	}
	
	public float ConverterHeight(float height)
	{
		return (height/GetInstance().MAX_HEIGHT)*GetInstance().TARGET_HEIGHT;
	}
	
	/// <summary>
	/// Scales by height only, then truncates: point 100 with a target height of 1000 gives
	/// 100/768*1000 ≈ 130.2, returned as 130.
	/// </summary>
	public int CoverterInt(int point)
	{
		return (int)((point/MAX_HEIGHT)
                             *GameInfo.GetInstance().TARGET_HEIGHT);
	}
}
