/*
 * Tracks whether the player is within a bloated AI's attack range, and keeps the character's
 * _playerMovementZ pointing toward the player. The trigger sits directly under the character, so
 * its parent is the character itself. Only a trigger set to e_ATTACKRANGE reacts. Entering sets
 * IsPlayerInRange, staying re-aims the character every physics step, and leaving clears
 * IsPlayerInRange; the other states do nothing.
 */
using UnityEngine;

public class BloatedAICollisionAttackMgr : MonoBehaviour 
{
    public enum E_AICOLLISIONSTATE
    {
        e_AREA,
        e_ATTACKRANGE,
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
        _parentObj = transform.parent.gameObject;
        // Here the character and the parent are the same object, whereas the area manager looks
        // two levels up.
        _aiCharacterObj = _parentObj;

        _playerObj = GlobalVariables._instance.GetPlayerReference();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
    void OnTriggerEnter(Collider other)
    {
        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_ATTACKRANGE)
        {
            // Player x 2 and character x 6 give -1; equal x gives 1.
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = -1.0f;
            }
            else
            {
                _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>()._ai._playerMovementZ = 1.0f;
            }

            _aiCharacterObj.gameObject.GetComponent<BloatedAIManager>().IsPlayerInRange = true;
        }

        
    }

    void OnTriggerStay(Collider other)
    {
        // Re-aiming while the player stays inside lets the character keep facing a player who
        // moves past it.
        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_ATTACKRANGE)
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
        if (_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_ATTACKRANGE)
        {
            // Within this class, only OnTriggerEnter above ever sets IsPlayerInRange to true.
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
