/*
 * Hides a bloated AI character until the player enters an area trigger, then shows it with a spawn
 * sound and a smoke effect. Once the character reports that it has exploded, the whole group is
 * removed. Awake caches the grandparent, the BloatedAICharacter child and its BloatedAIManager,
 * and hides the character. Start then reads the player and the sound handler from GlobalVariables.
 * Triggers in e_AREA state spawn the character once and keep its _playerMovementZ toward the
 * player, while e_INIT and e_FINAL triggers reverse it when the character touches them.
 */
using UnityEngine;

public class BloatedAICollisionManager : MonoBehaviour
{
    public enum E_AICOLLISIONSTATE
    {
        e_AREA,
        e_INIT,
        e_FINAL
    }

    public E_AICOLLISIONSTATE state;

    private GameObject _parentObj;
    private GameObject _aiCharacterObj;
    private BloatedAIManager _aiScript;
    private GameObject _spawnFXObj;
    private GameObject _playerObj;
    private bool IsAISpawned;
    private SoundHandler _soundHandlerInst;
    private float spawnTime;

    void Awake()
    {
        // Awake runs before Start, so the character is already hidden before Start reads the
        // player and the sound handler.
        _parentObj = transform.parent.parent.gameObject;

        _aiCharacterObj = _parentObj.transform.FindChild("BloatedAICharacter").gameObject;
        _aiScript = _aiCharacterObj.transform.GetComponent<BloatedAIManager>();
        _aiCharacterObj.SetActiveRecursively(false);

        _spawnFXObj = _aiCharacterObj.transform.FindChild("AI_Spawn_smoke_FX").gameObject;
        _spawnFXObj.SetActiveRecursively(false);
    }

    // Use this for initialization
	void Start ()
    {
        _playerObj = GlobalVariables._instance.GetPlayerReference();
        _soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (_aiScript.IsBloatedAIExploded)
        {
            // Runs every frame while the flag is true, so each such frame schedules another
            // DestroyParent half a second later.
            Invoke("DestroyParent", 0.5f);
        }
	}
    
    void DestroyParent()
    {
        // Destroying the grandparent removes the character and this trigger along with it.
        Destroy(_parentObj);
    }

    void SpawnAI()
    {
        _soundHandlerInst.Play("creature_spawn", false);
        _spawnFXObj.SetActiveRecursively(true);
        _aiCharacterObj.SetActiveRecursively(true);
        if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
        {
            _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = -1.0f;
        }
        else
        {
            _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = 1.0f;
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (_aiCharacterObj.name == other.name)
        {
            if (state == E_AICOLLISIONSTATE.e_INIT || state == E_AICOLLISIONSTATE.e_FINAL)
            {
                // Each touch flips the sign, turning 1 into -1 or back again.
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ *= -1.0f;
            }
        }

        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
        {
            if (!IsAISpawned)
            {
                IsAISpawned = true;
                // Even with zero delay the call goes through Invoke by name, so renaming SpawnAI
                // breaks the spawn.
                Invoke("SpawnAI", 0.0f);
            }
                
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = -1.0f;
            }
            else
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = 1.0f;
            }
        }

        
    }

    void OnTriggerStay(Collider other)
    {
        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
        {
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = -1.0f;
            }
            else
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = 1.0f;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
        {
            // Nothing in this class sets IsPlayerInRange to true; the e_AREA exit only clears it.
            _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>().IsPlayerInRange = false;
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = -1.0f;
            }
            else
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = 1.0f;
            }
        }
    }
}
