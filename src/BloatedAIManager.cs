/*
 * Runs one suicide-bomber enemy each frame. Update checks the global freeze and pause flags,
 * handles death once (souls, effects, kill counters, delayed destroy), and otherwise runs
 * AIMovement and then SetAnimationState. The collision callbacks either subtract health directly
 * or set hit flags on the shared `_ai` properties. SetAnimationState reads those flags in a fixed
 * priority order and calls SetState, which plays the animation and, for reaction states, applies
 * weapon damage. Once the player is in range, the enemy switches to attack; when the blast
 * animation ends it explodes within 8 units, or otherwise just vanishes.
 */
using UnityEngine;
using System;

public class BloatedAIManager : MonoBehaviour
{
	bool inputEnabled = true;

    /// <summary>
    /// Values passed to SetState; each case there picks the animation and, for the reaction states,
    /// applies the damage.
    /// </summary>
    public enum E_AISTATE
    {
        e_IDLE         = 0,
        e_WALK         = 1,
        e_ATTACK       = 2,
        e_REACTONRANGEATTACK = 3,
        e_REACTONMEELATTACK = 4,
        e_REACTONSPLATTACK  = 5,
        e_DEATH        = 6
    };
    

    [System.NonSerialized]
    public GameObject Soul;

    private Animation _AIAnimation;
    private bool idlePlaying0 = false;

    /// <summary>
    /// Current state. SetState returns early when asked for it again, so a state's animation and
    /// damage run only on entry.
    /// </summary>
    private E_AISTATE m_pState;
	/// <summary>
	/// Last state entered. AIMovement only latches attack mode while this equals e_WALK.
	/// </summary>
	private E_AISTATE prevState;

    /// <summary>
    /// Shared movement and hit flags: the collision callbacks set the flags, and SetAnimationState
    /// consumes them.
    /// </summary>
    public BloatedAIProperties _ai;

	[System.NonSerialized]
	public CharacterController _aiController;

	private Quaternion prevRotation;

	/// <summary>
	/// When true, Start leaves `_playerMovementZ` as set, and SetAnimationState's default branch
	/// lets a running attack animation finish before walking.
	/// </summary>
	public bool IsAIFixed = false;
	/// <summary>
	/// Chooses the starting walk direction along x: +1 when true, -1 when false.
	/// </summary>
	public bool IsAIRightFaced = true;
	[System.NonSerialized]
	public bool IsPlayerInRange = false;

	private SoundHandler _soundHandlerInst;
	
	private GameObject _playerObj;
	private PlayerManager _playerMgrScript;


	/// <summary>
	/// Overwritten in Start with entry 0 of the bloated AI stats table.
	/// </summary>
	public float _aiHealth = 100f;
	
	[System.NonSerialized]
	public bool IsAlive = true;

	/// <summary>
	/// Cycles 1, 2, 3 to pick the sound names baseballhit_1 to baseballhit_3.
	/// </summary>
	private int hitSoundID = 1;

	public bool IsSoulsExists = true;

    /// <summary>
    /// Remembers that SetFreeze stopped the animation, so Update restarts it exactly once when the
    /// freeze ends.
    /// </summary>
    private bool _toggleFreeze = false;
    private string _freezeTextureStr;
    private string _normalTextureStr;

	public bool IsBloatedAIExploded = false;
    /// <summary>
    /// Once set it stays set, because AIMovement's range test includes this flag; the enemy then
    /// stops steering.
    /// </summary>
    private bool IsOnAttackMode = false;
    /// <summary>
    /// Same resume-once role for the global in-game freeze handled at the top of Update.
    /// </summary>
    private bool _toggleMoveFreeze = false;

