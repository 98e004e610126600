/*
 * Reveals a hidden melee AI character when the player walks into a trigger zone, and keeps the
 * character's _playerMovementZ pointing toward the player. Start finds the AICharacter child of
 * the grandparent object and hides it along with its spawn smoke effect. The first time the player
 * enters an e_AREA trigger, SpawnAI is scheduled 1.5 seconds later; it plays a sound and shows
 * both. When the character itself touches an e_INIT or e_FINAL trigger, its direction is reversed.
 * Colliders are matched by object name.
 */
using UnityEngine;

public class AIMeleeCollsionManager : MonoBehaviour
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
    private GameObject _spawnFXObj;
    private GameObject _playerObj;
    private bool IsAISpawned;
    private SoundHandler _soundHandlerInst;
    private float spawnTime;
    
	// Use this for initialization
	void Start ()
    {
        _parentObj = transform.parent.parent.gameObject;
        
        _aiCharacterObj = _parentObj.transform.Find("AICharacter").gameObject;
        // The character is hidden only after the lookup; transform.Find still reaches inactive
        // children, which is how the smoke effect below is found.
        _aiCharacterObj.SetActiveRecursively(false);

        _spawnFXObj = _aiCharacterObj.transform.Find("AI_Spawn_smoke_FX").gameObject;
        _spawnFXObj.SetActiveRecursively(false);

        _playerObj = GlobalVariables._instance.GetPlayerReference();
        _soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void SpawnAI()
    {
        _soundHandlerInst.Play("creature_spawn", false);
        _spawnFXObj.SetActiveRecursively(true);
        _aiCharacterObj.SetActiveRecursively(true);
        // Player x 3 and character x 5 give -1; equal x falls to the else branch and gives 1.
        if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
        {
            _aiCharacterObj.gameObject.GetComponent<AIManager>()._ai._playerMovementZ = -1.0f;
        }
        else
        {
            _aiCharacterObj.gameObject.GetComponent<AIManager>()._ai._playerMovementZ = 1.0f;
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (_aiCharacterObj.name == other.name)
        {
            if (state == E_AICOLLISIONSTATE.e_INIT || state == E_AICOLLISIONSTATE.e_FINAL)
            {
                // Flipping the sign rather than setting it means each touch reverses the current
                // direction, so 1 becomes -1 and back again.
                _aiCharacterObj.gameObject.GetComponent<AIManager>()._ai._playerMovementZ *= -1.0f;
            }
        }

        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
        {
            if (!IsAISpawned)
            {
                IsAISpawned = true;
                // Called by name, so renaming SpawnAI quietly stops the spawn; IsAISpawned keeps
                // later entries from scheduling it again.
                Invoke("SpawnAI", 1.5f);
            }
                
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiCharacterObj.gameObject.GetComponent<AIManager>()._ai._playerMovementZ = -1.0f;
            }
            else
            {
                _aiCharacterObj.gameObject.GetComponent<AIManager>()._ai._playerMovementZ = 1.0f;
            }

            _aiCharacterObj.gameObject.GetComponent<AIManager>().IsPlayerInRange = true;
        }

        
    }

    void OnTriggerExit(Collider other)
    {
        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
        {
            // Only the exit from an e_AREA trigger clears IsPlayerInRange; triggers in the other
            // states never touch it.
            _aiCharacterObj.gameObject.GetComponent<AIManager>().IsPlayerInRange = false;
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiCharacterObj.gameObject.GetComponent<AIManager>()._ai._playerMovementZ = -1.0f;
            }
            else
            {
                _aiCharacterObj.gameObject.GetComponent<AIManager>()._ai._playerMovementZ = 1.0f;
            }

            
        }
    }
}
