/*
 * Runs one enemy encounter around a territory whose centre and two gates are child objects. Each
 * frame Update moves through a cycle. It waits until the player is near the centre, builds a list
 * of enemy types and spawns part of it between the gates. It then replaces each enemy whose AI
 * reports it dead with the next unspawned type until the list is used up. Finally it resets once
 * every enemy is dead and the player has moved away. Spawned enemies are told apart by the first
 * five characters of their names, which SpawnEnemy sets and the death check and steering methods
 * read.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemyManager : MonoBehaviour {

    /// <summary>
    /// Set in the Inspector; GenerateEnemyList pads the list up to this total, and a value of zero
    /// or less means two.
    /// </summary>
    public int _totalEnemiesCount;
    /// <summary>
    /// Per-type counts are added in full before padding, so their sum may exceed
    /// _totalEnemiesCount. A nonzero ranged count makes all padding melee, and a nonzero bloated
    /// count turns on the near-gate placement for bloated replacements.
    /// </summary>
    public int _meleeEnemyCount;
    public int _rangedEnemyCount;
    public int _bloatedEnemyCount;
	private GameObject _playerObj;
	private GameObject _meleePrefObj;
	private GameObject _rangedPrefObj;
	private GameObject _bloatedPrefObj;
	private GameObject _spawnFXPrefObj;
	/// <summary>
	/// World positions of the centre child and the two gate children, read once in Start. Only
	/// their x values bound the fight, apart from the spawn height and depth taken from the first
	/// gate.
	/// </summary>
	private Vector3 _territoryPosition;
    private Vector3 _territoryPositionStart;
    private Vector3 _territoryPositionEnd;

	private bool IsPlayerIN;
	/// <summary>
	/// Enemies spawned and not yet seen dead, in spawn order; their name prefixes drive all type
	/// dispatch.
	/// </summary>
	private List<GameObject> _enemiesAlive_L;
	/// <summary>
	/// Types for the whole encounter in spawn order; the next one to spawn is always at index Count
	/// - _enemyremainingCount.
	/// </summary>
	private List<E_ENEMY_TYPE> _enemyTypeList_L;
	private bool IsTerritoryActive;
    /// <summary>
    /// Set by the territory trigger while the player stays inside and cleared on exit. It chooses
    /// between spawning beside the player and spawning between the gates, and it holds off the
    /// reset.
    /// </summary>
    public bool IsPlayerInTerritory;

    /// <summary>
    /// Copied onto every enemy at spawn time.
    /// </summary>
    public bool IsSoulsExists = true;
    private bool IsInitalEnenmySpawned;

    private int _activeEnemyCount;
	/// <summary>
	/// Number of listed enemies not yet spawned.
	/// </summary>
	private int _enemyremainingCount;
    /// <summary>
    /// Running counter appended to names so each enemy this manager spawns gets a distinct name,
    /// which ChangeEnemyMoveDir matches against.
    /// </summary>
    private int enemyID;

	// Use this for initialization
	void Start () {
        // These exact child names must exist; a missing child makes FindChild return null and the
        // property access throws.
        _territoryPosition = transform.FindChild("EnemyTerritory").gameObject.transform.position;
        _territoryPositionStart = transform.FindChild("EnemyTerritoryGate1").gameObject.transform.position;
        _territoryPositionEnd = transform.FindChild("EnemyTerritoryGate2").gameObject.transform.position;
        _playerObj = GlobalVariables._instance.GetPlayerReference();
		// Prefabs are loaded by name from a Resources folder; a missing asset leaves the field
		// null.
		_meleePrefObj = Resources.Load("MeleeEnemyPref") as GameObject;
		_rangedPrefObj = Resources.Load("RangedEnemyPref") as GameObject;
		_bloatedPrefObj = Resources.Load("BloatedEnemyPref") as GameObject;
		_spawnFXPrefObj = Resources.Load("EnemySpawn_FX_Pref") as GameObject;

       _enemiesAlive_L = new List<GameObject>(); 

	}
	
	// Update is called once per frame
	void Update () {

        // Until the player comes close, nothing else in the encounter runs.
        if (!IsTerritoryActive)
        {
            if (IsTerritoryReadyToActivate())
            {
                IsTerritoryActive = true;
            }
        }
        else
        {
            // First active frame: build the type list and spawn the opening wave.
            if (!IsInitalEnenmySpawned)
            {
                IsInitalEnenmySpawned = true;
                _enemyTypeList_L = GenerateEnemyList();
                _enemyremainingCount = _enemyTypeList_L.Count;

                // spawn enemies
                int spawncount = _enemyremainingCount;
                // Lists of three or fewer spawn in full; larger ones start with half, rounded
                // down. For example, 7 listed gives 3 spawned and 4 held back for replacements.
                if (_enemyremainingCount > 3)
                {
                    spawncount = _enemyremainingCount / 2;
                }
                List<Vector3> posList = new List<Vector3>();
                posList = GetEnemyIntialPos(spawncount);

                for (int i = 0; i < spawncount; i++)
                {
                    SpawnEnemy(_enemyTypeList_L[i], posList[i]);
                    _enemyremainingCount--;
                }
            }
            else if(_enemyremainingCount > 0)
            {
                // A death past the last replacement waits for the branch below on the next frame.
                for (int i = 0; i < _enemiesAlive_L.Count && _enemyremainingCount > 0; i++)
                {
                    // The five-character prefix set in SpawnEnemy gives the enemy type.
                    string enemyType = _enemiesAlive_L[i].name.Substring(0, 5);
                    if (IsAnyEnemyDied(enemyType, i))
                    {
                        // Each death is swapped for exactly one new enemy, so the number on screen
                        // stays steady until the list runs out.
                        _enemiesAlive_L.RemoveAt(i);
                        Vector3 spawnPos;
                        spawnPos = new Vector3();

                        if (IsPlayerInTerritory)
                        {
                            Vector3 playerPos = _playerObj.transform.position;
                            float distPlayerToPointL = GetDistance(new Vector3(playerPos.x, 0, 0), new Vector3(_territoryPositionStart.x, 0, 0));
                            float distPlayerToPointR = GetDistance(new Vector3(playerPos.x, 0, 0), new Vector3(_territoryPositionEnd.x, 0, 0));
                            bool isSamePointChk = false;
                            // Random.Range with ints excludes the max, so 10..28 divided by 10
                            // gives 1 or 2, with 2 a little less likely (9 of 19 values give 2).
                            int range = Random.Range(10, 29); // generates random no between 1 to 2
                            range = range / 10;
                            if (range == 1)
                            {
                                // left side
                                if (distPlayerToPointL > 1.5f)
                                {
                                    float newDist = distPlayerToPointL / 2;
                                    // This index is the next unspawned type, the same entry
                                    // spawned below, so a bloated enemy is detected before it is
                                    // placed.
                                    if(_bloatedEnemyCount > 0 && _enemyTypeList_L[_enemyTypeList_L.Count - _enemyremainingCount] == E_ENEMY_TYPE.e_BLOATED)
                                    {
                                        // Example: player x 4 with the left gate at 0 gives a
                                        // normal spawn at x 2 (half the distance), but a bloated
                                        // one at x 1.2, which is 1.2 units inside the gate.
                                        newDist = distPlayerToPointL - 1.2f;
                                    }
                                    spawnPos = new Vector3(_playerObj.transform.position.x - newDist, _playerObj.transform.position.y, _playerObj.transform.position.z);
                                }
                                else
                                {
                                    isSamePointChk = true;
                                }
                            }
                            else
                            {
                                // right side
                                if (distPlayerToPointR > 1.5f)
                                {
                                    float newDist = distPlayerToPointR / 2;
                                    if (_bloatedEnemyCount > 0 && _enemyTypeList_L[_enemyTypeList_L.Count - _enemyremainingCount] == E_ENEMY_TYPE.e_BLOATED)
                                    {
                                        newDist = distPlayerToPointR - 1.2f;
                                    }
                                    spawnPos = new Vector3(_playerObj.transform.position.x + newDist, _playerObj.transform.position.y, _playerObj.transform.position.z);
                                }
                                else
                                {
                                    isSamePointChk = true;
                                }
                            }

                            // When the chosen gate is within 1.5 units, the enemy spawns 1.5 units
                            // toward whichever gate is farther instead.
                            if (isSamePointChk)
                            {
                                if (distPlayerToPointL > distPlayerToPointR)
                                {
                                    spawnPos = new Vector3(_playerObj.transform.position.x - 1.5f, _playerObj.transform.position.y, _playerObj.transform.position.z);
                                } else{
                                    spawnPos = new Vector3(_playerObj.transform.position.x + 1.5f, _playerObj.transform.position.y, _playerObj.transform.position.z);
                                }
                            }
                        }
                        else
                        {
                            // With the player outside, the replacement takes the first slot of the
                            // gate-to-gate layout, which is always right of centre.
                            List<Vector3> posList = new List<Vector3>();
                            posList = GetEnemyIntialPos(1);
                            spawnPos = posList[0];
                        }

                        SpawnEnemy(_enemyTypeList_L[_enemyTypeList_L.Count - _enemyremainingCount], spawnPos);
                        _enemyremainingCount--;
                    }
                }
            }else{
                // Nothing left to spawn, so dead enemies are only dropped, which lets the reset
                // check below see an empty list.
                for (int i = 0; i < _enemiesAlive_L.Count; i++) {
                    string enemyType = _enemiesAlive_L[i].name.Substring(0, 5);
                    if (IsAnyEnemyDied(enemyType, i))
                    {
                        _enemiesAlive_L.RemoveAt(i);
                    }
                }
            }

            // Steering toward the player happens every frame the player is inside. The reset needs
            // the player outside, the list spent and no one alive.
            if (IsPlayerInTerritory)
            {
                ChangeEnemyDirAtPlayer();
            }
            else if(_enemyremainingCount <= 0 && _enemiesAlive_L.Count <= 0)
            {
                // Deactivation allows a taller vertical band (12) than activation (6), so the
                // player must move farther vertically before the encounter can restart with a
                // fresh list.
                if(IsTerritoryReadyToDeactivate()){
                    IsTerritoryActive = false;
                    IsInitalEnenmySpawned = false;
                    _enemyTypeList_L.Clear();
                    _enemiesAlive_L.Clear();
                }
            }
        }
	}

    /// <summary>
    /// Resets the encounter flags and empties both lists; spawned enemy objects are left in the
    /// scene.
    /// </summary>
    private void DestroyAll()
    {

        IsTerritoryActive = false;
		IsInitalEnenmySpawned = false;
		
        if(_enemyTypeList_L != null) {
			_enemyTypeList_L.Clear();
		}

        if(_enemiesAlive_L != null) {
			_enemiesAlive_L.Clear();
		}
    }

    private void OnDestroy()
    {
        DestroyAll();
    }

    /// <summary>
    /// Reads IsAlive from the AI component that matches the prefix; an unrecognised prefix counts
    /// as alive.
    /// </summary>
    private bool IsAnyEnemyDied(string typeName, int index)
    {
        if (typeName == "Melee")
        {
            if (_enemiesAlive_L[index].transform.GetComponent<MeleeAIManager>().IsAlive == false)
            {
                return true;
            }
        }
        else if (typeName == "Range")
        {
            if (_enemiesAlive_L[index].transform.GetComponent<AIManager>().IsAlive == false)
            {
                return true;
            }
        }
        else if (typeName == "Bloat")
        {
            if (_enemiesAlive_L[index].transform.GetComponent<BloatedAIManager>().IsAlive == false)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Activation box: player x within 8 units and y within 6 units of the centre child, checked
    /// per axis rather than as a radius.
    /// </summary>
    private bool IsTerritoryReadyToActivate() {
        
        Vector3 _playerPos = _playerObj.transform.position;
        float distancePlayerToTerritoryX = GetDistance(new Vector3(_playerPos.x, 0, 0), new Vector3(_territoryPosition.x, 0, 0));
        float distancePlayerToTerritoryY = GetDistance(new Vector3(0, _playerPos.y, 0), new Vector3(0, _territoryPosition.y, 0));
        float checkRangeX = 8.0f;
        float checkRangeY = 6.0f;
        if(distancePlayerToTerritoryX < checkRangeX && distancePlayerToTerritoryY < checkRangeY){
            return true;
        }

        return false;
    }

    private bool IsTerritoryReadyToDeactivate()
    {

        Vector3 _playerPos = _playerObj.transform.position;
        float distancePlayerToTerritoryX = GetDistance(new Vector3(_playerPos.x, 0, 0), new Vector3(_territoryPosition.x, 0, 0));
        float distancePlayerToTerritoryY = GetDistance(new Vector3(0, _playerPos.y, 0), new Vector3(0, _territoryPosition.y, 0));
        float checkRangeX = 8.0f;
        float checkRangeY = 12.0f;
        if (distancePlayerToTerritoryX > checkRangeX || distancePlayerToTerritoryY > checkRangeY)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plain Euclidean distance; callers zero all but one axis, so it returns the absolute
    /// difference on that axis.
    /// </summary>
    private float GetDistance(Vector3 point1, Vector3 point2)
    {
        float dist = Mathf.Sqrt((point2.x - point1.x) * (point2.x - point1.x)
                                + (point2.y - point1.y) * (point2.y - point1.y)
                                + (point2.z - point1.z) * (point2.z - point1.z));
        return dist;
    }

    /// <summary>
    /// Spreads count positions outward from the gates' midpoint, alternating right (odd i) and left
    /// (even i), with the offset growing by one step each time. For example, gates at 0 and 10 with
    /// count 3 use step 1 and centre 5, giving x 6, 3, 8.
    /// </summary>
    private List<Vector3> GetEnemyIntialPos(int count)
    {
        List<Vector3> _posList = new List<Vector3>();

        float territoryWidth = GetDistance(new Vector3(_territoryPositionStart.x, 0, 0), new Vector3(_territoryPositionEnd.x, 0, 0));
        float multiplierVal = 1.0f;
        // Territories narrower than count units use half-unit steps.
        if(territoryWidth < count){
            multiplierVal = 0.5f;
        }

        float enemyWidth = 0.0f;
        float centerPoint = (_territoryPositionStart.x + _territoryPositionEnd.x)/2;
        float sideVal = multiplierVal;
        for (int i = 1; i <= count; i++)
        {
            int sign = 1;
            if (i % 2 == 0)
            {
                sign *= -1;
            }

            float posX = centerPoint + (sideVal + enemyWidth) * sign;

            if (sign == 1)
            {
                // A position within 0.4 of a gate falls back to 1.5 units from centre on the same
                // side, so several enemies may share that spot.
                if (posX >= _territoryPositionEnd.x - 0.4f)
                {
                    posX = centerPoint + (1.5f * sign);
                }
            }
            else
            {
                if (posX <= _territoryPositionStart.x + 0.4f)
                {
                    posX = centerPoint + (1.5f * sign);
                }
            }

            // Placed one unit below the first gate's height, at its depth.
            _posList.Add(new Vector3(posX, _territoryPositionStart.y - 1, _territoryPositionStart.z));

            sideVal = sideVal + multiplierVal;
        }

        return _posList;
    }

    /// <summary>
    /// Plays the spawn effect, creates the enemy, names it with a type prefix plus the counter,
    /// passes on IsSoulsExists and registers it in _enemiesAlive_L.
    /// </summary>
    private void SpawnEnemy(E_ENEMY_TYPE enemy, Vector3 location)
    {
        GameObject _spawnedEnemy;
        string _enemyName = string.Empty;

        // spawn FX
        Instantiate(_spawnFXPrefObj, location, _spawnFXPrefObj.transform.rotation);

        switch (enemy)
        {
            case E_ENEMY_TYPE.e_MELEE:
                _spawnedEnemy  = Instantiate(_meleePrefObj, location, _meleePrefObj.transform.rotation) as GameObject;
                _enemyName = "Melee_";
                _enemyName += enemyID;
                enemyID++;
                _spawnedEnemy.name = _enemyName;
                _spawnedEnemy.transform.GetComponent<MeleeAIManager>().IsSoulsExists = IsSoulsExists;

                // Melee and ranged AIs get the gate x values as their territory limits; the
                // bloated case sets none.
                _spawnedEnemy.transform.GetComponent<MeleeAIManager>()._territoryEndL = _territoryPositionStart.x;
                _spawnedEnemy.transform.GetComponent<MeleeAIManager>()._territoryEndR = _territoryPositionEnd.x;

                // The texture name ends in _meleeEnemyTypeID, which cycles from 1 to 5. Because it
                // is static, every EnemyManager shares it and the cycle continues across
                // territories.
                string name = "Normal_Faceless_Men_0";
                name += _meleeEnemyTypeID;
                _spawnedEnemy.transform.FindChild("Root_J").transform.renderer.material.mainTexture = Resources.Load(name) as Texture2D;

                _enemiesAlive_L.Add(_spawnedEnemy.gameObject);

                _meleeEnemyTypeID++;
                if(_meleeEnemyTypeID > 5){
                    _meleeEnemyTypeID = 1;
                }
                break;

            case E_ENEMY_TYPE.e_RANGED:
                _spawnedEnemy = Instantiate(_rangedPrefObj, location, _rangedPrefObj.transform.rotation) as GameObject;
                _enemyName = "Range_";
                _enemyName += enemyID;
                enemyID++;
                _spawnedEnemy.name = _enemyName;
                _spawnedEnemy.transform.GetComponent<AIManager>().IsSoulsExists = IsSoulsExists;
                _spawnedEnemy.transform.GetComponent<AIManager>()._territoryEndL = _territoryPositionStart.x;
                _spawnedEnemy.transform.GetComponent<AIManager>()._territoryEndR = _territoryPositionEnd.x;

                _enemiesAlive_L.Add(_spawnedEnemy.gameObject);
                break;
            case E_ENEMY_TYPE.e_BLOATED:
                _spawnedEnemy = Instantiate(_bloatedPrefObj, location, _bloatedPrefObj.transform.rotation) as GameObject;
                _enemyName = "Bloat_";

                _enemyName += enemyID;
                enemyID++;
                _spawnedEnemy.name = _enemyName;
                _spawnedEnemy.transform.GetComponent<BloatedAIManager>().IsSoulsExists = IsSoulsExists;

                _enemiesAlive_L.Add(_spawnedEnemy.gameObject);
                break;
        }
        
    }

    private Vector3 GetEnemySpawnLocation()
    {
        Vector3 position = _playerObj.transform.position;
        return position;
    }

	/// <summary>
	/// Points each living enemy left or right toward the player by the sign of the x difference, or
	/// 0 when they are level.
	/// </summary>
	public void ChangeEnemyDirAtPlayer()
	{
		for (int i = 0; i < _enemiesAlive_L.Count; i++) {
            if (_enemiesAlive_L[i] != null) {
                float AIDir;
                Vector3 _moveDir = (_playerObj.transform.position - _enemiesAlive_L[i].transform.position);
                _moveDir.Normalize();
                AIDir = _moveDir.x;
                if (AIDir > 0) {	// if player is behind ai enemy
                    AIDir = 1.0f;	//to front
                } else if (AIDir < 0) {
                    AIDir = -1.0f;	//to back
                }else{
                    AIDir = 0.0f;
                }

                string name = _enemiesAlive_L[i].name.Substring(0, 5);
                if (name == "Melee") {
                    _enemiesAlive_L[i].transform.GetComponent<MeleeAIManager>()._ai._playerMovementZ = AIDir;
                } else if (name == "Range") {
                    _enemiesAlive_L[i].transform.GetComponent<AIManager>()._ai._playerMovementZ = AIDir;
                } else if (name == "Bloat") {
                    _enemiesAlive_L[i].transform.GetComponent<BloatedAIManager>()._ai._playerMovementZ = AIDir;
                }
            }
			
		}
	}

	/// <summary>
	/// Reverses the horizontal direction of the enemy with this exact name; gate triggers call it
	/// when an enemy touches a gate.
	/// </summary>
	public void ChangeEnemyMoveDir(string enemyName)
	{
		for (int i = 0; i < _enemiesAlive_L.Count; i++) {
            if (_enemiesAlive_L[i] != null)
            {
                if (enemyName == _enemiesAlive_L[i].name)
                {
                    string name = _enemiesAlive_L[i].name.Substring(0, 5);
                    if (name == "Melee")
                    {
                        _enemiesAlive_L[i].transform.GetComponent<MeleeAIManager>()._ai._playerMovementZ *= -1;
                    }
                    else if (name == "Range")
                    {
                        _enemiesAlive_L[i].transform.GetComponent<AIManager>()._ai._playerMovementZ *= -1;
                    }
                    else if (name == "Bloat")
                    {
                        _enemiesAlive_L[i].transform.GetComponent<BloatedAIManager>()._ai._playerMovementZ *= -1;
                    }
                }
            }
		}
    }

    /// <summary>
    /// Only ranged AIs receive the in-range flag; other types are skipped.
    /// </summary>
    public void ActivateEnemyAttack(){
        for (int i = 0; i < _enemiesAlive_L.Count; i++)
        {
            if(_enemiesAlive_L[i] != null){
                string name = _enemiesAlive_L[i].name.Substring(0, 5);
                if (name == "Range")
                {
                    _enemiesAlive_L[i].transform.GetComponent<AIManager>().IsPlayerInRange = true;
                }
            }
        }
    }

    public void DeactivateEnemyAttack()
    {
        for (int i = 0; i < _enemiesAlive_L.Count; i++)
        {
            if (_enemiesAlive_L[i] != null)
            {
                string name = _enemiesAlive_L[i].name.Substring(0, 5);
                if (name == "Range")
                {
                    _enemiesAlive_L[i].transform.GetComponent<AIManager>().IsPlayerInRange = false;
                }
            }
        }
    }

    /// <summary>
    /// Builds the spawn order: all melee, then ranged, then bloated, then padding up to the total.
    /// For example, total 5 with one melee and one ranged gives melee, ranged, then three more
    /// melee, because a ranged count is set.
    /// </summary>
    private List<E_ENEMY_TYPE> GenerateEnemyList(){
    int count = _totalEnemiesCount;
        if (_totalEnemiesCount <= 0)
        {
            count = 2;
        }
        int melleCount = _meleeEnemyCount;
        int rangedCount = _rangedEnemyCount;
        int bloatCount = _bloatedEnemyCount;

        List<E_ENEMY_TYPE> _enemyTypeList = new List<E_ENEMY_TYPE>();

        for (int i = 0; i < melleCount; i++)
        {
            _enemyTypeList.Add(E_ENEMY_TYPE.e_MELEE);
        }
        for (int i = 0; i < rangedCount; i++)
        {
            _enemyTypeList.Add(E_ENEMY_TYPE.e_RANGED);
        }
        for (int i = 0; i < bloatCount; i++)
        {
            _enemyTypeList.Add(E_ENEMY_TYPE.e_BLOATED);
        }

        int arraySize = _enemyTypeList.Count;
        for (int i = 0; i < count - arraySize; i++)
        {
            if (_rangedEnemyCount > 0)
            {
                _enemyTypeList.Add(E_ENEMY_TYPE.e_MELEE);
            }else{
                // Integer Range excludes 19, so values 0 to 9 give melee and 10 to 18 give ranged,
                // which is 10 to 9 odds.
                int range = Random.Range(0, 19); // generates random no between 0 to 1
                range = range / 10;
                if (range == 0)
                {
                    _enemyTypeList.Add(E_ENEMY_TYPE.e_MELEE);
                }
                else if (range == 1)
                {
                    _enemyTypeList.Add(E_ENEMY_TYPE.e_RANGED);
                }
            }
        }

        return _enemyTypeList;
    }

    /// <summary>
    /// List entries of this nested private type are only built and read inside this class.
    /// </summary>
    enum E_ENEMY_TYPE {
        e_MELEE,
        e_RANGED,
        e_BLOATED,
    }

    static int _meleeEnemyTypeID = 1;
}
