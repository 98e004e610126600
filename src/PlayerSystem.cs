/*
 * Drives the player character each frame. Update reads input, moves the CharacterController,
 * chooses an animation state, applies hit feedback and spawns bullets, in that order, then
 * advances the slide and hit-reaction timers. Movement values and flags are shared through the
 * PlayerData in _player: InputManager values and collisions write them, and the later steps read
 * them. Hitting an obstacle starts the reflex timer, during which the player is pushed back and
 * its mesh flickers, while slide input crouches the collider for slidingTime seconds.
 */
using UnityEngine;

public class PlayerSystem : MonoBehaviour 
{	
	/// <summary>
	/// Number of animation states on the player's Animation, counted in Start.
	/// </summary>
	private int clipCount;
	public GameObject Bullet;
	
	private Animation _playerAnimation;
	private AnimationState _playerAnimState;
	
	private bool idlePlaying0;
	private bool idlePlaying1;
	private E_PLAYERSTATE m_pState;
	/// <summary>
	/// Last state the animation code recorded; SetPrevState can overwrite it from outside.
	/// </summary>
	private E_PLAYERSTATE prevState;
	
	public enum E_PLAYERSTATE
	{
		e_IDLE = 0,
		e_IDLE1,
		e_RUN,
		e_JUMP,
		e_SHOOT,
		e_RUNJUMP,
		e_LAND,
		e_SLIDERUN,
		e_SLIDE,
		e_REACTNORMAL,
		e_COUNT
	}
	public bool jumpingNow;
	public GameObject enemyToshoot;
	public PlayerData _player;
	
	[System.NonSerialized]
	public CharacterController controller;
	
	[System.NonSerialized]
	public float rotateSpeed = 3f;
	
	private Quaternion prevRotation;
	[System.NonSerialized]
	public float launchAngle;
	
	private string layerName;
	
	private bool isPlayerImpacted;
	private bool startSlideTimer;
	private float slideTime;
	/// <summary>
	/// Standing radius as first set up, restored by ResetPlayerCollider after a crouch shrinks it
	/// to 0.6.
	/// </summary>
	private float standRadius;
	/// <summary>
	/// Set by an obstacle hit; Update then calls StartReflexTimer every frame until the reaction
	/// time has passed.
	/// </summary>
	private bool startReflexTimer;
	private bool inputEnabled = true;
	/// <summary>
	/// True during the hit reaction. It blocks normal ground movement, selects the hit animation
	/// while moving and makes CheckPlayerReflex flicker the mesh.
	/// </summary>
	private bool playerReflex;
	
	private string triggerLayerName;
	[System.NonSerialized]
	public bool isRespawnPoint;
	[System.NonSerialized]
	public bool isRespawnTrigger;
	
	[System.NonSerialized]
	public GameObject respawnPoint;
	[System.NonSerialized]
	public GameObject respawnTriggerPoint;
	public GameObject floorParticlePrefab;
	
	public AudioSource playerRunAudio;
	public AudioSource playerFallAudio;
	public AudioSource playerShootAudio;
	public AudioSource bgAudio;
	
	float alphaStart = 1f;
	float alphaEnd;
	float duration = 1.0F;
	float incVal;
	/// <summary>
	/// Colour whose alpha CheckPlayerReflex steps between 0 and 1 for the flicker; incVal holds the
	/// current step.
	/// </summary>
	Color metColor = Color.white;
	
	void Start() 
	{
		controller = GetComponent< CharacterController > ();
		
		_playerAnimation = GetComponent<Animation>();
		_playerAnimation.Play("P_Idle");
		
		if(bgAudio!=null)
		{
			bgAudio.Play();
			bgAudio.loop = true;
		}
		
		// The shoot clip runs at double speed; the loop also leaves _playerAnimState on the last
		// state it visits.
		foreach(AnimationState animState in _playerAnimation)
		{	
			_playerAnimState = animState;
			if(animState.name == "P_Shoot")
			{
				animState.speed = 2f;
			}
			clipCount++;
		}
		
		// Standing capsule: 2.25 high, with its centre 1.21 up and 0.1 forward;
		// ResetPlayerCollider reuses these values.
		controller.height = 2.25f;
		controller.center = new Vector3(0f, 1.21f, 0.1f);
		standRadius = controller.radius;
	}
	
	public void CrouchPlayerCollider()
	{
		controller.height = _player.crouchHeight;
		controller.radius = 0.6f;
		// The centre sits at crouchHeight/1.7, so a crouchHeight of 1.7 puts it 1.0 up; the
		// forward offset is dropped while crouched.
		controller.center =  new Vector3(0f, (_player.crouchHeight/1.7f), 0f);
	}
	
