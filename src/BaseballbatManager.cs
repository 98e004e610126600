/*
 * Shows the trail of the child named Sword_fx only while IsOnAttackMove is set: Start hides it
 * once, and Update copies the flag to its TrailRenderer every frame.
 */
using UnityEngine;

public class BaseballbatManager : MonoBehaviour {

    private GameObject _batFXObj;

    [System.NonSerialized]
    public bool        IsOnAttackMove = false;

	// Use this for initialization
	void Start () {

        _batFXObj = transform.FindChild("Sword_fx").gameObject;
        _batFXObj.transform.GetComponent<TrailRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

        if (IsOnAttackMove)
        {
            _batFXObj.transform.GetComponent<TrailRenderer>().enabled = true;
        }
        else
        {
            _batFXObj.transform.GetComponent<TrailRenderer>().enabled = false;
        }
	}
}
