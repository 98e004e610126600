/*
 * Drives one ranged enemy: walking inside a territory, shooting fireballs at a player in range,
 * taking damage, and dying with score, mission counters and soul pickups. Collision callbacks only
 * raise hit flags on the shared AIProperties _ai. Update then runs AIMovement and
 * SetAnimationState, which turn those flags into states through SetState, where hit damage is
 * applied. While the player's freeze skill is active, SetFreeze applies queued damage instead and
 * the enemy stands still. Update handles death once health reaches zero and destroys the object a
 * second later; AICollisionManager calls Reset and sets the walking direction.
 */
using UnityEngine;

public class AIManager : MonoBehaviour
{
    public enum E_AISTATE
    {
        e_IDLE = 0x00,
        e_WALK = 0x01,
        e_ATTACK = 0x02,
        e_REACTONRANGEATTACK = 0x03,
        e_REACTONMEELATTACK = 0x04,
        e_REACTONSPLATTACK = 0x05,
        e_DEATH = 0x06
    }
    GameObject _fireBallObj;
    [System.NonSerialized] public GameObject Soul;
    Animation _AIAnimation;
	private bool idlePlaying0;
    /// <summary>
    /// m_pState is the current state; prevState records the last state entered through SetState,
    /// and AIMovement allows shooting only when it is e_WALK.
    /// </summary>
    private E_AISTATE m_pState;
    private E_AISTATE prevState;
    public AIProperties _ai;
	private bool inputEnabled = true;
    [System.NonSerialized] public CharacterController _aiController;
	private Quaternion prevRotation;
	public bool IsAIFixed = false;
    public bool IsAIRightFaced = true;
    [System.NonSerialized] public bool IsPlayerInRange;
    //shoot
    public bool IsFired = false;
    //battle
    public float _aiHealth = 100;
    [System.NonSerialized]public bool IsAlive = true; 
    bool IsReadyToFire;
    int hitSoundID = 1;

