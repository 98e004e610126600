/*
 * Fills in a level-intro panel and removes it after a few seconds. Awake writes an objective
 * sentence and a level number into two TextMesh children of the Bg child. It reads the objective
 * type and target count from StatsManager and the level from GlobalVariables. Update then counts
 * time and, past three seconds, clears the shared freeze, hold and level-change flags before
 * destroying the panel.
 */
using UnityEngine;

public class LevelObjectiveScreenMgr : MonoBehaviour {

    private float _onStayTime = 0.0f;
    private GameObject _levelObjtext;

	void Awake()
	{
		int currentLevel=GlobalVariables._instance.GetSavedLevelPlayed();
		GameObject bgObj=gameObject.transform.FindChild("Bg").gameObject;
		_levelObjtext=bgObj.transform.FindChild("LevelObjDispt_Text").gameObject;
		// An objective other than the three handled below leaves the objective text as set in the
		// scene. Example: e_COLLECT_SOULS with a target of 12 reads "Gather 12 Souls".
		StatsManager.E_GAME_LEVEL_OBJECTIVE objective=StatsManager._instance.GetLevelObjectiveAtLevel();
        //PopULateObjective
        if (objective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_COLLECT_JARS)
        {
            string tempString = "Find and break ";
            tempString += StatsManager._instance.GetLevelObjectiveJarsAtLevel().ToString();
            tempString += " Soul Jars";
            _levelObjtext.transform.GetComponent<TextMesh>().text = tempString;
        }
        else if (objective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_COLLECT_SOULS)
        {
            string tempString = "Gather ";
            tempString += StatsManager._instance.GetLevelObjectiveSoulsAtLevel().ToString();
            tempString += " Souls";
            _levelObjtext.transform.GetComponent<TextMesh>().text = tempString;
        }
        else if (objective == StatsManager.E_GAME_LEVEL_OBJECTIVE.e_KILL_ENEMIES)
        {
            string tempString = "Kill ";
            tempString += StatsManager._instance.GetLevelObjectiveEnemiesAtLevel().ToString();
            tempString += " Enemies";
            _levelObjtext.transform.GetComponent<TextMesh>().text = tempString;
        }
        
        string levelString = "Level ";
        levelString += GlobalVariables._instance.GetSavedLevelPlayed();

        GameObject levelObj = gameObject.transform.FindChild("Bg").gameObject.transform.FindChild("LevelNo_Text").gameObject;
        levelObj.transform.GetComponent<TextMesh>().text = levelString;
	}
	// Use this for initialization
	void Start () {
	}
		
	void Update () {
	    // Time.deltaTime is scaled by Time.timeScale, so this timer does not advance while the
	    // time scale is 0.
	    _onStayTime+=Time.deltaTime;
        if(_onStayTime>3)
        {
            GlobalVariables._instance.IsInGameFreeze = false;
			GlobalVariables._instance.IsGameOnHold=false;

            UIManager._instance.IsLevelChangeScreenActive = false;
            Destroy(this.gameObject);
        }

	}
}
