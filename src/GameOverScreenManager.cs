/*
 * Fills the game-over text meshes with the saved high score, the saved level, the run score and
 * the new points, and rewrites the points every frame. Escape, once the animation has stopped and
 * no quit screen, store or load is active, resets the run through GameManager. It also sets a flag
 * that OnGUI turns, once, into hiding this screen and showing the quit menu behind a loading
 * texture. A player who is not logged in gets a pop-up: the first choice loads the GCManager scene
 * and the second closes the pop-up.
 */
using UnityEngine;

public class GameOverScreenManager : MonoBehaviour {

	private  GameObject _highScoreObj;
	private GameObject _currentLevelObj;
	private GameObject _scoreCountObj;
	private GameObject _gcPtnsCountObj;
	private bool IsLoadLevelOn;
	private bool IsDone;
	private bool _popUP;
	string msg;
	private Animation _anim;

	// Use this for initialization
	void Start () {
		GameObject gameOverObj = transform.FindChild("GameOver").gameObject;
		
		_highScoreObj = gameOverObj.transform.FindChild("HighestLevel_Text").gameObject;
		_currentLevelObj = gameOverObj.transform.FindChild("CurrentLevel_Text").gameObject;
		_scoreCountObj = gameOverObj.transform.FindChild("Souls_Text").gameObject;
		_gcPtnsCountObj = gameOverObj.transform.FindChild("GCPoints_Text").gameObject;
		
		string highScore = "    High  Score   ";
		highScore += StatsManager._instance.GetSavedGameHighScore();
		_highScoreObj.transform.GetComponent<TextMesh>().text = highScore ;
		
		string _currentLevel = string.Empty;
		_currentLevel += GlobalVariables._instance.GetSavedLevelPlayed();
		_currentLevelObj.transform.GetComponent<TextMesh>().text = _currentLevel ;
		
		string scoreCount = string.Empty;
		scoreCount += StatsManager._instance._scoreAtGame;
		_scoreCountObj.transform.GetComponent<TextMesh>().text = scoreCount;
		
		string gcPtnsCount = string.Empty;
		gcPtnsCount += GCUserDetails.GetInstance().gcNewPoints;
		_gcPtnsCountObj.transform.GetComponent<TextMesh>().text = gcPtnsCount;
		
		_anim = transform.GetComponent<Animation>();
		
		if(!GCUserDetails.GetInstance ().isLoggedIn)
		{
			_popUP = true;
			msg = "you can't earn GameChanger point's unless you are logged in ! Login now?";
			// IsStoreActive stays set while the pop-up is open, which also blocks the Escape
			// handler in Update.
			GlobalVariables._instance.IsStoreActive = true;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!_anim.isPlaying)
		{
			if(Input.GetKeyUp(KeyCode.Escape) && !GlobalVariables._instance.IsQuitScreenActive && !IsLoadLevelOn && !GlobalVariables._instance.IsStoreActive)
			{
				
				Time.timeScale = 1;
				GameManager._manager.ResetAtGame();
				IsLoadLevelOn = true;
			}
		}
		
		// The points text is rewritten each frame, so a value that changes after Start is still
		// shown.
		string gcPtnsCount = string.Empty;
		gcPtnsCount += GCUserDetails.GetInstance().gcNewPoints;
		_gcPtnsCountObj.transform.GetComponent<TextMesh>().text = gcPtnsCount;
	}
	
	private void OnGUI()
	{
		if(IsLoadLevelOn)
		{
			Texture LoadScreen = Resources.Load("Loading") as Texture;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadScreen); 
			
			if(IsDone == false)
			{
				IsDone = true;
				UIManager._instance.DeactivateGameOverScreen();
				Time.timeScale = 1;
				UIManager._instance.ActivateQuitMenuScreen();
			}
		}
		
		if(_popUP)
		{
			// PopUp runs on every OnGUI call. Result 0 or 1 closes the pop-up; any other result
			// keeps it open.
			int popUpResult = 2;
			popUpResult = GameInfo.GetInstance().PopUp(msg, 1);
			if(popUpResult == 0)
			{
				GlobalVariables._instance.IsStoreActive = false;
				Destroy(MainmenuManager.gcObj);
				Destroy(MainmenuManager.adObj);
				Application.LoadLevel("GCManager");
				_popUP = false;
			}
			else if(popUpResult == 1)
			{
				_popUP = false;
				GlobalVariables._instance.IsStoreActive = false;
			}
		}
	}
	
}