    void Start()
    {
        Soul = Resources.Load("SoulPref") as GameObject;
        _playerObj = GlobalVariables._instance.GetPlayerReference();
        _playerMgrScript = _playerObj.transform.GetComponent<PlayerManager>();
        _aiController = GetComponent<CharacterController>();
        _AIAnimation = GetComponent<Animation>();
		_aiHealth =	StatsManager._instance._bloatedAI_Stats_D[0];
		// Both branches start the run animation, but only a non-fixed enemy sets prevState to
		// e_WALK and a direction. A fixed one keeps prevState at e_IDLE until SetState first
		// enters e_WALK.
		if (!IsAIFixed)
		{
			_AIAnimation.Play("B_Run_01");
			prevState = E_AISTATE.e_WALK;
			if (IsAIRightFaced)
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
			_AIAnimation.Play("B_Run_01");
		}

		
		// Forces the controller shape in code, replacing whatever the inspector holds.
		_aiController.height = 1.75f;
		_aiController.center = new Vector3(0f, 0.9f, 0.1f);

		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
        _freezeTextureStr = "Normal_Faceless_Men_stachu";
        _normalTextureStr = "Ai 1";
    }
	


    void Update()
    {
        // A global freeze skips everything, death handling included, until it lifts.
        if (GlobalVariables._instance.IsInGameFreeze)
        {
            _AIAnimation.Stop();
            _toggleMoveFreeze = true;
            return;
        }
        else if(_toggleMoveFreeze)
        {
            _toggleMoveFreeze = false;
            _AIAnimation.Play();
        }

		// These states freeze logic without stopping the animation.
		if (GlobalVariables._instance.IsGameOver || GlobalVariables._instance.IsGameOnHold || GlobalVariables._instance.IsGamePaused)
		{
			return;
		}

		// Runs once: after the first pass IsAlive and IsLifeOver block it. A bomber that has
		// entered attack already has IsAlive false, so it never takes this path.
		if (_aiHealth <= 0f && !_ai.IsLifeOver && IsAlive)
		{


            // Hides the Root_J subtree and disables the controller so the corpse no longer moves
            // or collides, while the effects play out.
            this.gameObject.transform.FindChild("Root_J").gameObject.SetActiveRecursively(false);
            SetSoul();
			this.gameObject.transform.GetComponent<CharacterController>().enabled = false;
			GameObject _aideathfx = Resources.Load("DeathFX_Pref") as GameObject;
			Vector3 aiImpact_location = this.transform.FindChild("FX_Node").transform.position;
			Instantiate(_aideathfx, aiImpact_location, _aideathfx.transform.rotation);
			_ai.IsLifeOver = true;
			IsAlive = false;
			StatsManager._instance._enemiesKilledAtLevel++;
            // Per-mission kill counters, keyed by the starting mission number.
            if (MissionManager._instance._startingMission == 1)
            {
                MissionManager._instance._m1EnemiesKilledAtGame++;
            }
            else if (MissionManager._instance._startingMission == 4)
            {
                MissionManager._instance._m4EnemiesKilledAtGame++;
            }
            else if (MissionManager._instance._startingMission == 16)
            {
                MissionManager._instance._m16EnemiesKilledAtGame++;
            }
			// Invoke resolves the method by name; renaming DestroyObj breaks this silently.
			Invoke("DestroyObj", 1f);
		}
		else
		{
			// Pins z to 0 so the enemy stays on the play lane.
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
			// While the player's freeze skill is active, the enemy neither moves nor changes
			// state.
			if (_playerMgrScript.IsPlayerFreezeActive)
			{
				SetFreeze();
			}
			else
			{
				if (_toggleFreeze)
				{
					_AIAnimation.Play();
					_toggleFreeze = false;
				}
				AIMovement();
				SetAnimationState();
			}
		}
    }

    /// <summary>
    /// On the first frozen frame only: stops the animation and writes m_pState directly, without
    /// calling SetState, so the later SetState(e_WALK) is not skipped as a duplicate and replays
    /// the run animation.
    /// </summary>
    private void SetFreeze()
	{
		if (!_toggleFreeze)
		{
            _AIAnimation.Stop();
            _toggleFreeze = true;
			m_pState = E_AISTATE.e_IDLE;
			GlobalVariables._instance.IsCameraNeedToShake = false;
		}
	}
	
	/// <summary>
	/// Lets outside code change prevState, which decides whether AIMovement can latch attack mode.
	/// </summary>
	public void SetPrevState(E_AISTATE state)
    {
    	prevState = state;
	}
	