	public void ResetPlayerCollider()
	{
		controller.height = 2.25f;
		controller.center = new Vector3(0f, 1.21f, 0.1f);
		controller.radius = standRadius;
	}
	
	/// <summary>
	/// Counts up while startReflexTimer is set; once totalTime passes hitReactionTime the knockback
	/// ends and forward movement is zeroed. The slide timer keeps its own clock, slideTime.
	/// </summary>
	public void StartReflexTimer()
	{
		
		// Update calls this only while startReflexTimer is set. With a hitReactionTime of 0.5 at
		// 60 fps, the reaction lasts about 30 frames before the else branch clears it.
		if (startReflexTimer == true)
		{
			_player.totalTime += Time.deltaTime;
		}
		else
		    _player.totalTime = 0;
	
		if (_player.totalTime <= _player.hitReactionTime && startReflexTimer == true) 
		{
			playerReflex = true;
		}        
		else
		{
		    playerReflex = false;
		    startReflexTimer = false;
			_player.totalTime = 0;
			_player._playerMovementZ = 0;
		}
		
	}
	
	/// <summary>
	/// Keeps the crouched collider until slideTime passes slidingTime, then restores the standing
	/// collider and sets slidingTime back to 1 for the next slide.
	/// </summary>
	public void StartSlideTimer()
	{
		if (startSlideTimer == true)
		{
			slideTime += Time.deltaTime;
		}
		else
			slideTime = 0;       
	
		// Update calls this only while startSlideTimer is set; with slidingTime 1, the collider
		// stays crouched for about one second of frames.
		if (slideTime <= _player.slidingTime && startSlideTimer == true) 
		{
			_player.isSliding = true;
			CrouchPlayerCollider();
		}
		else
		{
			_player.isSliding = false;
			_player.slidingTime = 1; 
			ResetPlayerCollider();
			slideTime = 0;
			startSlideTimer = false;
		}
	}
	
	public void SetPrevState(E_PLAYERSTATE state)
	{
		prevState = state;
	}
	
	public void SetState( E_PLAYERSTATE state )
	{
		// Repeated calls with the current state return here, so animations and sounds restart only
		// on a change of state.
		if( m_pState == state )
			return;
		
		m_pState = state;
		if( _playerAnimation )
		{
			
			switch( m_pState )
			{
				case E_PLAYERSTATE.e_IDLE:
					_playerAnimation.CrossFade("P_Idle", 0.15f, PlayMode.StopSameLayer);
					prevState = E_PLAYERSTATE.e_IDLE;
						
					break;
						
				case E_PLAYERSTATE.e_RUN:
					_playerAnimation.CrossFade("P_Run");
					
					if(playerRunAudio!=null)
					{
						playerRunAudio.Play();
					}
					
					prevState = E_PLAYERSTATE.e_RUN; 
					jumpingNow = false;
	
				break;
					
				case E_PLAYERSTATE.e_JUMP:
					_playerAnimation.CrossFade("P_RunJump");
					
					prevState = E_PLAYERSTATE.e_JUMP;
					jumpingNow = true;
					
				break;
				
				case E_PLAYERSTATE.e_SHOOT:
					// Shooting stops every playing clip first, then blends in P_Shoot;
					// SetAnimationState waits for that clip to end before leaving e_SHOOT.
					_playerAnimation.Stop();
					
					if(playerShootAudio)
					{
						playerShootAudio.Play();
					}
					
					_playerAnimation.Blend("P_Shoot");
					prevState = E_PLAYERSTATE.e_SHOOT;
	
				break;
				
				case E_PLAYERSTATE.e_REACTNORMAL:
					_playerAnimation.Stop();
					_playerAnimation.CrossFade("P_HitReaction");
					
				    prevState = E_PLAYERSTATE.e_SHOOT;
				break;
				
				// Landing plays no animation; it only records the state.
				case E_PLAYERSTATE.e_LAND:
				
					prevState = E_PLAYERSTATE.e_LAND;
				
				break;
				
				case E_PLAYERSTATE.e_RUNJUMP:
					_playerAnimation.CrossFade("P_RunJump", 0.15f, PlayMode.StopSameLayer);
			
					prevState = E_PLAYERSTATE.e_RUNJUMP;
					
				break;
				
				case E_PLAYERSTATE.e_SLIDE:
					_playerAnimation.CrossFade("P_Slide", 0.15f, PlayMode.StopSameLayer);
					
					if(playerRunAudio!=null)
					{
						playerRunAudio.Stop();
					}
					
					prevState = E_PLAYERSTATE.e_SLIDE; 
					
				break;
				
				case E_PLAYERSTATE.e_SLIDERUN:
					_playerAnimation.Play("P_SlideRun");
					prevState = E_PLAYERSTATE.e_SLIDERUN; 
					
				break;
			}
		}
	}
	
