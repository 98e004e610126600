/*
 * Swaps the revive panel's Buy button for an empty-state text once the UI manager reports revive
 * buying as deactivated.
 */
using UnityEngine;

public class ReviveManager : MonoBehaviour {

	private bool IsTrigOnce;
	// Use this for initialization
	void Start () {
		transform.FindChild("empty_Text").gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
		// IsTrigOnce makes the swap run once, so the child objects are not toggled on every frame
		// afterwards.
		if (!IsTrigOnce && UIManager._instance.IsReviveBuyDeactive)
		{
			IsTrigOnce = true;
			SetTextActive();
		}
	}
	public void SetTextActive()
	{
		transform.FindChild("Buy").gameObject.SetActiveRecursively(false);
		transform.FindChild("empty_Text").gameObject.SetActiveRecursively(true);
	}
}