	public void SetState(E_AISTATE state) 
	{
        // Example: while `_ai.IsRangeAttacked` stays set, SetAnimationState calls
        // SetState(e_REACTONRANGEATTACK) every frame, but only the first call subtracts damage.
        if (m_pState == state)
            return;
        
		m_pState = state;
        
		// Without an Animation component the state still changes, but no animation, damage or side
		// effect of the cases below happens.
		if(_AIAnimation)
		{
			switch (m_pState) 
			{
			case E_AISTATE.e_IDLE: 
				_AIAnimation.CrossFade("B_Run_01", 0.15f, PlayMode.StopAll);
				prevState = E_AISTATE.e_IDLE;
				break;
				
			case E_AISTATE.e_WALK: 
				_AIAnimation.CrossFade("B_Run_01");
				
				prevState = E_AISTATE.e_WALK;
				break;
				
			// Entering attack clears IsAlive and sets IsLifeOver. From then on, OnTriggerEnter
			// ignores hits, AIMovement stops moving, and the looping fuse sound plays until
			// SetAnimationState resolves the blast.
			case E_AISTATE.e_ATTACK: 
				_AIAnimation.Stop();
				_AIAnimation.Blend("B_Blast_05");
				
				prevState = E_AISTATE.e_ATTACK;
				_soundHandlerInst.Play("suicidebomber_1_loop");
				IsAlive = false;
				_ai.IsLifeOver = true;
				GlobalVariables._instance.IsCameraNeedToShake = false;
				break;
				

			// Controller hits reach damage only through here. The damage entry follows the
			// player's current ranged weapon, and health is reduced only while still positive.
			case E_AISTATE.e_REACTONRANGEATTACK: 
				_AIAnimation.Stop();
				_AIAnimation.Blend("B_Reaction_01");
				prevState = E_AISTATE.e_REACTONRANGEATTACK;

				
				if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
				{
					if (_aiHealth > 0)
					{
						_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[(int)StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL];
					}
				}
				else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
				{
					if (_aiHealth > 0)
					{
						_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[(int)StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE];
					}
					if (_aiHealth <= 0)
					{
                        if (MissionManager._instance._startingMission == 10)
                        {
					       MissionManager._instance._m10EnemiesKillWithAssaultRifleAtGame++;
                        }
                        else if (MissionManager._instance._startingMission == 22)
                        {
                            MissionManager._instance._m22EnemiesKillWithAssaultRifleAtGame++;
                        }
					}
				}
				else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
				{
                    if (_aiHealth > 0)
                    {
                        _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[(int)StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN];
                    }
					if (_aiHealth <= 0)
					{
                        if (MissionManager._instance._startingMission == 16)
                        {
                            MissionManager._instance._m18EnemiesKillWithShotGunAtGame++;
                        }
					}
				}
				break;
				
			// Any melee weapon other than the baseball bat uses the sword's damage entry.
			case E_AISTATE.e_REACTONMEELATTACK: 
				_AIAnimation.Stop();
				_AIAnimation.Blend("B_Reaction_01");
				prevState = E_AISTATE.e_REACTONMEELATTACK;

				
				if (StatsManager._instance._playerMeleeWeapon != StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
				{
					if (_aiHealth > 0)
					{
						_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_SWORD];
					}
					// Life steal heals by half the damage entry: for example, an entry of 30 heals
					// 15.
					if (_playerMgrScript.IsPlayerLifeStealActive)
					{
						_soundHandlerInst.Play("healthsucker_1");
						GlobalVariables._instance._playerHealth +=
							StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_SWORD] / 2;
					}
					else
					{
                        _soundHandlerInst.Play("Sword_Hit");
					}
				}
				else
				{
					if (_aiHealth > 0)
					{
						_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT];
					}
					if (_playerMgrScript.IsPlayerLifeStealActive)
					{
						_soundHandlerInst.Play("healthsucker_1");
						GlobalVariables._instance._playerHealth +=
							StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT] / 2;
					}
					else
					{
						string soundId = "baseballhit_";
						soundId += hitSoundID;
						_soundHandlerInst.Play(soundId);
						// Advances the hit sound: 1 → 2 → 3 → back to 1.
						hitSoundID++;
						if (hitSoundID > 3)
						{
							hitSoundID = 1;
						}
					}
				}
				