	GameObject FindChild()
	{
		foreach(Transform Child in transform)
		{
			// Exact match on a direct child's name, or null when none matches; CheckPlayerReflex
			// needs this child's renderer.
			if(Child.name == "Kochadian:Mesh")
			{
				return Child.gameObject;
			}
		}
		return null;
	}
	
	string ColliderLayerName(Collider coll)
	{
		return LayerMask.LayerToName(coll.gameObject.layer);
	}

	void OnControllerColliderHit( ControllerColliderHit hit )
		{
			layerName = LayerMask.LayerToName(hit.collider.gameObject.layer);
			
			switch(layerName)
			{
				case "NextLevel" : 
				// Scene indices stop at 2: from scene 1 this loads scene 2, but from scene 2 the
				// sum 3 is not below 3, so nothing loads.
				if(Application.loadedLevel+1 < 3)
				{
					Application.LoadLevel(Application.loadedLevel+1);
				}
				break;
				
				case "Obstacles" : 
					
					if(playerRunAudio!=null)
					{
						playerRunAudio.Stop();
					}
					
					startReflexTimer = true;
				break;
				
				case "Enemy" : 
				// Disabling the enemy's collider lets the player pass through it and stops further
				// hits with it.
				hit.collider.enabled = false;
				break;
			}
		}
		
	// check trigger flags
	
	void OnTriggerEnter( Collider coll )
	{
	
		triggerLayerName = LayerMask.LayerToName(coll.gameObject.layer);
		
		switch(triggerLayerName)
		{
			// Only RespawnPoint raises a flag; RespawnTrigger only stores the object.
			case "RespawnPoint" : 
				respawnPoint = coll.gameObject;
				isRespawnPoint = true;
			break;
			
			case "RespawnTrigger" : 
				respawnTriggerPoint = coll.gameObject; 
			break;
			
			case "DymanicObstaclesTrigger" : 
			break;

			case "Floor" :
				
				// Every entry into a floor trigger spawns a particle effect at the player's
				// position.
				Instantiate(floorParticlePrefab, transform.position, Quaternion.identity);
				
			break;
		}
	}
	
	// check if the player is reacting to any obstacle
	
	public void CheckPlayerReflex()
	{
		Renderer renderer = FindChild().renderer;
		
		if (playerReflex)
		{
			
			// start player shake effect
			
			_player.moveDirection = new Vector3(0f, 0f,-_player.hitReactionDistance);
           
            // Translate works in local space, so the player moves backwards along its facing at
            // hitReactionDistance per second. PlayerMovement does not rebuild moveDirection while
            // playerReflex is set, so the next controller.Move also applies this vector, with
            // gravity subtracted from y.
            transform.Translate(_player.moveDirection * Time.deltaTime);
            
            if(renderer!=null) 
            {
			 // Alpha steps 0.1 per frame: from 1 it falls for about ten frames to 0, then rises
			 // again, reversing at each end.
			 if(metColor.a >= 1.0f) 
			 { 
				 incVal = -0.1f; 
			 }
			 else if(metColor.a <= 0.0f) 
			 { 
				 incVal = 0.1f; 
			 }
             metColor.a += incVal; 
             renderer.material.SetColor("_Color",metColor);
             }
		}
		else
		{
			// Outside the reaction, the colour is reset to white every frame.
			renderer.material.SetColor("_Color", Color.white);
		}
	}
	
	public bool IsState(E_PLAYERSTATE state)
	{
		return m_pState == state;
	}
	
	void PlayerInput()
	{
		if (inputEnabled)
		{
			// Despite its name, this value drives movement along the world x axis in
			// PlayerMovement.
			_player._playerMovementZ = InputManager.PlayerMovement();
			
			if ( _player._playerMovementZ != 0 )
			{
				_player.isMoving = true;
			}
			else
			{
				_player.isMoving = false;
			}
			
			// Slide input only starts the timer; the crouch itself comes from StartSlideTimer.
			if (InputManager.PlayerSlide())
			{
				startSlideTimer = true;
			}
			
			_player.canShoot = InputManager.PlayShoot();
			
			// A shot in progress blocks a new one, so AttackAI fires once per shot. On the frame
			// SetAnimationState starts P_Shoot, canShoot is still true; from the next frame it is
			// cleared here until the clip ends.
			if(animation.IsPlaying("P_Shoot"))
			{
			   _player.canShoot = false;
			}
			
			_player.jump = InputManager.PlayerJump();
	   }
	}
	
