/*
 * Runs one melee enemy each frame: it honours the global freeze and pause flags, detects death,
 * patrols between the territory limits, and picks an animation. Trigger and controller hits only
 * set flags on the shared MeleeAIProperties (_ai), such as IsMeelAttacked, IsRangeAttacked and
 * IsSplAttacked. SetAnimationState later turns those flags into a state, and SetState plays its
 * animation and, for melee and range reactions, subtracts health. At zero health Update scores the
 * kill, hides the model, spawns souls and a death effect, and destroys the object one second
 * later. MeleeAICollisionManager revives the enemy through Reset and IsAlive.
 */
using UnityEngine;

public class MeleeAIManager : MonoBehaviour 
{
	public enum E_AISTATE
	{
		e_IDLE, 
		e_WALK,
		e_ATTACK,
		e_REACTONRANGEATTACK,
		e_REACTONMEELATTACK,
		e_REACTONSPLATTACK,
		e_DEATH
	}

	[System.NonSerialized]
	public GameObject Soul;
	private Animation _AIAnimation;
	private bool idlePlaying0 = false;
	/// <summary>
	/// SetState ignores a request for the current state. Code that writes m_pState directly, such
	/// as the WALK assignments on hits, makes the next SetState call replay its animation and apply
	/// its damage again.
	/// </summary>
	private E_AISTATE m_pState;
	/// <summary>
	/// prevState is the last state SetState entered. AIMovement stops and lets the enemy attack
	/// only when prevState is WALK.
	/// </summary>
	private E_AISTATE prevState;

	public MeleeAIProperties _ai;
	[System.NonSerialized]
	public CharacterController _aiController;
	private Quaternion prevRotation;
	private bool inputEnabled = true;
	public bool IsAIFixed = false;
	[System.NonSerialized]
	public bool IsPlayerInRange = false;
	private SoundHandler _soundHandlerInst;
	private GameObject _playerObj;
	private PlayerManager _playerMgrScript;
	/// <summary>
	/// These flags record that the animation was stopped, so it is restarted exactly once when the
	/// freeze ends.
	/// </summary>
	private bool _toggleFreeze = false;
	private string _freezeTextureStr;
	private string _normalTextureStr;
	private bool _toggleMoveFreeze = false;
	private bool IsHitWithMeleeWeapon = false;
	private Vector3 _OnknockBackHitPos;
	private float _knockBackTime;
	
	public bool IsAIRightFaced = true;
	private float moveSpeed = 1.0f;
	public float _aiHealth = 100;
	private float animSpeed = 1.0f;
	[System.NonSerialized]
	public float _territoryEndL;
	[System.NonSerialized]
	public float _territoryEndR;
	[System.NonSerialized]
	public bool IsAlive = true;
	private float _knockBackDistance = 2.0f;
	/// <summary>
	/// Cycles from 1 to 4 to choose among baseballhit_1 through baseballhit_4.
	/// </summary>
	private int hitSoundID = 1;

	public bool IsSoulsExists = true;

	void Start() 
	{
		Soul = Resources.Load("SoulPref") as GameObject;  
		_playerObj = GlobalVariables._instance.GetPlayerReference();
		_playerMgrScript = _playerObj.transform.GetComponent<PlayerManager>();
		_aiController = GetComponent<CharacterController>();
		_AIAnimation = GetComponent<Animation>();
		// Entry 0 of this stats array is the starting health; entry 2 is the soul count used in
		// SetSoul.
		_aiHealth = StatsManager._instance._meleeAI_Stats_D[0];

		if(!IsAIFixed)
		{
			_AIAnimation.Play("SWalk");
			prevState = E_AISTATE.e_WALK;

			if(IsAIRightFaced)
			{
				_ai._playerMovementZ = 1;
			}
			else
			{
				_ai._playerMovementZ = -1;
			}

			// The int overload of Random.Range excludes its upper bound, so this yields 15 to 24;
			// after dividing by 10, the walk animation plays at 1.5 to 2.4 speed.
			animSpeed = Random.Range(15,25);
			animSpeed = animSpeed/10;
			_AIAnimation["SWalk"].speed = animSpeed;
		}

		else
		{
			_AIAnimation.Play("SWalk");
		}

		_aiController.height = 1.75f;
		_aiController.center = new Vector3 (0,0.9f,0.1f);
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		_freezeTextureStr = "Normal_Faceless_Men_stachu";
		_normalTextureStr = "Ai 1";

		// This gives 15 to 29, which becomes a movement multiplier from 1.5 to 2.9.
		moveSpeed = Random.Range(15,30);
		moveSpeed = moveSpeed/10;

		_OnknockBackHitPos = new Vector3();
	}