				if (_aiHealth <= 0)
				{
                    if (MissionManager._instance._startingMission == 4)
                    {
					    MissionManager._instance._m5EnemiesKillWithMeleeAtGame += 1;
                    }
				}
				// Clamps the player's health to the maximum for their upgrade level after every
				// melee hit, with or without life steal.
				int playerMaxHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];
				if (GlobalVariables._instance._playerHealth > playerMaxHealth)
				{
					GlobalVariables._instance._playerHealth = playerMaxHealth;
				}
				break;
				
			// Plays the death animation only; it applies no damage and no kill bookkeeping.
			case E_AISTATE.e_DEATH: 
				_AIAnimation.Stop();
				_AIAnimation.Blend("Ai_Death_02");
				prevState = E_AISTATE.e_DEATH;
				break;
			}
		}
	}

    /// <summary>
    /// Layers are matched by name, not by tag.
    /// </summary>
    private string ColliderLayerName(Collider coll)
    {
        return LayerMask.LayerToName(coll.gameObject.layer);
    }
	
	/// <summary>
	/// Fires when this controller's Move touches a collider. It only sets flags, so damage is
	/// applied later in SetState.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
    {
        string collName = LayerMask.LayerToName(hit.collider.gameObject.layer);
		switch (collName)
		{
            case "Bullet_L":
            _ai.IsRangeAttacked = true;
            break;
            case "Sword_L":
            _ai.IsMeelAttacked = true;
            break;
		}
	}
    
	/// <summary>
	/// Trigger hits apply damage straight away, unlike controller hits. Once the enemy's health has
	/// run out, or it is dead or blasting, hits are ignored.
	/// </summary>
	void OnTriggerEnter(Collider coll)
    {
		// Setting IsAlive to false on attack entry also makes a blasting bomber immune here.
		if (_ai.IsLifeOver || !IsAlive || _aiHealth <= 0f)
		{
			return;
		}
        string collName = LayerMask.LayerToName(coll.gameObject.layer);
		switch (collName)
		{
        // Uses the same per-weapon damage as the range reaction.
        case "Bullet_L":
			if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
			{
				if (_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[(int)StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL];
				}
			}
			else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
			{
				if (_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[(int)StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE];
				}
				if (_aiHealth <= 0)
				{
                    if (MissionManager._instance._startingMission == 10)
                    {
					    MissionManager._instance._m10EnemiesKillWithAssaultRifleAtGame++;
                    }
                    else if (MissionManager._instance._startingMission == 22)
                    {
                        MissionManager._instance._m22EnemiesKillWithAssaultRifleAtGame++;
                    }
				}
			}
			else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
			{
                if (_aiHealth > 0)
                {
                    _aiHealth -= StatsManager._instance._rangeWeaponDamage_D[(int)StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN];
                }
				if (_aiHealth <= 0)
				{
                    if (MissionManager._instance._startingMission == 16)
                    {
                        MissionManager._instance._m18EnemiesKillWithShotGunAtGame++;
                    }
				}
			}
            GameObject _bloodFx = Resources.Load("AIBloodPref") as GameObject;
            Vector3 aiImpact_location = new Vector3(transform.position.x, transform.position.y + 1.4f, transform.position.z - 0.2f);
            Instantiate(_bloodFx, aiImpact_location, _bloodFx.transform.rotation);
            // Destroys the bullet so it cannot hit again on a later frame.
            Destroy(coll.gameObject);
			break;
		case "Sword_L":
			// Contact counts only while the player is mid melee swing; otherwise it is ignored.
			if(_playerMgrScript.IsplayerMeelAttacking)
            {
				if (_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_SWORD];
				}
				if (_playerMgrScript.IsPlayerLifeStealActive)
				{
					_soundHandlerInst.Play("healthsucker_1");
					GlobalVariables._instance._playerHealth +=
						StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_SWORD] / 2;
				}
				else
				{
                    _soundHandlerInst.Play("Sword_Hit");
				}

                if (_aiHealth <= 0)
                {
                    if (MissionManager._instance._startingMission == 4)
                    {
                        MissionManager._instance._m5EnemiesKillWithMeleeAtGame += 1;
                    }
                }
                // Clamps the player's health to the upgrade maximum, as in the melee reaction
                // state.
                int playerMaxHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];
				if (GlobalVariables._instance._playerHealth > playerMaxHealth)
				{
					GlobalVariables._instance._playerHealth = playerMaxHealth;
				}
                _bloodFx = Resources.Load("AIBloodPref") as GameObject;
				aiImpact_location = new Vector3(transform.position.x+0.2f, transform.position.y + 1.8f,
				                                        transform.position.z);
                Instantiate(_bloodFx, aiImpact_location, _bloodFx.transform.rotation);
            }
			break;
		case "Bat_L":
			// Same as the sword case but with the bat's damage entry, the cycling hit sound, and
			// blood at FX_Node.
			if(_playerMgrScript.IsplayerMeelAttacking)
			{
				if (_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT];
				}
				if (_playerMgrScript.IsPlayerLifeStealActive)
				{
					_soundHandlerInst.Play("healthsucker_1");
					GlobalVariables._instance._playerHealth +=
						StatsManager._instance._meleeWeaponDamage_D[(int)StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT] / 2;
				}
				else
				{
					string soundId = "baseballhit_";
					soundId += hitSoundID;
					_soundHandlerInst.Play(soundId);
					hitSoundID++;
					if (hitSoundID > 3)
					{
						hitSoundID = 1;
					}
				}

                if (_aiHealth <= 0)
                {
                    if (MissionManager._instance._startingMission == 4)
                    {
                        MissionManager._instance._m5EnemiesKillWithMeleeAtGame += 1;
                    }
                }
                int playerMaxHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];
				if (GlobalVariables._instance._playerHealth > playerMaxHealth)
				{
					GlobalVariables._instance._playerHealth = playerMaxHealth;
				}
				_bloodFx = Resources.Load("AIBloodPref") as GameObject;
				aiImpact_location = this.transform.FindChild("FX_Node").transform.position;
				Instantiate(_bloodFx, aiImpact_location, _bloodFx.transform.rotation);
			}
			break;
		case "Spikes_L":
			// Damage is applied later by SetSplSkillDamage, called from SetAnimationState.
			_ai.IsSplAttacked = true;
			break;
		case "Thunder_L":
			// Delayed 0.25 s; SetThunder does nothing if thunder is no longer active by then.
			Invoke("SetThunder",0.25f);
			break;
		}
	}

	/// <summary>
	/// Plays the strike effect and sound, then sets IsSplAttacked so the damage lands on the next
	/// SetAnimationState pass.
	/// </summary>
	public void SetThunder()
	{
		if(_playerMgrScript.IsPlayerThunderActive)
		{
			GameObject _thundetFx = Resources.Load("Thunder_Fx") as GameObject;
			Vector3 aiImpact_location = new Vector3(transform.position.x-0.5f, transform.position.y + 1.4f, transform.position.z);
			Instantiate(_thundetFx, aiImpact_location, _thundetFx.transform.rotation);
			_soundHandlerInst.Play("thunder_1");
			_ai.IsSplAttacked = true;
		}
	}

	/// <summary>
	/// Spikes win if both skills are active. There is no positivity check, so health can go further
	/// below zero, and the mission 19 counter increments on any hit that leaves health at or below
	/// zero.
	/// </summary>
	public void SetSplSkillDamage()
	{
		if (_playerMgrScript.IsPlayerSpikesActive)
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
		else if (_playerMgrScript.IsPlayerThunderActive)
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
	/// Grounded steering and attack-mode latching, then gravity and Move every frame, then camera
	/// shake by distance to the player. All of it stops once IsAlive is cleared.
	/// </summary>
	private void AIMovement()
	{
		if (!_ai.IsLifeOver && IsAlive)
		{
			if (_aiController.isGrounded)
			{
				if (IsPlayerInRange || IsOnAttackMode)
				{
					// Attack mode latches only from e_WALK, so a reaction state must first give
					// way to walking.
					if (prevState == E_AISTATE.e_WALK)
					{
                        IsOnAttackMode = true;
						_ai.canShoot = true;
					}
				}
				else
				{
                    IsOnAttackMode = false;
					_ai.canShoot = false;
				}
				if (!IsOnAttackMode)
				{
					// The direction is refreshed only outside attack mode, and y is reset to 0 on
					// each grounded frame.
					_ai.moveDirection = new Vector3(_ai._playerMovementZ, 0, 0);
					transform.LookAt(transform.position+_ai.moveDirection);
					// The speed multiplied here was set on the previous frame. At speed 2, x
					// becomes ±2 and Move scales it by 1.2, giving 2.4 units per second.
					_ai.moveDirection *= _ai.playerMovementSpeed;
				}



				if (IsPlayerInRange)
				{
					_ai.playerMovementSpeed = 0f;
				}
				else
				{
					_ai.playerMovementSpeed = 2f;
				}
			}
			_ai.moveDirection.y -= _ai.gravity * Time.deltaTime;
			_aiController.Move(_ai.moveDirection * Time.deltaTime * 1.2f);


		
			Vector3 playerObjPos = _playerObj.transform.position;
			// Each GetDistance call here gets vectors with only one nonzero axis, so it returns
			// the plain absolute gap on that axis.
			float distanceXZLimit = GetDistance(new Vector3(playerObjPos.x, 0, 0), new Vector3(transform.position.x, 0, 0));
			float distanceYLimit = GetDistance(new Vector3(0, playerObjPos.y, 0), new Vector3(0, transform.position.y, 0));
		
			float cameraMaxOffSet = 0.2f;
			float defaultX = 6f;
			float eachOffset = cameraMaxOffSet / 6f;
			// Shake starts inside 9 units horizontally and 1 unit vertically, and grows linearly
			// as the gap shrinks. Intensity = (9 − dx) × 0.2/6: dx = 3 gives 0.2, dx = 0 gives
			// 0.3, and near 9 it falls toward 0.
			if (distanceXZLimit < defaultX + 3f && distanceYLimit < 1f)
			{
				GlobalVariables._instance.IsCameraNeedToShake = true;
				float intensityVal = (defaultX + 3f - (distanceXZLimit)) * eachOffset;
				GlobalVariables._instance._camShakeIntensity = intensityVal;
			}
			else
			{
				GlobalVariables._instance.IsCameraNeedToShake = false;
			}
		}
	}
	
	/// <summary>
	/// Euclidean distance, equivalent to Vector3.Distance.
	/// </summary>
	private float GetDistance(Vector3 point1, Vector3 point2)
	{
		float distance = Mathf.Sqrt((point2.x - point1.x) * (point2.x - point1.x) + (point2.y - point1.y) * (point2.y - point1.y) + (point2.z - point1.z) * (point2.z - point1.z));
		return distance;
	}
	/// <summary>
	/// Called at blast time within range. It records the enemy's position as the soul spawn point
	/// and spawns the blast collider there, turned 180° about y and set to ignore this enemy's
	/// collider.
	/// </summary>
	void FireOn()
	{
		GameObject projectileInstance;
		GameObject prefabObj = Resources.Load("BloatedAIInvisibleColPref") as GameObject;
        Vector3 startPos = this.transform.position;
		GlobalVariables._instance.SetSoulSpawnLocation(startPos);
		projectileInstance = (GameObject)Instantiate(prefabObj,startPos, Quaternion.identity);
		projectileInstance.transform.Rotate(new Vector3(0, 1, 0), 180f);
		Physics.IgnoreCollision(projectileInstance.collider, this.gameObject.collider);
	}

	/// <summary>
	/// Spawns the stats-table count (entry 2) of souls at FX_Node and appends one evenly spaced
	/// angle per soul to the global list. The angle step is integer division: 5 souls give 72, 144,
	/// 216, 288, 360; 7 souls give steps of 51. With zero souls the loop never runs, so no division
	/// happens.
	/// </summary>
	private void SetSoul()
	{
		if (!IsSoulsExists)
		{
			return;
		}
		Vector3 aiImpact_location = this.transform.FindChild("FX_Node").transform.position;
		GlobalVariables._instance.SetSoulSpawnLocation(aiImpact_location);
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
		int noOfSouls = StatsManager._instance._bloatedAI_Stats_D[2];
		float angleVal = 0f;
		for (int i = 0; i < noOfSouls; i++)
		{
			angleVal += (360/noOfSouls);
			GlobalVariables._instance._angle.Add(angleVal);
			GameObject soul_go = (GameObject)Instantiate(Soul, aiImpact_location, Quaternion.identity);
			soul_go.transform.Rotate(new Vector3(0, 1, 0), 180f);
			Physics.IgnoreCollision(soul_go.collider, this.gameObject.collider);
		}
	}
	
	/// <summary>
	/// Picks exactly one branch per frame, in priority order: moving, canShoot, melee hit, ranged
	/// hit, special hit, IsLifeOver, default.
	/// </summary>
	private void SetAnimationState()
	{
		if (_ai.isMoving && !_ai.canJump)
		{
			if (m_pState == E_AISTATE.e_ATTACK)
			{
				if (!_AIAnimation.isPlaying)
				{
					SetState(E_AISTATE.e_WALK);
				}
			}
			if (m_pState != E_AISTATE.e_ATTACK)
			{
				SetState(E_AISTATE.e_WALK);
			}
		}
		else if (_ai.canShoot)
		{
			SetState(E_AISTATE.e_ATTACK);
			// The blast resolves only after the blend animation stops. Full 3D distance under 8
			// explodes with effects; otherwise the enemy just deactivates. Both paths destroy it
			// after 1 s.
			if (!_AIAnimation.isPlaying)
			{
				Vector3 playerObjPos = _playerObj.transform.position;
				float distanceRange = GetDistance(playerObjPos, this.transform.position);
				if (distanceRange < 8)
				{
                    GlobalVariables._instance.IsCameraNeedToShake = true;
					FireOn();
					GameObject _aiBlastExplosionfx = Resources.Load("BloatedAIExplosionFxPref") as GameObject;
					Vector3 aiExplosionLocation = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
					this.gameObject.SetActiveRecursively(false);
					Instantiate(_aiBlastExplosionfx, aiExplosionLocation, _aiBlastExplosionfx.transform.rotation);
					_soundHandlerInst.Play("suicidebomber_explode1");
					_soundHandlerInst.Stop("suicidebomber_1_loop");
					_ai.canShoot = false;
					IsBloatedAIExploded = true;
					_ai.IsLifeOver = false;
					IsAlive = false;
					Invoke("DestroyObj", 1f);
				}
				else
				{
					this.gameObject.SetActiveRecursively(false);
					_soundHandlerInst.Stop("suicidebomber_1_loop");
					_ai.canShoot = false;
					IsBloatedAIExploded = true;
					_ai.IsLifeOver = false;
					IsAlive = false;
					Invoke("DestroyObj", 1f);
				}
			}
		}
		else if (_ai.IsMeelAttacked)
		{
			SetState(E_AISTATE.e_REACTONMEELATTACK);
			if (!_AIAnimation.isPlaying)
			{
				// Once the reaction animation ends, the flag clears and range is marked.
				// AIMovement then stops the enemy and, after the default branch restores e_WALK,
				// latches attack mode.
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
			// Special-skill damage is applied once and its flag cleared in the same frame.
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
			// A fixed enemy lets a running attack animation finish; a non-fixed one switches to
			// walking at once.
			if (IsAIFixed)
			{
				if (m_pState == E_AISTATE.e_ATTACK)
				{
					if (!_AIAnimation.isPlaying)
					{
						SetState(E_AISTATE.e_WALK);
					}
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
	/// Clears camera shake before removal so it does not persist after this enemy is gone.
	/// </summary>
	private void DestroyObj()
	{
		GlobalVariables._instance.IsCameraNeedToShake = false;
		Destroy(gameObject);
	}
}