	void PlayerMovement()
	{
		// Direction and jump are read only on the ground, so the player keeps its air velocity
		// until it lands.
		if ( controller.isGrounded && !playerReflex)
		{
			_player.moveDirection = new Vector3 ( _player._playerMovementZ, 0f, 0f );
			
			transform.LookAt( transform.position + _player.moveDirection );
			
			_player.moveDirection *= _player.playerMovementSpeed;
			
			if ( _player.jump )
			{
				// The jump sets an upward speed that gravity then reduces by gravity·deltaTime per
				// frame; with gravity 20 at 50 fps, that is 0.4 per frame.
				_player.moveDirection.y = _player.maxPlayerJumpHeight;
				_player.canJump = true;
			}
			else
			{
				_player.canJump = false;
			}
		}
		
		_player.moveDirection.y -= _player.gravity * Time.deltaTime;
		
		// moveDirection is a velocity, so scaling it by deltaTime gives this frame's displacement.
		controller.Move ( _player.moveDirection * Time.deltaTime ); 
	}
	
	void AttackAI()
	{
		if(_player.canShoot && animation.IsPlaying("P_Shoot"))
		{
			GameObject BulObj;
			Vector3 initPos = transform.position;
		    // The bullet spawns one unit above the player's origin and is turned 180° about y. It
		    // ignores the player's own collider, so it cannot hit the shooter.
		    initPos.y+= 1;
			
		    BulObj = (GameObject)Instantiate(Bullet, initPos, Quaternion.identity);
			BulObj.GetComponent<Bullet>().isPlayer = true;
			BulObj.transform.Rotate(new Vector3(0,1,0), 180);
			BulObj.GetComponent<Bullet>().enemy = enemyToshoot;
			Physics.IgnoreCollision(BulObj.collider, this.gameObject.collider);
		}
	}
	
	void SetAnimationState()
	{

		// Priority while moving: hit reaction first, then slide, slide-run once the slide clip
		// ends, shoot, and run. When not moving: shoot, jump, then idle.
		if(_player.isMoving && playerReflex)
		{
			SetState ( E_PLAYERSTATE.e_REACTNORMAL );
		}
		else if ( _player.isMoving && !_player.canJump )
		{
			if(_player.isSliding)
			{
				SetState ( E_PLAYERSTATE.e_SLIDE );
			}
			else if((m_pState == E_PLAYERSTATE.e_SLIDE) && !_playerAnimation.isPlaying)
			{
				SetState ( E_PLAYERSTATE.e_SLIDERUN );
			}
			else if(_player.canShoot)
			{
				SetState ( E_PLAYERSTATE.e_SHOOT );
			}
			else
			{
				// e_SHOOT holds until its clip ends; then the first call switches to run and the
				// second call changes nothing.
				if((m_pState == E_PLAYERSTATE.e_SHOOT) && !_playerAnimation.isPlaying)
				{
					SetState(E_PLAYERSTATE.e_RUN);
				}
				
				if (m_pState != E_PLAYERSTATE.e_SHOOT)
				{
					SetState ( E_PLAYERSTATE.e_RUN );
				}
			}
		}
		else if(_player.canShoot)
		{
			SetState ( E_PLAYERSTATE.e_SHOOT );
		}
		else if ( _player.canJump )
		{
			SetState ( E_PLAYERSTATE.e_RUNJUMP );
		}
		else
		{
			_player.canJump = false;
		
			if((m_pState == E_PLAYERSTATE.e_SHOOT) && !_playerAnimation.isPlaying)
			{
				SetState(E_PLAYERSTATE.e_IDLE);
			}
			
			if (m_pState != E_PLAYERSTATE.e_SHOOT)
			{
				SetState ( E_PLAYERSTATE.e_IDLE );
			}
		}
	}
	
	// Update is called once per frame 
	void Update() 
	{	
		// Order matters: input feeds movement and state choice, and AttackAI runs after
		// SetAnimationState so that P_Shoot is already playing on the frame it is chosen.
		PlayerInput();
		PlayerMovement();
		SetAnimationState();
		CheckPlayerReflex();
		AttackAI();
		
		if(startSlideTimer)
		{
			StartSlideTimer();
		}
		
		if(startReflexTimer == true)
		{
			StartReflexTimer();
		}
	}
	
	void IdleAnimation()
	{
	}
}
