/*
 * Sits on a child trigger collider of an EnemyManager and forwards contacts to that parent,
 * depending on whether this collider is the centre or a gate.
 */
using UnityEngine;

public class EnemyTerritoryManager : MonoBehaviour {

    public E_DOMAIN _domain;
    private GameObject _playerObj;
    private EnemyManager _enemyMgrScript;

    public enum E_DOMAIN { e_TERRITORY, e_GATE1, e_GATE2 }

	// Use this for initialization
	void Start () {
        _playerObj = GlobalVariables._instance.GetPlayerReference();
        _enemyMgrScript = transform.parent.gameObject.transform.GetComponent<EnemyManager>();
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Gates turn back any object tagged T_AI, and the manager finds it by name.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (_domain == E_DOMAIN.e_GATE1 || _domain == E_DOMAIN.e_GATE2)
        {
            if(other.gameObject.tag == "T_AI")
            {
                _enemyMgrScript.ChangeEnemyMoveDir(other.gameObject.name);
            }
        }
    }

    /// <summary>
    /// Stay runs on every physics step while the player overlaps, so the flag and attack state are
    /// set repeatedly; the player is matched by name.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (_domain == E_DOMAIN.e_TERRITORY)
        {
            if(_playerObj.name == other.gameObject.name)
            {
                _enemyMgrScript.IsPlayerInTerritory = true;
                _enemyMgrScript.ActivateEnemyAttack();
            }
        }
    }

    /// <summary>
    /// Leaving the centre clears the flag and stops ranged attacks.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (_domain == E_DOMAIN.e_TERRITORY)
        {
            if (_playerObj.name == other.gameObject.name)
            {
                _enemyMgrScript.IsPlayerInTerritory = false;
                _enemyMgrScript.DeactivateEnemyAttack();
            }
        }
    }
}
