/*
 * A trigger on a melee enemy's child object reports when the player enters, stays in or leaves its
 * range. This happens only when `state` is e_ATTACKRANGE; other states do nothing here. Each
 * callback turns the parent's MeleeAIManager toward the player along x and then sets or clears its
 * IsPlayerInRange.
 */
using UnityEngine;

public class MeleeAICollisionAttackMgr : MonoBehaviour
{
	public enum E_AICOLLISIONSTATE
	{
		e_AREA,
		e_ATTACKRANGE,
		e_INIT,
		e_FINAL

	};

	public E_AICOLLISIONSTATE state;

    private GameObject _parentObj;
    private GameObject _aiCharacterObj;
    private GameObject _playerObj;
	private bool IsAISpawned  = false;

	private SoundHandler _soundHandlerInst;

	private float spawnTime = 0;
    
	void Start ()
	{
		// Must be a direct child of the object carrying MeleeAIManager; each callback fetches that
		// component from it.
		_parentObj = transform.parent.gameObject;
		_aiCharacterObj = _parentObj;
        _playerObj = GlobalVariables._instance.GetPlayerReference();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
        
	}
	
	void Update () 
	{
		
	}
    void OnTriggerEnter(Collider other)
	{
		// The player is matched by object name, so any collider with the same name counts.
		if (_playerObj.name == other.gameObject.name)
		{
			if (state == E_AICOLLISIONSTATE.e_ATTACKRANGE)
			{
                MeleeAIManager aiController = _aiCharacterObj.gameObject.GetComponent<MeleeAIManager>();
                // Player to the left gives -1; to the right or at equal x gives +1.
                if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
                {
                    aiController._ai._playerMovementZ = -1;
                }
                else
                {
                    aiController._ai._playerMovementZ = 1;
                }
				// Range is not marked while a hit flag is pending; OnTriggerStay re-checks every
				// frame, so it takes effect once the flags clear.
				if (!aiController._ai.IsRangeAttacked && !aiController._ai.IsMeelAttacked && !aiController._ai.IsSplAttacked)
				{
					aiController.IsPlayerInRange = true;
				}
			}
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (_playerObj.name == other.gameObject.name)
		{
			if (state == E_AICOLLISIONSTATE.e_ATTACKRANGE)
			{
				MeleeAIManager aiController = _aiCharacterObj.gameObject.GetComponent<MeleeAIManager>();
				if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
				{
					aiController._ai._playerMovementZ = -1;
				}
				else
				{
					aiController._ai._playerMovementZ = 1;
				}
				if (!aiController._ai.IsRangeAttacked && !aiController._ai.IsMeelAttacked && !aiController._ai.IsSplAttacked)
				{
					aiController.IsPlayerInRange = true;
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
    {
		if (_playerObj.name == other.gameObject.name)
		{
			if (state == E_AICOLLISIONSTATE.e_ATTACKRANGE)
			{
				MeleeAIManager aiController = _aiCharacterObj.gameObject.GetComponent<MeleeAIManager>();
				if (_playerObj.transform.position.x < _aiCharacterObj.transform.position.x)
				{
					aiController._ai._playerMovementZ = -1;
				}
				else
				{
					aiController._ai._playerMovementZ = 1;
				}
				// Leaving clears range regardless of any pending hit flags.
				aiController.IsPlayerInRange = false;
			}
		}
	}
}
