/*
 * Shows a popup of one, two or three skull icons for the skulls collected so far. After three
 * seconds it releases the in-game freeze and destroys itself. When three skulls were collected, it
 * first grants extra player health and resets the count.
 */
using UnityEngine;

public class SkullPopUpManager : MonoBehaviour {

	private float _onStayTime;
	private GameObject _skullObj1,_skullObj2, _skullObj3;

	void Awake()
	{
		GameObject bgObj = transform.FindChild("SkullBg").gameObject;
		_skullObj1 = bgObj.transform.FindChild("Skull1").gameObject;
		_skullObj2 = bgObj.transform.FindChild("Skull2").gameObject;
		_skullObj3 = bgObj.transform.FindChild("Skull3").gameObject;

		// Icons beyond the count are hidden; a count of three or more leaves all three shown.
		int skulCount = StatsManager._instance._skullsCollected;
		if (skulCount == 0)
		{
			_skullObj1.SetActiveRecursively(false);
			_skullObj2.SetActiveRecursively(false);
			_skullObj3.SetActiveRecursively(false);
		}
		else if (skulCount == 1)
		{
			_skullObj2.SetActiveRecursively(false);
			_skullObj3.SetActiveRecursively(false);
		}
		else if (skulCount == 2)
		{
			_skullObj3.SetActiveRecursively(false);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_onStayTime = _onStayTime + Time.deltaTime;
		if (_onStayTime > 3.0f)
		{
			GlobalVariables._instance.IsInGameFreeze = false;
			// add health addon
			if (StatsManager._instance._skullsCollected == 3)
			{
				GlobalVariables._instance._playerAddedHealth = GlobalVariables._instance._playerAddedHealth + 10;
				StatsManager._instance._skullsCollected = 0;
				UIManager._instance.IsPlayerHealthGlowActive = true;
			}
			Destroy(gameObject);
		}
	}
}
