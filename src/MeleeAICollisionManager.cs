/*
 * Keeps a melee enemy hidden until the player first enters an e_AREA trigger, then spawns it with
 * sound and smoke and keeps steering it toward the player. The trigger must sit two levels below a
 * root that also holds a "MeleeAICharacter" child. e_INIT and e_FINAL triggers act as boundaries:
 * when the enemy itself touches one, its walk direction flips. All steering goes through the
 * shared _aiScript._ai._playerMovementZ, where -1 walks toward smaller x and 1 toward larger x.
 * After the first spawn, Update revives a dead enemy once the player is more than 12 units away
 * vertically.
 */
using UnityEngine;

public class MeleeAICollisionManager : MonoBehaviour 
{
	public enum E_AICOLLISIONSTATE
	{
		e_AREA,
		e_INIT,
		e_FINAL,
	}

	public E_AICOLLISIONSTATE state;
	private GameObject _parentObj;
	private GameObject _aiCharacterObj;
	private MeleeAIManager _aiScript;
	private GameObject _spawnFXObj;
	private GameObject _playerObj;
	private bool IsAISpawned = false;
	private SoundHandler _soundHandlerInst;
	private float spawnTime;
	private bool IsAIFirstSpawned = false;


	void Start ()
	{
		// parent.parent requires this trigger to be nested exactly two levels below the root; with
		// fewer ancestors this throws.
		_parentObj = transform.parent.parent.gameObject;
		_aiCharacterObj = _parentObj.transform.Find("MeleeAICharacter").gameObject;
		_aiScript = _aiCharacterObj.gameObject.GetComponent<MeleeAIManager>();
		_aiCharacterObj.SetActiveRecursively(false);

		_spawnFXObj = _aiCharacterObj.transform.Find("AI_Spawn_smoke_FX").gameObject;
		_spawnFXObj.SetActiveRecursively(false);

		_playerObj = GlobalVariables._instance.GetPlayerReference();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
	}

	void Update ()
	{
		// IsAIFirstSpawned blocks revival of an enemy that the player's first entry never spawned;
		// IsAlive goes false only after the manager's death block has run.
		if(!_aiScript.IsAlive && IsAIFirstSpawned && IsAreaSafeToSpawn())
		{
			_aiCharacterObj.SetActiveRecursively(true);

			if(_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
			{
				_aiScript._ai._playerMovementZ = -1;
			}
			else
			{
				_aiScript._ai._playerMovementZ = 1;
			}

			// Reset restores health from stats and clears the hit flags, so the revived enemy
			// starts walking again.
			_aiScript.Reset();
		}
	}

	private bool IsAreaSafeToSpawn()
	{
		Vector3 playerPos = _playerObj.transform.position;
		Vector3 aiColliderPos = _aiCharacterObj.transform.position;

		// Zeroing x and z leaves only the vertical gap. For example, a player at y=3 and an enemy
		// at y=20 give 17 > 12, so spawning is allowed; a player at the same height never
		// qualifies.
		float distance = GetDistance(new Vector3(0, aiColliderPos.y, 0), new Vector3(0, playerPos.y, 0));
		float minRange = 12.0f;
		
		if (distance > minRange)
		{
			return true;
		}
		
		return false;
	}

	private float GetDistance(Vector3 point1, Vector3 point2)
	{
		float distance = Mathf.Sqrt((point2.x - point1.x) * (point2.x - point1.x) +
		                            (point2.y - point1.y) * (point2.y - point1.y) +
		                            (point2.z - point1.z) * (point2.z - point1.z));
		return distance;
	}

	private void SpawnAI()
	{
		_soundHandlerInst.Play("creature_spawn", false);
		_spawnFXObj.SetActiveRecursively(true);
		_aiCharacterObj.SetActiveRecursively(true);

		if(_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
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
		// Matching is by name, so any collider that shares the character's name also triggers the
		// flip.
		if(_aiCharacterObj.name == other.name)
		{
			if(state == E_AICOLLISIONSTATE.e_INIT || state == E_AICOLLISIONSTATE.e_FINAL)
			{
				// Multiplying by -1 turns 1 into -1 and back, reversing the patrol at the
				// boundary.
				_aiScript._ai._playerMovementZ *= -1;
			}
		}

		if(_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
		{
			// Nothing in this class clears IsAISpawned, so the spawn sound and smoke play only on
			// the player's first entry.
			if(!IsAISpawned)
			{
				IsAISpawned = true;
				IsAIFirstSpawned = true;
				// Invoke finds the method by its name string, so renaming SpawnAI would break this
				// call.
				Invoke("SpawnAI", 0);
			}

			if(_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
			{
				_aiScript._ai._playerMovementZ = -1;
			}
			else
			{
				_aiScript._ai._playerMovementZ = 1;
			}
		}

	}

	void OnTriggerStay(Collider other)
	{
		if(_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
		{
			if(_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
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
		if(_playerObj.name == other.gameObject.name && state == E_AICOLLISIONSTATE.e_AREA)
		{
			// With IsPlayerInRange false, AIMovement resumes patrolling instead of standing still.
			_aiScript.IsPlayerInRange = false;

			if(_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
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
