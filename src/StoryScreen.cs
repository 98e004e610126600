/*
 * Shows a list of full-screen story images over a background, advancing every wait_time seconds or
 * on an arrow click, then loads the Mainmenu scene. OnGUI handles clicks and Update handles timing
 * and the scene change, both through the shared screencount and counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryScreen : MonoBehaviour {

	public List<Texture2D> myList = new List<Texture2D>();
	public Texture2D arrow; 
	private GUIStyle _arrowBut;
	private float wait_time = 10f;
	private float counter;
	private int screencount;

	private Texture2D backGround;

	// Use this for initialization
	void Start () {
		if(StatsManager._instance != null)
		{
			StatsManager._instance.Init();
		}
		_arrowBut = new GUIStyle();
		_arrowBut.normal.background = arrow;
		
		backGround = Resources.Load("PlayGame/Playgame_Frame_Inside-BG") as Texture2D;
	}

	void OnGUI()
	{
		GUIExt.DrawTextureNB(new Rect(0,0,1280,800),backGround);
		// Skips drawing when the list is empty; Update then treats index 0 as the last image and
		// loads the menu after ten seconds.
		if(screencount<=myList.Count-1)
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),myList[screencount]);

		if(GUIExt.Button (new Rect(GameInfo.GetInstance().MAX_WIDTH,GameInfo.GetInstance().MAX_HEIGHT-110,160,102),"", _arrowBut))
		{
			if(screencount < myList.Count-1)
			{
				screencount++;
				counter =0;
			}
			else
			{
				// Pushes counter past wait_time so the next Update loads the menu at once.
				counter=wait_time+1;
				
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
		if(screencount < myList.Count-1)
		{
			if (counter> wait_time)
			{
				screencount++;
				counter=0;
			}
			else
				counter+=Time.deltaTime;
		}
		else
		{
			if (counter> wait_time)
			{
				counter=0;
				Application.LoadLevel("Mainmenu");
			}
			else
				counter+=Time.deltaTime;
		}
	
	}
}
