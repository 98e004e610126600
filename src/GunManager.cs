/*
 * Plays the muzzle effects of the player's gun for one frame each time IsGunfired is set. On the
 * first frame after the flag is raised, it spawns the fire effect prefab that matches
 * StatsManager's ranged weapon at _bulletPt. That effect is turned 180 degrees about world up when
 * the player faces left. The same frame shows the GunFlash child and, for the assault rifle,
 * enables its cached shell-fall emitter. On the next frame it hides the flash, stops the emitter
 * and clears the flag. While idle, an object named AssaultGun switches its shell-fall emitter off
 * once.
 */
using UnityEngine;

public class GunManager : MonoBehaviour {

    [System.NonSerialized]
    public bool        IsGunfired = false;

    public  Vector3    _bulletPt;

    private GameObject _gunFlash;
    private GameObject _bulletSpawnPt;
    private GameObject _bulletFall;
    private GameObject _playerObj;
    private PlayerManager _playerScript;
    private float      _flashTime = 0.0f;
    private bool       IsAssaultRifleInit = false;

    void Awake()
    {
        _gunFlash           = transform.FindChild("GunFlash").gameObject;
        _gunFlash.transform.renderer.enabled = false;

        _bulletSpawnPt      = transform.FindChild("BulletSpawn").gameObject;
    }
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
        if (IsGunfired)
        {
            _flashTime          = _flashTime + Time.deltaTime;

            // _flashTime equals this frame's deltaTime only on the first frame after a shot, so
            // this branch runs once; on the next frame the sum exceeds that frame's delta and the
            // effects are reset.
            if (_flashTime <= Time.deltaTime)
            {
                if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
                {
                    GameObject _explosionFX = Resources.Load("AssaultRifle_fx2") as GameObject;
                    // The shell-fall child is looked up lazily; emission is switched on only when
                    // it was already cached, for example by the idle branch below.
                    if (_bulletFall == null)
                    {
                        _bulletFall = transform.FindChild("AssaultRifleBulletFall_fx").gameObject;
 
                    }
                    else
                    {
                         _bulletFall.transform.GetComponent<ParticleEmitter>().emit = true; 
        
                    }

                    // The player and its PlayerManager are cached on the first shot and reused
                    // afterwards to read the facing direction.
                    if (_playerObj == null)
                    {
                        _playerObj    =  GlobalVariables._instance.GetPlayerReference();
                        _playerScript = _playerObj.transform.GetComponent<PlayerManager>();
                    }
                    
                    // The spawned effect is neither parented nor destroyed here; it uses the
                    // prefab's rotation and the _bulletPt value set from outside.
                    GameObject fireFX      = Instantiate(_explosionFX,
                                          _bulletPt,
                                          _explosionFX.transform.rotation) as GameObject;

                    if (!_playerScript.IsPlayerRightFaced)
                    {                        
                        fireFX.transform.Rotate(Vector3.up * 180, Space.World);
                    }

                    

                    
                }
                else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
                {
                    GameObject _explosionFX = Resources.Load("ShotgunFire_fx2") as GameObject;

                    if (_playerObj == null)
                    {
                        _playerObj    =  GlobalVariables._instance.GetPlayerReference();
                        _playerScript = _playerObj.transform.GetComponent<PlayerManager>();
                    }


                    GameObject fireFX = Instantiate(_explosionFX,
                                          _bulletPt,
                                          _explosionFX.transform.rotation) as GameObject;     
                    
                    if (!_playerScript.IsPlayerRightFaced)
                    {                        
                        fireFX.transform.Rotate(Vector3.up * 180, Space.World);
                    }         
                    
                }
                
                
                
                
                
                


                _gunFlash.transform.renderer.enabled = true;
            }
            else 
            {
                _flashTime                              = 0.0f;
                IsGunfired                              = false; 
                _gunFlash.transform.renderer.enabled    = false;

                if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE && _bulletFall != null)
                {
                   _bulletFall.transform.GetComponent<ParticleEmitter>().emit = false; 
        
                }
            }

        }
        else
        {
            // IsAssaultRifleInit makes this setup run once while the object is named AssaultGun;
            // the check below clears the flag when the name differs, so the setup runs again after
            // the object becomes AssaultGun again.
            if (gameObject.transform.gameObject.name == "AssaultGun"    &&
                !IsAssaultRifleInit                                     &&
                StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
            {
                if (_bulletFall != null)
                {
                    _bulletFall.transform.GetComponent<ParticleEmitter>().emit = false;
                    IsAssaultRifleInit = true;
                }
                else
                {
                    _bulletFall = transform.FindChild("AssaultRifleBulletFall_fx").gameObject;
                    _bulletFall.transform.GetComponent<ParticleEmitter>().emit = false;
                    IsAssaultRifleInit = true;
                }
            }

            if (gameObject.transform.gameObject.name != "AssaultGun")
            {
                IsAssaultRifleInit = false;
            }

        }
	
	}
}