    //SoulSpawn
    public bool IsSoulsExists = true;
	SoundHandler _soundHandlerInst;
	GameObject _playerObj;
	PlayerManager _playerMgrScript;
	/// <summary>
	/// _toggleFreeze and _toggleMoveFreeze remember that animation was stopped, so it resumes once
	/// when the freeze ends rather than every frame.
	/// </summary>
	bool _toggleFreeze = false;
	string _freezeTextureStr;
	string _normalTextureStr;
	/// <summary>
	/// World x limits of the walking range, assigned from outside; Update turns the enemy back past
	/// either one. Both stay 0 if never assigned.
	/// </summary>
	[System.NonSerialized]public float _territoryEndL;
	[System.NonSerialized]public float _territoryEndR;
	bool _toggleMoveFreeze;
    // Use this for initialization
    void Start()
    {
        // Starting health comes from _rangedAI_Stats_D[0], the same value Reset restores.
        Soul = Resources.Load("SoulPref") as GameObject;
        _fireBallObj = Resources.Load("FireBallPref") as GameObject;
		_playerObj = GlobalVariables._instance.GetPlayerReference();
		_playerMgrScript = _playerObj.transform.GetComponent<PlayerManager>();
		_aiController = GetComponent<CharacterController>();
		_AIAnimation = GetComponent<Animation>();
        _aiHealth = StatsManager._instance._rangedAI_Stats_D[0];
        // A free-walking enemy starts in the direction given by IsAIRightFaced: true gives 1,
        // false gives -1.
        if (IsAIFixed == false)
        {
            _AIAnimation.Play("AiWalk_01");
            prevState = E_AISTATE.e_WALK;
            if (IsAIRightFaced == true)
            {
                _ai._playerMovementZ = 1;
            }
            else
            {
                _ai._playerMovementZ = -1;

            }
        }
        else
        {
            _AIAnimation.Play("AiWalk_01");
        }
        _aiController.height = 1.75f;
        _aiController.center = new Vector3(0, 0.9f, 0.1f);
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		_freezeTextureStr = "Normal_Faceless_Men_stachu";
		_normalTextureStr = "Ai 1";
    }
    /// <summary>
    /// Restores health, the walk animation and every hit and death flag; m_pState keeps its value.
    /// </summary>
    public void Reset()
    {
        _aiHealth = StatsManager._instance._rangedAI_Stats_D[0];
        IsAlive = true;
        _AIAnimation.Play("AiWalk_01");
        prevState = E_AISTATE.e_WALK;
        _ai.IsMeelAttacked = false;
        _ai.IsRangeAttacked = false;
        _ai.IsSplAttacked = false;
        IsPlayerInRange = false;
        _ai.IsLifeOver = false;
    }
    // Update is called once per frame
    void Update()
    {
        // A global freeze stops animation and skips all other logic, including the z clamp at the
        // end.
        if(GlobalVariables._instance.IsInGameFreeze == true)
        {
            _AIAnimation.Stop();
            _toggleMoveFreeze = true;
            return;
        }
        else
        {
            if(_toggleMoveFreeze == true)
            {
                _toggleMoveFreeze = false;
                _AIAnimation.Play();
            }
        }
        
        // Game over, hold or pause leave the animation running but stop all logic.
        if(GlobalVariables._instance.IsGameOver == true || GlobalVariables._instance.IsGameOnHold == true || GlobalVariables._instance.IsGamePaused == true)
        {
            return;
        }
        
        // Runs once until Reset: the same frame clears IsAlive, so the condition cannot hold
        // again.
        if (_aiHealth <= 0 && _ai.IsLifeOver == false && IsAlive == true)
        {
            StatsManager._instance._scoreAtGame += 10;
            // The model under Root_J is hidden and the controller disabled so the dead enemy
            // neither shows nor collides while the death effect plays; DestroyObj removes the
            // object one second later.
            gameObject.transform.FindChild("Root_J").gameObject.SetActiveRecursively(false);
            SetSoul();
		    gameObject.transform.GetComponent<CharacterController>().enabled = false;
            GameObject _deathFXObj = Resources.Load("DeathFX_Pref") as GameObject;
			Vector3 _nodePos = transform.FindChild("FX_Node").transform.position;
            Instantiate(_deathFXObj, _nodePos, _deathFXObj.transform.rotation);
            _ai.IsLifeOver = true;
            IsAlive = false;
            StatsManager._instance._enemiesKilledAtLevel++;
            // Each listed starting mission number increments the kill counter this code pairs with
            // it.
            if (MissionManager._instance._startingMission == 1)
            {
                MissionManager._instance._m1EnemiesKilledAtGame++;
            }
            if (MissionManager._instance._startingMission == 4)
            {
                MissionManager._instance._m4EnemiesKilledAtGame++;
            }
            if (MissionManager._instance._startingMission == 16)
            {
                MissionManager._instance._m16EnemiesKilledAtGame++;
            }
            
            Invoke("DestroyObj",1f);
            return;
        }
        else
        {
			// While the player's freeze skill is active the enemy neither moves nor changes state;
			// hits are applied in SetFreeze instead.
			if(_playerMgrScript.IsPlayerFreezeActive == true)
			{
				SetFreeze();
			}
			else
			{
				if(_toggleFreeze == true)
				{
					_toggleFreeze = false;
					_AIAnimation.Play();
				}
				// Territory check before moving: past _territoryEndR the direction becomes -1,
				// below _territoryEndL it becomes 1; with limits -5 and 5 an enemy at x 5.1 turns
				// left.
				if(transform.position.x > _territoryEndR)
				{
					_ai._playerMovementZ = -1;
				}
				if(transform.position.x < _territoryEndL)
				{
					_ai._playerMovementZ = 1;
				}
				AIMovement();
            		SetAnimationState();
			}
        }
        // Keeps the enemy at z 0 after every processed frame, whatever Move or collisions did to
        // z.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
	/// <summary>
	/// Applies damage from hits taken while frozen, because SetAnimationState, which normally does
	/// so through SetState, is not running. The first frozen frame stops animation and sets
	/// m_pState to e_IDLE directly, so the later SetState(e_WALK) is not skipped by its same-state
	/// check. Hits here play no reaction or sound, and special hits stay queued.
	/// </summary>
	void SetFreeze()
	{
		if(_toggleFreeze == false)
		{
			_AIAnimation.Stop();
			_toggleFreeze = true;
            m_pState = E_AISTATE.e_IDLE;
		}
		if(_ai.IsMeelAttacked == true)
		{
			if(StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
			{
				// The health > 0 guard only stops subtraction once the enemy is already dead; one
				// hit can still go below zero, e.g. 20 health and 30 damage leave -10.
				if (_aiHealth > 0)
				{
			        _aiHealth -= StatsManager._instance._meleeWeaponDamage_D[1];
				}
				// Life steal heals the player by half the weapon damage; the total is then capped
				// at _playerHealthUpgrades_D for the current upgrade level.
				if (_playerMgrScript.IsPlayerLifeStealActive)
				{
					GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[1] / 2;
				}
			}
			else
			{
				if (_aiHealth > 0)
				{
			        _aiHealth -= StatsManager._instance._meleeWeaponDamage_D[0];
				}
				if (_playerMgrScript.IsPlayerLifeStealActive)
				{
					GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[0] / 2;
				}
			}
            if (_aiHealth <= 0)
            {
                if (MissionManager._instance._startingMission == 4)
                {
                    MissionManager._instance._m5EnemiesKillWithMeleeAtGame += 1;
                }
                
            }
			int maxHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];//getmax health
            if (GlobalVariables._instance._playerHealth > maxHealth)
            {
                GlobalVariables._instance._playerHealth = maxHealth;
            }
			_ai.IsMeelAttacked = false;
		}
				
		// Damage depends on the current ranged weapon: pistol uses index 0, assault rifle 1,
		// shotgun 2 of _rangeWeaponDamage_D; any other weapon deals nothing here, but the flag is
		// still cleared.
		if(_ai.IsRangeAttacked == true)
		{
            //gun types
            if( StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL )
            {
                if (_aiHealth > 0)
                {
                   _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[0];
                }
                if (_aiHealth <= 0)
                {
                    if (MissionManager._instance._startingMission == 7)
                    {
                        MissionManager._instance._m9RangedEnemyKillWithPistolAtGame += 1;
                    }
                    
                }

            }
            else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
            {
                if (_aiHealth > 0)
                {
                    _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[1];
                }
                if (_aiHealth <= 0)
                {
                    if (MissionManager._instance._startingMission == 10)
                    {
                        MissionManager._instance._m10EnemiesKillWithAssaultRifleAtGame += 1;
                    }
                    if (MissionManager._instance._startingMission == 22)
                    {
                        MissionManager._instance._m22EnemiesKillWithAssaultRifleAtGame += 1;
                    }
                    
                }
            }
            else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
            {
                if (_aiHealth > 0)
                {
                    _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[2];
                }
                if (_aiHealth <= 0)
                {
                    if (MissionManager._instance._startingMission == 16)
                    {
                        MissionManager._instance._m18EnemiesKillWithShotGunAtGame += 1;
                    }
                    
                }
            }

            _ai.IsRangeAttacked = false;
		}
	}
    public void SetPrevState(E_AISTATE state)
    {
        prevState = state;
    }
    /// <summary>
    /// Returns when the state is unchanged, so a case's animation and damage run only on entering
    /// it; OnTriggerEnter resets m_pState to e_WALK on a repeated hit so the next call re-enters
    /// the reaction and deals damage again.
    /// </summary>
    public void SetState(E_AISTATE state)
    {
        if (m_pState == state) return;

            m_pState = state;
        if (_AIAnimation)
        {
            switch (m_pState)
            {
                case E_AISTATE.e_IDLE:
                    _AIAnimation.CrossFade("AiWalk_01", 0.15f, PlayMode.StopAll);
                    prevState = E_AISTATE.e_IDLE;
                    break;
                case E_AISTATE.e_WALK:
                    _AIAnimation.CrossFade("AiWalk_01");
                    prevState = E_AISTATE.e_WALK;
                    break;
                // While IsReadyToFire is false the ready pose plays; when true, the shoot pose
                // plays and FireOn launches a fireball. SetAnimationState flips the flag and drops
                // m_pState to e_IDLE each time an animation ends, letting this case run again.
                case E_AISTATE.e_ATTACK:
                    _AIAnimation.Stop();
                    if (IsReadyToFire == false)
                    {
                        _AIAnimation.Blend("Ai_FireAttack_ready");
                    }
                    else
                    {
                        _AIAnimation.Blend("Ai_FireAttack_shoot");
                        FireOn();
                    }
                    prevState = E_AISTATE.e_ATTACK;
                    break;
                // Uses the same weapon indices and mission counters as SetFreeze, applied once per
                // entry into this state.
                case E_AISTATE.e_REACTONRANGEATTACK:
                    _AIAnimation.Stop();
                    _AIAnimation.Blend("AiBulletGetHit_01");
                    prevState = E_AISTATE.e_REACTONRANGEATTACK;
                    //gun types
                    if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
                    {
                        if (_aiHealth > 0)
                        {
                            _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[0];
                        }
                        if (_aiHealth <= 0)
                        {
                            if (MissionManager._instance._startingMission == 7)
                            {
                                MissionManager._instance._m9RangedEnemyKillWithPistolAtGame += 1;
                            }

                        }
                    }
                    else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
                    {
                        if (_aiHealth > 0)
                        {
                            _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[1];
                        }
                        if (_aiHealth <= 0)
                        {
                            if (MissionManager._instance._startingMission == 10)
                            {
                                MissionManager._instance._m10EnemiesKillWithAssaultRifleAtGame += 1;
                            }
                            if (MissionManager._instance._startingMission == 22)
                            {
                                MissionManager._instance._m22EnemiesKillWithAssaultRifleAtGame += 1;
                            }

                        }

                    }
                    else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
                    {
                        if (_aiHealth > 0)
                        {
                            _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[2];
                        }
                        if (_aiHealth <= 0)
                        {
                            if (MissionManager._instance._startingMission == 16)
                            {
                                MissionManager._instance._m18EnemiesKillWithShotGunAtGame += 1;
                            }
                            
                        }
                    }
                    break;
                case E_AISTATE.e_REACTONMEELATTACK:
                    _AIAnimation.Stop();
                    _AIAnimation.Blend("AiMeliGetHIt_01");
                    prevState = E_AISTATE.e_REACTONMEELATTACK;
                    if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
                    {
                        if (_aiHealth > 0)
                        {
                            _aiHealth -= StatsManager._instance._meleeWeaponDamage_D[1];
                        }
						// With life steal the heal sound replaces the bat hit sound.
						if(_playerMgrScript.IsPlayerLifeStealActive == true)
						{
							_soundHandlerInst.Play("healthsucker_1");
							GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[1] / 2;
						}
						else
						{
	                        //Bat sound
	                        string hitSound = "baseballhit_";
	                        // hitSoundID cycles 1, 2, 3, 1, so successive bat hits play
	                        // baseballhit_1, baseballhit_2, baseballhit_3 and start over.
	                        hitSound += hitSoundID;

	                        _soundHandlerInst.Play(hitSound);

	                        hitSoundID += 1;
	                        if (hitSoundID > 3)
	                        {
	                            hitSoundID = 1;
	                        }
						}
                    }
                    else
                    {
                        if (_aiHealth > 0)
                        {
                            _aiHealth -= StatsManager._instance._meleeWeaponDamage_D[0];
                        }
						if(_playerMgrScript.IsPlayerLifeStealActive == true)
						{
							_soundHandlerInst.Play("healthsucker_1");
							GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[0] / 2;
						}
						else
						{
							_soundHandlerInst.Play("Sword_Hit");
						}
                    }
                    if (_aiHealth <= 0)
                    {
                        if (MissionManager._instance._startingMission == 4)
                        {
                            MissionManager._instance._m5EnemiesKillWithMeleeAtGame += 1;
                        }

                    }
					int maxHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];//getmax health
                    if (GlobalVariables._instance._playerHealth > maxHealth)
                    {
                        GlobalVariables._instance._playerHealth = maxHealth;
                    }
                    break;
                // This case only plays a reaction; special attack damage comes from
                // SetSplSkillDamage.
                case E_AISTATE.e_REACTONSPLATTACK:
                    _AIAnimation.Stop();
                    _AIAnimation.Blend("AiBulletGetHit_01");
                    prevState = E_AISTATE.e_REACTONSPLATTACK;
                    break;
                case E_AISTATE.e_DEATH:
                    _AIAnimation.Stop();
                    _AIAnimation.Blend("Ai_Death_02");
                    prevState = E_AISTATE.e_DEATH;
                    break;
            }
        }
    }
    private string ColliderLayerName(Collider coll)
    {
        return LayerMask.LayerToName(coll.gameObject.layer);
    }
    /// <summary>
    /// Called when Move touches a collider: bullet and sword layers raise the same hit flags as
    /// trigger contacts, and touching an object tagged T_AI negates this enemy's walking direction.
    /// </summary>
    void OnControllerColliderHit (ControllerColliderHit hit)
    {
        string curLayerName = LayerMask.LayerToName(hit.collider.gameObject.layer);
        switch (curLayerName)
        {
            case "Bullet_L":
                _ai.IsRangeAttacked = true;
                break;
            case "Sword_L":
                _ai.IsMeelAttacked = true;
                break;
        }
        if (hit.gameObject.tag == "T_AI")
        {
            _ai._playerMovementZ *= -1; 
        }
        

    }

