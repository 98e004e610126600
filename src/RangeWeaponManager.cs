/*
 * Shows a gun's flash and assault-rifle fire effect when IsGunfired is set. Awake finds the
 * GunFlash, BulletSpawn and two fire-effect children and hides them. Update keeps the flash on for
 * the first frame only, then hides it and clears the flag.
 */
using UnityEngine;

public class RangeWeaponManager : MonoBehaviour {

    [System.NonSerialized]
    public bool        IsGunfired = false;

    private GameObject _gunFlash;
    private GameObject _bulletSpawnPt;
    private GameObject _assaultFireFX;
    private GameObject _shortGunFireFX;
    private float      _flashTime = 0.0f;

    void Awake()
    {
        _gunFlash           = transform.FindChild("GunFlash").gameObject;
        _gunFlash.transform.renderer.enabled = false;

        _bulletSpawnPt      = transform.FindChild("BulletSpawn").gameObject;
        
        _assaultFireFX = transform.FindChild("AssaultRifle_fx").gameObject;
        _assaultFireFX.SetActiveRecursively( false);


        _shortGunFireFX = transform.FindChild("ShotgunFire_fx2").gameObject;
        _shortGunFireFX.SetActiveRecursively ( false);

    }
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
        if (IsGunfired)
        {
            _flashTime          = _flashTime + Time.deltaTime;

            
            // _flashTime matches this frame's deltaTime only on the first frame after IsGunfired
            // is raised, so the effects turn on once and the next frame resets.
            if (_flashTime <= Time.deltaTime)
            {
                _assaultFireFX.SetActiveRecursively(true);
                _gunFlash.transform.renderer.enabled = true;
            }
            else 
            {
                _flashTime                              = 0.0f;
                IsGunfired                              = false; 
                _gunFlash.transform.renderer.enabled    = false;
            }

        }

    }
}
