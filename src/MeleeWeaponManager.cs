using UnityEngine;

public class MeleeWeaponManager : MonoBehaviour {
	
    //Enum for enumerating the type of weapon
    public enum E_WEAPONSTATE
    {
        e_BAT = 0,
        e_SWORD,
        
    }

    public E_WEAPONSTATE    state;
    private GameObject      _weaponFXObj;

    [System.NonSerialized]
    public bool        IsOnAttackMove = false;


    // Use this for initialization
	void Start () {

        // A sword-state object uses its Sword_fx child trail and a bat-state object its own,
        // whichever weapon is equipped, so a weapon selected later in the store has its trail.
        if (state == E_WEAPONSTATE.e_SWORD)
        {
            _weaponFXObj = transform.FindChild("Sword_fx").gameObject;
            _weaponFXObj.transform.GetComponent<TrailRenderer>().enabled = false;
        }

        else if (state == E_WEAPONSTATE.e_BAT)
        {
            _weaponFXObj = transform.gameObject;
            _weaponFXObj.transform.GetComponent<TrailRenderer>().enabled = false;
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
        if (IsOnAttackMove)
        {
            _weaponFXObj.transform.GetComponent<TrailRenderer>().enabled = true;
        }
        else
        {
            _weaponFXObj.transform.GetComponent<TrailRenderer>().enabled = false;
        }
    
	}
}
