/*
 * Turns a click on this portal into a move to the next level. OnGUI raycasts from the mouse on
 * each mouse-down. A hit on this object advances and saves the current level, adds 1000 to the
 * game score and raises the saved highest level if it was passed. It also counts a completed level
 * when mission 1 is active.
 */
using UnityEngine;

public class PortalManager : MonoBehaviour {
	private bool IsPortalActive;
	// Use this for initialization
	void Start () {
		IsPortalActive = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		if (IsPortalActive) {
			if (Event.current.type == EventType.MouseDown) {

				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

				RaycastHit hit;
				// The ray reaches only 30 units, and its result is not checked, so a miss is
				// caught by the null transform test below.
				Physics.Raycast(ray, out hit,30);
				
				if (hit.transform != null && hit.transform.gameObject.Equals(gameObject) ) {

					// Clearing the flag makes the portal respond only once, even if further clicks
					// arrive before the level loads.
					IsPortalActive = false;
                    GlobalVariables._instance.IsLevelLoading = true;
                    GlobalVariables._instance.IsGameOnHold = true;

					//change the level
					GlobalVariables._instance._currentLevel = GlobalVariables._instance._currentLevel + 1;
					GlobalVariables._instance.SaveLevelPlayed();
					StatsManager._instance._scoreAtGame = StatsManager._instance._scoreAtGame + 1000;

					// set the highestLevelPlayed
					if ( StatsManager._instance.GetSaveHighestLevelPlayed() < GlobalVariables._instance.GetSavedLevelPlayed() )
					{
						StatsManager._instance._highestLevelPlayed = GlobalVariables._instance.GetSavedLevelPlayed();
						StatsManager._instance.SaveHighestLevelPlayed();
					}

                    if (MissionManager._instance._startingMission == 1)
                    {
                        MissionManager._instance._m3LevelsCompletedAtGame++;
                    }
				}
			}
			if (Event.current.type == EventType.MouseUp)
			{

			}
		}

	}
}
