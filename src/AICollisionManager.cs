/*
 * Spawns and steers an AI character from trigger zones that share a grandparent with it. The
 * player's first entry into an e_AREA zone reveals the hidden character with smoke and sound.
 * After that, Update revives it through AIManager.Reset whenever it is not alive and the player is
 * over 12 units away vertically. Zone contacts set AIManager's _playerMovementZ to -1 or 1 so the
 * character walks toward the player. e_INIT and e_FINAL zones turn it around.
 */
using UnityEngine;

public class AICollisionManager : MonoBehaviour 
{

    /// <summary>
    /// e_AREA zones react to the player; e_INIT and e_FINAL zones only reverse the AI character
    /// when it walks into them.
    /// </summary>
    public enum E_AICOLLISIONSTATE
    {
        e_AREA = 0,
        e_INIT = 1,
        e_FINAL = 2
    }
    public E_AICOLLISIONSTATE state;

    GameObject _parentObj;
    GameObject _aiCharacterObj;
    AIManager _aiScript;
    GameObject _spawnFXObj;
    GameObject _playerObj;

    bool IsAISpawned = false;

    SoundHandler _soundHandlerInst;

    /// <summary>
    /// The AIManager is fetched before the character is deactivated; the character and its smoke
    /// effect stay hidden until SpawnAI runs.
    /// </summary>
    void Start()
    {
        //Find gameobject
        _parentObj = transform.parent.parent.gameObject;
        _aiCharacterObj = _parentObj.transform.Find("AICharacter").gameObject;
        
        //Component
        _aiScript = _aiCharacterObj.gameObject.GetComponent<AIManager>();
        _aiCharacterObj.SetActiveRecursively(false);
        _spawnFXObj = _aiCharacterObj.transform.Find("AI_Spawn_smoke_FX").gameObject;
        _spawnFXObj.SetActiveRecursively(false);

        _playerObj = GlobalVariables._instance.GetPlayerReference();
        _soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
    }
    /// <summary>
    /// Set on the first player entry; until then Update never respawns the character.
    /// </summary>
    bool IsAIFirstSpawned;
    void Update()
    {
        // Respawn path: every frame the character is dead, far enough away and already spawned
        // once, it is reactivated, aimed at the player and restored through AIManager.Reset.
        if ((_aiScript.IsAlive == false) && (IsAIFirstSpawned  == true) && (IsAreaSafeToSpawn() == true))
        {
            _aiCharacterObj.SetActiveRecursively(true);
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiScript._ai._playerMovementZ = -1;
            }
            else
            {
                _aiScript._ai._playerMovementZ = 1;
            }
            _aiScript.Reset();
        }
    }
    bool IsAreaSafeToSpawn()
    {
        //Player position
        Vector3 playerPosition = _playerObj.transform.position;
        //AI model position
        Vector3 aiModelPosition = _aiCharacterObj.transform.position;
        // x and z are zeroed, so only vertical separation counts: player at y 2 and AI at y 15
        // give 13, above 12, so respawning is allowed; exactly 12 is not.
        float curDistance = GetDistance(new Vector3(0,aiModelPosition.y,0),
                              new Vector3(0,playerPosition.y,0));
        
        float safeSpawnDistance = 12.0f;

        if(curDistance > safeSpawnDistance)
        {
            return true;
        }
        return false;
    }
    float GetDistance(Vector3 point1, Vector3 point2)
    {
        float distance = Mathf.Sqrt((point2.x - point1.x) * (point2.x - point1.x) + (point2.y - point1.y) * (point2.y - point1.y) + (point2.z - point1.z) * (point2.z - point1.z));
        return distance;
    }
    float spawnTime;
    /// <summary>
    /// Runs once, scheduled through Invoke from the first player entry.
    /// </summary>
    void SpawnAI()
    {
        _soundHandlerInst.Play("creature_spawn");

        _spawnFXObj.SetActiveRecursively(true);
        _aiCharacterObj.SetActiveRecursively(true);
        if ( _playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
        {
            _aiScript._ai._playerMovementZ = -1;
        }
        else
        {
            _aiScript._ai._playerMovementZ = 1;

        }
        _aiScript.IsAlive = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Matched by name: when the AI character enters an e_INIT or e_FINAL zone its direction is
        // negated, e.g. 1 becomes -1.
        if( (_aiCharacterObj).name == other.name )
        {
            if (state == E_AICOLLISIONSTATE.e_INIT || state == E_AICOLLISIONSTATE.e_FINAL)
            {
                _aiScript._ai._playerMovementZ *= -1;
            }
        }

        if ( (_playerObj).name == other.gameObject.name &&  state == E_AICOLLISIONSTATE.e_AREA)
        {
            
            // IsAISpawned guards the one-time spawn; later entries only re-aim the character and
            // mark the player in range.
            if (IsAISpawned == false)
            {
                IsAISpawned = true;
                Invoke("SpawnAI", 0f);
                IsAIFirstSpawned = true;
            }
            // Player at smaller x gives -1, which AIManager.AIMovement uses as the x of its move
            // direction, so the character heads toward the player.
            if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
            {
                _aiScript._ai._playerMovementZ = -1;
            }
            else
            {
                _aiScript._ai._playerMovementZ = 1;
            }
            _aiScript.IsPlayerInRange = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if( (_playerObj).name == other.gameObject.name &&  state == E_AICOLLISIONSTATE.e_AREA)
        {
           if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
           {
               _aiScript._ai._playerMovementZ = -1;
           }
           else
           {
               _aiScript._ai._playerMovementZ = 1;
           }
        }
        
    }
    void OnTriggerExit(Collider other)
    {
        // Clearing IsPlayerInRange stops AIManager from shooting and restores its walking speed.
        if( (_playerObj).name == other.gameObject.name &&  state == E_AICOLLISIONSTATE.e_AREA)
        {
		   _aiScript.IsPlayerInRange = false;
           if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
           {
               _aiScript._ai._playerMovementZ = -1;
           }
           else
           {
               _aiScript._ai._playerMovementZ = 1;
           }
        }
    }
}