	public void Reset()
	{
		_aiHealth = StatsManager._instance._meleeAI_Stats_D[0];
		IsAlive = true;

		_AIAnimation.Play("SWalk");
		prevState = E_AISTATE.e_WALK;
		_ai.IsMeelAttacked = false;
		_ai.IsRangeAttacked = false;
		_ai.IsSplAttacked = false;
		IsPlayerInRange = false;
		_ai.IsLifeOver = false;
	}

	void Update() 
	{
		// A game freeze skips everything, including the death check, until it ends;
		// _toggleMoveFreeze restarts the animation on the first frame after.
		if(GlobalVariables._instance.IsInGameFreeze)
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

		// Game over, hold and pause skip all logic but leave the current animation playing.
		if(GlobalVariables._instance.IsGameOver || GlobalVariables._instance.IsGameOnHold || GlobalVariables._instance.IsGamePaused)
		{
			return;
		}

		// Requiring both !IsLifeOver and IsAlive makes this block run once per death; IsAlive
		// stays false until Reset.
		if(_aiHealth <= 0 && !_ai.IsLifeOver && IsAlive)
		{			
			// Each kill adds 5 to the score.
			StatsManager._instance._scoreAtGame += 5;

			gameObject.transform.FindChild("Root_J").gameObject.SetActiveRecursively(false);
			SetSoul();
			gameObject.transform.GetComponent<CharacterController>().enabled = false;

			GameObject deathFX = Resources.Load("DeathFX_Pref") as GameObject;
			Vector3 pos = transform.FindChild("FX_Node").transform.position;
			Instantiate(deathFX, pos, deathFX.transform.rotation);
			
			_ai.IsLifeOver = true;
			IsAlive = false;
			StatsManager._instance._enemiesKilledAtLevel++;

			// Mission 4's melee kills (m5) are counted where the melee hit lands.
			if(MissionManager._instance._startingMission == 1)
			{
				MissionManager._instance._m1EnemiesKilledAtGame++;
			}

			else if(MissionManager._instance._startingMission == 4)
			{
				MissionManager._instance._m4EnemiesKilledAtGame++;
			}

			else if(MissionManager._instance._startingMission == 7)
			{
				MissionManager._instance._m8MeleeEnemyKilledAtGame++;
			}
			
			else if(MissionManager._instance._startingMission == 16)
			{
				MissionManager._instance._m16EnemiesKilledAtGame++;
			}

			// The one-second delay gives the death effect time to play before the object is
			// destroyed.
			Invoke("DestroyObj", 1);
			return;	
		}

		// While the player's freeze skill is active, SetAnimationState is skipped, so SetFreeze
		// applies damage straight from the hit flags instead.
		if(_playerMgrScript.IsPlayerFreezeActive)
		{
			SetFreeze();
		}

		else
		{
			if(_toggleFreeze)
			{
				_AIAnimation.Play();
				_toggleFreeze = false;
			}
			
			// The enemy is turned back at the territory limits before moving, so it stays between
			// _territoryEndL and _territoryEndR.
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

		// Locking z to 0 keeps the enemy on the game's 2D plane.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}

	private void SetFreeze()
	{
		if(!_toggleFreeze)
		{
			_AIAnimation.Stop();
			_toggleFreeze = true;
		}

		if(_ai.IsMeelAttacked)
		{
			if(StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
			{
				if(_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[1];
				}

				if(_playerMgrScript.IsPlayerLifeStealActive)
				{
					// Life steal heals half the weapon's damage; for example, a damage value of 30
					// adds 15 to the player's health.
					GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[1]/2;
				}
			}

			else
			{
				if(_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[0];
				}
				
				if(_playerMgrScript.IsPlayerLifeStealActive)
				{
					GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[0]/2;
				}
			}

			if(_aiHealth <= 0 && MissionManager._instance._startingMission == 4)
			{
				MissionManager._instance._m5EnemiesKillWithMeleeAtGame ++;
			}

			// The player's maximum health is looked up by upgrade level, and any excess healing is
			// cut back to it.
			int maxHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];
			
			if(GlobalVariables._instance._playerHealth > maxHealth)
			{
				GlobalVariables._instance._playerHealth = maxHealth;
			}
			
			// The flag is cleared after the damage is applied, so one melee hit costs health only
			// once.
			_ai.IsMeelAttacked = false;
		}

		if(_ai.IsRangeAttacked)
		{
			if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
			{
				if(_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[0];
				}
			}
			
			else if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
			{
				if(_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[1];
				}

				if(_aiHealth <= 0)
				{
					if(MissionManager._instance._startingMission == 10)
					{
						MissionManager._instance._m10EnemiesKillWithAssaultRifleAtGame ++;
					}
					
					if(MissionManager._instance._startingMission == 22)
					{
						MissionManager._instance._m22EnemiesKillWithAssaultRifleAtGame ++;
					}
				}
			}
			
			else if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
			{
				if(_aiHealth > 0)
				{
					_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[2];
				}
				
				if(_aiHealth <= 0 && MissionManager._instance._startingMission == 16)
				{
					MissionManager._instance._m18EnemiesKillWithShotGunAtGame ++;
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
	/// The early return keeps a repeated call from restarting the animation every frame. Melee and
	/// range damage is applied only on entry into the reaction state, so it counts once per
	/// transition.
	/// </summary>
	public void SetState(E_AISTATE state)
	{
		if(m_pState == state)
		{
			return;
		}
		
		m_pState = state;
		
		if(_AIAnimation)
		{
			switch(m_pState)
			{
				case E_AISTATE.e_IDLE:
					// The idle state also plays SWalk, but with StopAll crossfading so every other
					// clip stops.
					_AIAnimation.CrossFade("SWalk", 0.15f, PlayMode.StopAll);
					_AIAnimation["SWalk"].speed = animSpeed;
					prevState = E_AISTATE.e_IDLE;

					break;
				case E_AISTATE.e_WALK:
					_AIAnimation.CrossFade("SWalk");
					_AIAnimation["SWalk"].speed = animSpeed;
					prevState = E_AISTATE.e_WALK;
					
					break;
				case E_AISTATE.e_ATTACK:				
					_AIAnimation.Stop();
					_AIAnimation.Blend("F_Attack_01");
					// The attack clip plays at half the enemy's walk animation speed.
					_AIAnimation["F_Attack_01"].speed = animSpeed*0.5f;
					prevState = E_AISTATE.e_ATTACK;

					break;
				case E_AISTATE.e_REACTONRANGEATTACK:				
					_AIAnimation.Stop();
					_AIAnimation.Blend("AiBulletGetHit_01");
					_AIAnimation["AiBulletGetHit_01"].speed = animSpeed;
					prevState = E_AISTATE.e_REACTONRANGEATTACK;

					if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
					{
						if(_aiHealth > 0)
						{
							_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[0];
						}
					}

					else if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
					{
						if(_aiHealth > 0)
						{
							_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[1];
						}

						if(_aiHealth <= 0)
						{
							if(MissionManager._instance._startingMission == 10)
							{
								MissionManager._instance._m10EnemiesKillWithAssaultRifleAtGame ++;
							}
							
							if(MissionManager._instance._startingMission == 22)
							{
								MissionManager._instance._m22EnemiesKillWithAssaultRifleAtGame ++;
							}
						}
					}

					else if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
					{
						if(_aiHealth > 0)
						{
							_aiHealth -= StatsManager._instance._rangeWeaponDamage_D[2];
						}

						if(_aiHealth <= 0 && MissionManager._instance._startingMission == 16)
						{
							MissionManager._instance._m18EnemiesKillWithShotGunAtGame ++;
						}
					}
					
					break;
				case E_AISTATE.e_REACTONMEELATTACK:
					_AIAnimation.Stop();
					_AIAnimation.Blend("AiBulletGetHit_01");
					_AIAnimation["AiBulletGetHit_01"].speed = animSpeed;
					prevState = E_AISTATE.e_REACTONMEELATTACK;

					if(StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
					{
						if(_aiHealth > 0)
						{
							_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[1];
						}

						if(_playerMgrScript.IsPlayerLifeStealActive)
						{
							_soundHandlerInst.Play("healthsucker_1", false);
							GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[1]/2;
						}

						else
						{
							// The sound name comes from the counter; for example, hitSoundID 3
							// plays "baseballhit_3".
							string sound = "baseballhit_";
							sound += hitSoundID;
							_soundHandlerInst.Play(sound, false);
							hitSoundID ++;

							if(hitSoundID > 4)
							{
								hitSoundID = 1;
							}
						}
					}

					else
					{
						if(_aiHealth > 0)
						{
							_aiHealth -= StatsManager._instance._meleeWeaponDamage_D[0];
						}
						
						if(_playerMgrScript.IsPlayerLifeStealActive)
						{
							_soundHandlerInst.Play("healthsucker_1", false);
							GlobalVariables._instance._playerHealth += StatsManager._instance._meleeWeaponDamage_D[0]/2;
						}

						else
						{
						_soundHandlerInst.Play("Sword_Hit", false);
						}
					}

					if(_aiHealth <= 0 && MissionManager._instance._startingMission == 4)
					{
						MissionManager._instance._m5EnemiesKillWithMeleeAtGame ++;
					}

					int maxHealth = StatsManager._instance._playerHealthUpgrades_D[StatsManager._instance._playerHealthUpgradedValue];

					if(GlobalVariables._instance._playerHealth > maxHealth)
					{
						GlobalVariables._instance._playerHealth = maxHealth;
					}
					
					break;
				case E_AISTATE.e_REACTONSPLATTACK:				
					_AIAnimation.Stop();
					_AIAnimation.Blend("AiBulletGetHit_01");
					_AIAnimation["AiBulletGetHit_01"].speed = animSpeed;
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

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// This fires when the enemy's CharacterController moves into a collider. Here a Sword_L
		// contact sets the melee flag without checking whether the player is attacking.
		string layerName = LayerMask.LayerToName(hit.collider.gameObject.layer);

		switch(layerName)
		{
			case "Bullet_L":
				break;
				
			case "Sword_L":
				_ai.IsMeelAttacked = true;
				break;
				
			default:
				break;
		}
	}

	void OnTriggerEnter(Collider coll) 
	{
		// Dead enemies, and one whose health ran out before its death frame, ignore all hits.
		if(_ai.IsLifeOver || !IsAlive || _aiHealth <= 0)
		{
			return;
		}

		// The layer name of the touching object decides which kind of hit this is.
		string layerName = LayerMask.LayerToName(coll.gameObject.layer);
		
		switch(layerName)
		{
			case "Bullet_L":

				IsPlayerInRange = false;
				_ai.IsRangeAttacked = true;
				
				// Dropping m_pState back to WALK lets a new bullet during the reaction pass
				// SetState's duplicate check, so the reaction replays and its damage applies
				// again.
				if(m_pState == E_AISTATE.e_REACTONRANGEATTACK)
				{
					m_pState = E_AISTATE.e_WALK;
				}

				GameObject bulletBloodObj = Resources.Load("AIBloodPref") as GameObject;
				Vector3 bulletBloodPos = new Vector3(transform.position.x, transform.position.y + 1.4f, transform.position.z - 0.2f);
				Instantiate(bulletBloodObj, bulletBloodPos, bulletBloodObj.transform.rotation);
				// The bullet is destroyed on contact, so it hits at most one enemy.
				Destroy(coll.gameObject);
				break;
				
			case "Sword_L":
				
				// A sword contact counts only while the player is actually swinging.
				if(_playerMgrScript.IsplayerMeelAttacking)
				{
					IsPlayerInRange = false;
					_ai.IsMeelAttacked = true;
				
					if(m_pState == E_AISTATE.e_REACTONMEELATTACK)
					{
						m_pState = E_AISTATE.e_WALK;
					}
				
					GameObject swordBloodObj = Resources.Load("AIBloodPref") as GameObject;
					Vector3 swordBloodPos = new Vector3(transform.position.x + 0.2f, transform.position.y + 1.8f, transform.position.z);
					Instantiate(swordBloodObj, swordBloodPos, swordBloodObj.transform.rotation);
				}
				break;

			case "Bat_L":
				
				if(_playerMgrScript.IsplayerMeelAttacking)
				{
					IsPlayerInRange = false;
					_ai.IsMeelAttacked = true;
				
					if(m_pState == E_AISTATE.e_REACTONMEELATTACK)
					{
						m_pState = E_AISTATE.e_WALK;
					}

					GameObject aiBloodObj = Resources.Load("AIBloodPref") as GameObject;
					Vector3 AIBloodPos = transform.FindChild("FX_Node").transform.position;
					Instantiate(aiBloodObj, AIBloodPos, aiBloodObj.transform.rotation);
				}
				break;

			case "Spikes_L":
				
				IsPlayerInRange = false;
				_ai.IsSplAttacked = true;
				
				break;

			case "Thunder_L":
				
				IsPlayerInRange = false;
				// Thunder damage is delayed by 0.25 s; SetThunder sets the special-attack flag
				// only if the thunder skill is still active then.
				Invoke("SetThunder",0.25f);
				
				break;

			default:
				break;

		}
	}

	public void SetThunder()
	{
		if(_playerMgrScript.IsPlayerThunderActive)
		{
			GameObject thunderFX = Resources.Load("Thunder_Fx") as GameObject;
			Vector3 thunderFXPos = new Vector3(transform.position.x - 0.5f, transform.position.y + 1.4f, transform.position.z);
			Instantiate(thunderFX, thunderFXPos, thunderFX.transform.rotation);
			_soundHandlerInst.Play("thunder_1", false);
			_ai.IsSplAttacked = true;
		}
	}

	public void SetSplSkillDamage()
	{
		// If both skills are active, spikes take priority over thunder. Health is reduced whatever
		// its current value, so it can drop below zero.
		if(_playerMgrScript.IsPlayerSpikesActive)
		{
			_aiHealth -= StatsManager._instance._splSkillSpikeProperties_D[0];

			if(_aiHealth <= 0 && MissionManager._instance._startingMission == 19)
			{
				MissionManager._instance._m20EnemiesKillWithSplSkillAtGame += 1;
			}
		}
		
		else if(_playerMgrScript.IsPlayerThunderActive)
		{
			_aiHealth -= StatsManager._instance._splSkillThunderProperties_D[0];

			if(_aiHealth <= 0 && MissionManager._instance._startingMission == 19)
			{
				MissionManager._instance._m20EnemiesKillWithSplSkillAtGame += 1;
			}
		}
	}
	
	public bool IsState(E_AISTATE state)
	{
		return m_pState == state;
	}

	private void AIMovement()
	{
		if(!_ai.IsLifeOver && IsAlive)
		{	
			if (_aiController.isGrounded)
			{
				bool isFollowingPlayer = false;
				
				// A player in range stops the patrol only if the last state entered was WALK;
				// canShoot then makes SetAnimationState start the attack.
				if(IsPlayerInRange)
				{
					if(prevState == E_AISTATE.e_WALK)
					{
						isFollowingPlayer = true;
						_ai.canShoot = true;
					}
				}
				
				else
				{
					isFollowingPlayer = false;
					_ai.canShoot = false;
				}
				
				if(!isFollowingPlayer)
				{	
					// Direction comes from _playerMovementZ on the x axis. LookAt turns the enemy
					// to face its travel direction before the vector is scaled by speed.
					_ai.moveDirection = new Vector3(_ai._playerMovementZ, 0, 0);
					transform.LookAt(transform.position + _ai.moveDirection);
					_ai.moveDirection *= _ai.playerMovementSpeed;
				}	
				
				// The speed is set after it has been used, so it takes effect on the next grounded
				// frame.
				if(IsPlayerInRange)
				{
					_ai.playerMovementSpeed = 0;
				}
				
				else
				{
					_ai.playerMovementSpeed = 0.25f;
				}
			}

			// Gravity builds up in moveDirection.y on frames where the vector is not rebuilt, that
			// is, while airborne or while following the player.
			_ai.moveDirection.y -= _ai.gravity * Time.deltaTime;
			// For example, speed 0.25, moveSpeed 2.0 and a frame time of 0.02 move the enemy 0.01
			// units this frame.
			_aiController.Move (_ai.moveDirection * Time.deltaTime * moveSpeed);
		}
	}

	private void SetSoul()
	{
		if(!IsSoulsExists)
		{
			return;
		}

		Vector3 spawnPos = transform.FindChild("FX_Node").transform.position;
		GlobalVariables._instance.SetSoulSpawnLocation(spawnPos);

		// This reseeds Unity's global random generator from the clock, which affects every later
		// Random call in the game.
		Random.seed = (int)System.DateTime.Now.Ticks;
		int soulCount = StatsManager._instance._meleeAI_Stats_D[2];
		float _angle = 0;
		
		for(int i = 0; i < soulCount; i++)
		{
			// The integer division spreads the souls around a circle. A soul count of 3 gives 120,
			// 240 and 360 degrees; a count of 7 steps by 51. A count of 0 skips the loop, so there
			// is no division by zero.
			_angle += (360/soulCount);
			GlobalVariables._instance._angle.Add(_angle);
			GameObject tempSoul;
			tempSoul = (GameObject)Instantiate(Soul, spawnPos, Quaternion.identity);
			tempSoul.transform.Rotate(new Vector3(0,1,0),180);
			// This keeps the newly spawned soul from colliding with the dying enemy.
			Physics.IgnoreCollision(tempSoul.collider, gameObject.collider);
		}
	}

	private void SetAnimationState()
	{
		// The branches run in priority order: moving, attacking, melee reaction, range reaction,
		// special damage, post-death clear, and then idle handling. Only one runs per frame.
		if(_ai.isMoving && !_ai.canJump)
		{
			if(m_pState == E_AISTATE.e_ATTACK && !_AIAnimation.isPlaying)
			{
				SetState(E_AISTATE.e_WALK);
			}

			if(m_pState != E_AISTATE.e_ATTACK)
			{
				SetState(E_AISTATE.e_WALK);
			}
		}
		
		else if(_ai.canShoot)
		{
			SetState(E_AISTATE.e_ATTACK);

			if(!IsPlayerInRange)
			{
				_ai.canShoot = false;
			}
			
			else if (!_AIAnimation.isPlaying)
			{
				// Writing m_pState directly lets the next SetState(e_ATTACK) replay the attack
				// once the clip has finished.
				m_pState = E_AISTATE.e_WALK;
			}
		}

		else if(_ai.IsMeelAttacked)
		{
			SetState(E_AISTATE.e_REACTONMEELATTACK);
			
			// The reaction flag stays set until its clip finishes, which holds the enemy in this
			// branch until then.
			if (!_AIAnimation.isPlaying)
			{
				_ai.IsMeelAttacked = false;
			}
		}
		
		else if(_ai.IsRangeAttacked)
		{
			SetState(E_AISTATE.e_REACTONRANGEATTACK);
			
			if (!_AIAnimation.isPlaying)
			{
				_ai.IsRangeAttacked = false;
			}
		}

		else if(_ai.IsSplAttacked)
		{
			// Special-attack damage is applied here once, and the flag is cleared in the same
			// frame.
			SetSplSkillDamage();
			_ai.IsSplAttacked = false;
		}

		else if(_ai.IsLifeOver)
		{
			// The frame after a death only clears the flag: the death block in Update counted it.
			_ai.IsLifeOver = false;
		}
		
		else
		{
			_ai.canJump = false;
			
			if(IsAIFixed)
			{
				if(m_pState == E_AISTATE.e_ATTACK && !_AIAnimation.isPlaying)
				{
					SetState(E_AISTATE.e_WALK);
				}
				
				if(m_pState != E_AISTATE.e_ATTACK)
				{
					SetState(E_AISTATE.e_WALK);
				}
			}
			
			else
			{
				if(!_AIAnimation.isPlaying)
				{
					// Forcing IDLE first defeats SetState's duplicate check, so the walk crossfade
					// restarts whenever the animation has stopped.
					m_pState = E_AISTATE.e_IDLE;
					SetState(E_AISTATE.e_WALK);
				}
			}
		}
	}

	private void DestroyObj()
	{
		Destroy(gameObject);
	}
}
