/*
 * Turns the TrailRenderer on the Sword_fx child on only while IsOnAttackMove is true: Start
 * disables it, then Update sets it from the flag every frame, so other code can drive the trail
 * through the flag.
 */
using UnityEngine;

public class SwordManager : MonoBehaviour {

    private GameObject _swordFXObj;

    [System.NonSerialized]
    public bool        IsOnAttackMove = false;

	// Use this for initialization
	void Start () {

        _swordFXObj = transform.FindChild("Sword_fx").gameObject;
        _swordFXObj.transform.GetComponent<TrailRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

        if (IsOnAttackMove)
        {
            _swordFXObj.transform.GetComponent<TrailRenderer>().enabled = true;
        }
        else
        {
            _swordFXObj.transform.GetComponent<TrailRenderer>().enabled = false;
        }
	}
}