    void OnTriggerEnter(Collider coll)
    {
        // Contacts after death are ignored, so a dying enemy gets no more hits, blood or bullet
        // removal.
        if (_ai.IsLifeOver == true || IsAlive == false || _aiHealth <= 0)
        {
            return;
        }
        string curLayerName = LayerMask.LayerToName(coll.gameObject.layer);

        switch (curLayerName)
        {
            case "Bullet_L":

                // A hit clears IsPlayerInRange so the enemy stops shooting while reacting;
                // SetAnimationState sets it true again when the reaction animation ends.
                IsPlayerInRange = false;
                _ai.IsRangeAttacked = true;

                if (m_pState == E_AISTATE.e_REACTONRANGEATTACK)
                {
                    m_pState = E_AISTATE.e_WALK;
                }

                GameObject _aiBlood = Resources.Load("AIBloodPref") as GameObject;
                Vector3 _aiBloodPos = new Vector3(transform.position.x, transform.position.y + 1.4f, transform.position.z - 0.2f);
                Instantiate(_aiBlood, _aiBloodPos, _aiBlood.transform.rotation);

                // The bullet is destroyed on contact, so one bullet registers one hit.
                Object.Destroy(coll.gameObject);

                break;

            case "Sword_L":

                // Sword and bat contacts count only while the player is in a melee attack.
                if (_playerMgrScript.IsplayerMeelAttacking == true)
                {
                    IsPlayerInRange = false;
                    _ai.IsMeelAttacked = true;

                    if (m_pState == E_AISTATE.e_REACTONMEELATTACK)
                    {
                        m_pState = E_AISTATE.e_WALK;
                    }



                    GameObject _aiMeleBlood = Resources.Load("AIBloodPref") as GameObject;
                    Vector3 _aiMeleBloodPos = new Vector3(transform.position.x + 0.2f, transform.position.y + 1.8f, transform.position.z);
                    Instantiate(_aiMeleBlood, _aiMeleBloodPos, _aiMeleBlood.transform.rotation);
                }

                break;

            case "Bat_L":
                if (_playerMgrScript.IsplayerMeelAttacking == true)
                {
                    IsPlayerInRange = false;
                    _ai.IsMeelAttacked = true;

                    if (m_pState == E_AISTATE.e_REACTONMEELATTACK)
                    {
                        m_pState = E_AISTATE.e_WALK;
                    }



                    GameObject _aiMeleBlood = Resources.Load("AIBloodPref") as GameObject;
					Vector3 _nodePos = transform.FindChild("FX_Node").transform.position;
                    Instantiate(_aiMeleBlood, _nodePos, _aiMeleBlood.transform.rotation);
                }

                break;

            case "Spikes_L":

                _ai.IsSplAttacked = true;
                
                break;

            case "Thunder_L":

                // Thunder is checked 0.25 seconds later in SetThunder and only queues a special
                // hit if the thunder skill is still active then.
                Invoke("SetThunder", 0.25f);

                break;
        }
    }
    public void SetThunder()
    {
        if (_playerMgrScript.IsPlayerThunderActive == true)
        {

            GameObject _thunderObj = Resources.Load("Thunder_Fx") as GameObject;
            Vector3 _thunderPos = new Vector3(transform.position.x - 0.5f, transform.position.y + 1.4f, transform.position.z);
            Instantiate(_thunderObj, _thunderPos, _thunderObj.transform.rotation);

            //Thunder sound
            _soundHandlerInst.Play("thunder_1");

            _ai.IsSplAttacked = true;
        }
    }
    /// <summary>
    /// Applies one queued special hit from SetAnimationState: spikes win over thunder when both are
    /// active. Unlike weapon hits, there is no guard for health already at or below zero.
    /// </summary>
    public void SetSplSkillDamage()
    {
        if (_playerMgrScript.IsPlayerSpikesActive == true)
        {

            _aiHealth -= StatsManager._instance._splSkillSpikeProperties_D[0];
            if (_aiHealth <= 0)
            {
                if (MissionManager._instance._startingMission == 19)
                {
                    MissionManager._instance._m20EnemiesKillWithSplSkillAtGame += 1;
                }
            }

        }
        else if (_playerMgrScript.IsPlayerThunderActive == true)
        {

            _aiHealth -= StatsManager._instance._splSkillThunderProperties_D[0];
            if (_aiHealth <= 0)
            {
                if (MissionManager._instance._startingMission == 19)
                {
                    MissionManager._instance._m20EnemiesKillWithSplSkillAtGame += 1;
                }

            }
        }
    }
    public bool IsState(E_AISTATE state)
    {
        return m_pState == state;
    }
    /// <summary>
    /// Direction and speed are recalculated only while grounded; gravity keeps accumulating in
    /// moveDirection.y until a grounded, non-shooting frame rebuilds the vector with y 0.
    /// </summary>
    private void AIMovement()
    {
        if (_ai.IsLifeOver == false && IsAlive == true)
        {
            if (_aiController.isGrounded)
            {
                bool isShooting = false;
                // Shooting needs the player in range, no pending hit and e_WALK as the last
                // entered state; otherwise canShoot is cleared.
                if (IsPlayerInRange == true && _ai.IsSplAttacked == false && _ai.IsMeelAttacked == false && _ai.IsRangeAttacked == false)
                {
                    if (prevState == E_AISTATE.e_WALK)
                    {
                        isShooting = true;

                        _ai.canShoot = true;
                    }
                    
                    
                }
                else
                {
                    isShooting = false;
                    
                    _ai.canShoot = false;
                }
                if (isShooting == false)
                {
                    // Faces along x and scales by speed: direction 1 and speed 0.25 give (0.25, 0,
                    // 0), which the doubled Move below turns into 0.5 units per second.
                    _ai.moveDirection = new Vector3(_ai._playerMovementZ, 0, 0);
                    transform.LookAt(transform.position + _ai.moveDirection);
                    _ai.moveDirection *= _ai.playerMovementSpeed;

                }
                // Speed is set after being used, so it applies from the next frame: in range the
                // enemy stops, out of range it walks at 0.25.
                if (IsPlayerInRange == true)
                {
                    _ai.playerMovementSpeed = 0;
                }
                else
                {
                    _ai.playerMovementSpeed = 0.25f;
                }
            }
            _ai.moveDirection.y -= _ai.gravity * Time.deltaTime;
            _aiController.Move(_ai.moveDirection * Time.deltaTime * 2);
        }
    }
    /// <summary>
    /// Spawns a fireball at the FireBallSpawn child, turned 180 degrees about y, and ignores its
    /// collision with this enemy so it cannot hit its shooter.
    /// </summary>
    private void FireOn()
    {
        _soundHandlerInst.Play("Fireball");
        
        GameObject _actFireball;
        Vector3 _spawnPos = transform.FindChild("FireBallSpawn").transform.position;
        _actFireball = (GameObject)Instantiate(_fireBallObj, _spawnPos, Quaternion.identity);
        _actFireball.GetComponent<FireBallmanager>().isPlayer = true;
		_actFireball.transform.Rotate(new Vector3(0, 1, 0) , 180);
        Physics.IgnoreCollision(_actFireball.collider, gameObject.collider);
    }
    /// <summary>
    /// Drops _rangedAI_Stats_D[2] souls at FX_Node, recording one angle per soul in
    /// GlobalVariables._angle. The step uses integer division: 3 souls give 120, 240, 360; 7 give
    /// steps of 51 up to 357. A count of 0 skips the loop. Unity's random generator is reseeded
    /// from clock ticks first.
    /// </summary>
    private void SetSoul()
    {
        if (IsSoulsExists == false)
        {
            return;
        }
		Vector3 soulSpawnPos = transform.FindChild("FX_Node").transform.position;
		GlobalVariables._instance.SetSoulSpawnLocation(soulSpawnPos);
        Random.seed = (int)System.DateTime.Now.Ticks;
        int _count = StatsManager._instance._rangedAI_Stats_D[2];
        float _totAngle = 0;
        for (int i = 0; i < _count; i++)
        {
            _totAngle = _totAngle + (360 / _count);
            GlobalVariables._instance._angle.Add(_totAngle);
			GameObject _actSoul = (GameObject)Instantiate(Soul, soulSpawnPos, Quaternion.identity);
			_actSoul.transform.Rotate(new Vector3(0, 1, 0) , 180);
            Physics.IgnoreCollision(_actSoul.collider, gameObject.collider);
        }

    }
    /// <summary>
    /// Picks one branch per frame by priority: moving, shooting, melee hit, ranged hit, special
    /// hit, life over, then default walking. Hit reactions last until their animation stops
    /// playing, then clear their flag.
    /// </summary>
    private void SetAnimationState()
    {
        if (_ai.isMoving == true && _ai.canJump == false)
        {
            if ((m_pState == E_AISTATE.e_ATTACK) && (!_AIAnimation.isPlaying))
            {
                SetState(E_AISTATE.e_WALK);
            }
            if (m_pState != E_AISTATE.e_ATTACK)
            {
                SetState(E_AISTATE.e_WALK);
            }
        }
        else if (_ai.canShoot)
        {
            SetState(E_AISTATE.e_ATTACK);
            // When an attack animation ends, m_pState drops to e_IDLE and IsReadyToFire flips, so
            // the next SetState(e_ATTACK) runs again: ready, shoot, ready, shoot.
            if (!_AIAnimation.isPlaying)
            {
                if (IsReadyToFire == false)
                {
                    m_pState = E_AISTATE.e_IDLE;
                    IsReadyToFire = true;
                }
                else
                {
                    m_pState = E_AISTATE.e_IDLE;
                    IsReadyToFire = false;
                }
            }
            if (IsPlayerInRange == false)
            {
                _ai.canShoot = false;
            }
        }
        else if (_ai.IsMeelAttacked)
        {
            SetState(E_AISTATE.e_REACTONMEELATTACK);
            if (!_AIAnimation.isPlaying)
            {
                IsPlayerInRange = true;
                _ai.IsMeelAttacked = false;
            }
        }
        else if (_ai.IsRangeAttacked)
        {
            SetState(E_AISTATE.e_REACTONRANGEATTACK);
            if (!_AIAnimation.isPlaying)
            {
                IsPlayerInRange = true;
                _ai.IsRangeAttacked = false;
            }
        }
        else if (_ai.IsSplAttacked)
        {
            SetSplSkillDamage();
            _ai.IsSplAttacked = false;
            
        }
        else if (_ai.IsLifeOver)
        {
            _ai.IsLifeOver = false;
        }
        else
        {
            _ai.canJump = false;
            if (IsAIFixed == true)
            {
                if ((m_pState == E_AISTATE.e_ATTACK) && (!_AIAnimation.isPlaying))
                    {
                        SetState(E_AISTATE.e_WALK);
                    }
                    if (m_pState != E_AISTATE.e_ATTACK)
                    {
                        SetState(E_AISTATE.e_WALK);
                    }
            }
            else
            {
                SetState(E_AISTATE.e_WALK);
            }
        }
    }
    /// <summary>
    /// Scheduled by Update one second after death.
    /// </summary>
    private void DestroyObj()
    {
        Object.Destroy(this.gameObject);
    }
}
