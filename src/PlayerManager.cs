/*
 * Runs a 2D side-scrolling player character. Each frame, Update checks the global game flags and
 * maps touch or mouse presses on on-screen rectangles into buttonStatus values. It then calls
 * updateplayer, which asks IsPreviousStateComplete whether the current E_PLAYERSTATE still owns
 * this frame; if not, it picks a new state from the inputs, moves the CharacterController and
 * hands the state to updateAnimState for animations and weapon swaps. Trigger callbacks inject
 * knockback, damage and pickups, while Fire and SetSpecialSkillAtplayer spawn prefabs. Start must
 * run first because it selects the weapon objects and lays out the button rectangles that the
 * input and drawing code read.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{

	/// <summary>
	/// Player states driven by updateplayer and updateAnimState. e_NONE is a placeholder state:
	/// UpdatingWeapon and the end of a run-shoot or run-melee animation set it so that the next
	/// updateAnimState call counts as a change and replays an animation.
	/// </summary>
	public enum E_PLAYERSTATE
	{
		e_IDLE,
		e_RUN,
		e_JUMP,
		e_DOUBLEJUMP,
		e_JUMP_SHOOT,
		e_JUMP_MELEEATTACK,
		e_MEELATTACK,
		e_RUNMEELATTACK,
		e_SHOOT,
		e_RUN_SHOOT,
		e_FALL,
		e_REACTONHIT,
		e_SPECIALSKILL,
		e_NONE,
		
	};

	/// <summary>
	/// Picks which enemy stat row SetPlayerDamage subtracts from player health.
	/// </summary>
	private enum E_ENEMY_TYPE
	{
		e_MELEE,
		e_RANGED,
		e_BLOATED,
	};


	/// <summary>
	/// Prefab that Fire instantiates for every shot.
	/// </summary>
	public GameObject Bullet;
	public	GameObject _playerGunObj;
	/// <summary>
	/// Start and UpdatingWeapon search this list by the names "Sword" and "Baseball_bat", keep the
	/// match and deactivate every other entry.
	/// </summary>
	public	List< GameObject > _meleeWeapons; 
	/// <summary>
	/// Searched by the names "Shotgun", "AssaultGun" and "Gun" in the same way as the melee list.
	/// </summary>
	public	List< GameObject > _rangeWeapons; 
	/// <summary>
	/// Chosen at runtime from _meleeWeapons, so it is kept out of serialization.
	/// </summary>
	[System.NonSerialized]
	public GameObject _playerMeleeWeaponObj;
	[System.NonSerialized]
	public GameObject _playerRangeWeaponObj;
	
	private Animation _playerAnimation;
	private AnimationState _playerAnimState;
	
	private bool idlePlaying0 = false;
	/// <summary>
	/// Written by updateAnimState, by UpdatingWeapon and, when it is set to e_NONE, by
	/// IsPreviousStateComplete. External code reads it through IsState.
	/// </summary>
	public E_PLAYERSTATE curState = E_PLAYERSTATE.e_IDLE;
	
	/// <summary>
	/// The state before the last change. IsPreviousStateComplete reads it to tell whether a hit
	/// reaction interrupted a melee swing.
	/// </summary>
	private E_PLAYERSTATE prevState = E_PLAYERSTATE.e_IDLE;
	
	/// <summary>
	/// Holds moveDirection, gravity, jump height and movement speed. It must be assigned before
	/// Update runs, because every movement path dereferences it.
	/// </summary>
	public PlayerProperties _player = null;
	
	[System.NonSerialized]
	public CharacterController playerController = null;
	
	Quaternion prevRotation = new Quaternion();

	bool toggle = false;

	bool IsPlayerFalling = false;
	bool IsNormalJump = false;
	bool IsDoubleJump = false;
	bool IsMeelAttack = false;
	bool IsRunAttack = false;
	Vector3 forwardRay;
	float angleBetweenPlayerToGround = 0.0f;
	/// <summary>
	/// Set from the sign of the last horizontal input and passed to each bullet so it knows which
	/// way to fly.
	/// </summary>
	public bool IsPlayerRightFaced = true;
	/// <summary>
	/// True while the melee weapon is shown and melee animations are used; shooting states set it
	/// to false and melee states set it back to true.
	/// </summary>
	bool IsPlayerInMeleeAttackMode = true;
	
	float TouchDownTime = 0.5f;

	/// <summary>
	/// Screen rectangles in GUI coordinates (origin top-left), built by InitControlBtns, hit-tested
	/// by TouchInput and MouseInput, and drawn by OnGUI.
	/// </summary>
	private Rect _leftMoveBtn;
	private Rect _rightMoveBtn;
	private Rect _upMoveBtn;
	private Rect _rangeAttackBtn;
	private Rect _meelAttackBtn;
	private Rect _specialSkillBtn;

	private Rect _dPadBgRect;
	private Rect _dpadBtn;
	private bool IsPadBtnDown;

	private Rect _specialSkillLoad;

	Vector2 _dpadBntInitPos;
	Vector2 _leftMoveBtnPos;
	Vector2 _leftMoveBtnSize;
	Vector2 _rightMoveBtnPos;
	Vector2 _rightMoveBtnSize;
	Vector2 _upMoveBtnPos;
	Vector2 _upMoveBtnSize;
	Vector2 _rangeAttackBtnPos;
	Vector2 _rangeAttackBtnSize;
	Vector2 _meelAttackBtnPos;
	Vector2 _meelAttackBtnSize;
	Vector2 _specialSkillBtnPos;
	Vector2 _specialSkillBtnSize;

	public GUIStyle _DpadStyle;
	public GUIStyle _leftMoveStyle;
	public GUIStyle _rightMoveStyle;
	public GUIStyle _upMoveStyle;
	public GUIStyle _meelAttackStyle;
	public GUIStyle _rangeAttackStyle;
	public GUIStyle _specialSkillStyle;
	public GUIStyle _splSkillTimeStyle;
	public GUIStyle _splSkillLoadTexStyle;

	AnimationClip clip;
	
	/// <summary>
	/// Overall multiplier applied to every CharacterController.Move call.
	/// </summary>
	private float _playerMoveSpeed = 1.2f;

	/// <summary>
	/// Time accumulated since the last automatic assault-rifle shot. A shot fires once it exceeds
	/// 0.25 s. PlayerShoot sets it back to 0.25 on release, so the first frame of the next hold
	/// fires at once.
	/// </summary>
	private float _assaultRifleCyleTime = 0.25f;
	private float _splSkillLoadAngle = 0.0f;

	/// <summary>
	/// Per-button press state. Only _currentState is read, and it is rebuilt from scratch by the
	/// input methods each frame.
	/// </summary>
	public buttonStatus _leftBtn;
	public buttonStatus _rightBtn;
	public buttonStatus _jumpBtn;
	public buttonStatus _fireBtn;
	public buttonStatus _meleeBtn;
	public buttonStatus _splSkillBtn;
	public buttonStatus _padBtn;


	/// <summary>
	/// Whole seconds of cooldown left, recomputed each frame by SpecialSkillCoolDown and shown on
	/// the skill button by OnGUI.
	/// </summary>
	[System.NonSerialized]
	public int _splSkillCoolDownTime = 0;
	/// <summary>
	/// Last bullet spawn point. It is also handed to the weapon's GunManager.
	/// </summary>
	public Vector3 _bulletSpawnPosition = new Vector3();
	[System.NonSerialized]
	public bool IsPlayerSpikesActive = false;
	[System.NonSerialized]
	public bool IsPlayerThunderActive = false;
	[System.NonSerialized]
	public bool IsplayerSheildActive = false;
	[System.NonSerialized]
	public bool IsPlayerLifeStealActive = false;
	[System.NonSerialized]
	public bool IsPlayerFreezeActive = false;
	[System.NonSerialized]
	public bool IsSplSkillBtnActive = true;

	private Texture tempBtnTexture;

	private float JumpInterval= 0;
	private float JumpDist = 0;
	
	/// <summary>
	/// Jump sequencing counter used by PlayerJump: 0 = ready, 1 = first jump held, 2 = airborne
	/// with the button released, 3 = second press consumed.
	/// </summary>
	private int jumpCounter = 0;
	private int touchcount = 0;
	private SoundHandler _soundHandlerInst;

	public enum TouchState
	{
		PRESSED,
		RELEASED 
	}
	
	/// <summary>
	/// A struct held in fields, so the code writes members such as _leftBtn._currentState directly
	/// on the field rather than on a copy.
	/// </summary>
	public struct buttonStatus
	{
		public TouchState _currentState;
		public float _touchtime;
		public bool _istouched;
		public int _id;
	};
	

	private float onTOuchDownTime = 0.0f;
	private bool IsRightArrowPressed = false;
	private bool IsLeftArrowPressed = false;
	public	bool IsplayerMeelAttacking = false;
	/// <summary>
	/// Latch for non-automatic weapons. Fire sets it and PlayerShoot clears it when the fire button
	/// is released, so one press yields one shotgun or pistol shot.
	/// </summary>
	private bool IsGunFired = false;
	/// <summary>
	/// Set when a hit lands. While it is set, PlayerMove returns 0, so knockback velocity is not
	/// overwritten by steering input.
	/// </summary>
	private bool IsFireHitted = false;

	private float _splSkillElapsedTime = 0.0f;
	/// <summary>
	/// Soul-pickup glow state. The glow object follows the player for 2.5 s and is then destroyed
	/// in Update.
	/// </summary>
	private bool IsSoulAcquireActive = false;
	private GameObject _soulAcquireGlowObj;
	private float _soulAcquiredGlowTime = 0.0f;
	/// <summary>
	/// Ramp factor for horizontal speed. It grows while a move button is held, is capped at
	/// playerMovementSpeed and resets when input stops.
	/// </summary>
	private float _moveBtnDownTime = 0.0f;
	bool inputEnabled = true;
	/// <summary>
	/// Records that a freeze stopped the animation, so Update can resume it exactly once when the
	/// freeze ends.
	/// </summary>
	bool _toggleMoveFreeze = false;
	[System.NonSerialized]
	public Texture _dPadTexture = null;
	/// <summary>
	/// Scratch dictionary for the skill-usage event. It is cleared before each use so that Add does
	/// not hit an existing key.
	/// </summary>
	private Dictionary<string, string> flurryDict = new Dictionary<string, string>();
	/// <summary>
	/// Seconds of continuous trigger overlap with enemies. Contact with a platform resets it.
	/// </summary>
	private float _standingOnEnemyTime = 0.0f;
	private bool IsplayerStandingOnEnemy = false;
	/// <summary>
	/// Shot counter, incremented by Fire and zeroed when a melee state starts.
	/// </summary>
	private int bulletsFired;

	private static string Message = string.Empty;

	// Use this for initialization
	void Start ()
	{

		// Enables multi-touch because TouchInput walks every touch, letting a move button and an
		// attack button be held together.
		Input.multiTouchEnabled = true;

		IsNormalJump = false;
		IsDoubleJump = false;
		jumpCounter = 0;
		// Called before the _instance fields of these managers are read below and in
		// InitControlBtns.
		GlobalVariables.GetInstance();
		ScreenResolutionManager.GetInstance ();

		//update players weapon based on stats manager
	if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_SWORD)
		{
			// The matching object is used unconditionally further down, so the list must contain
			// an entry with this exact name.
			for (int i=0; i< _meleeWeapons.Count; i++)
			{
				if(_meleeWeapons[i].name == "Sword")
				{
					_playerMeleeWeaponObj = _meleeWeapons[i];
				}
				else
				{
					_meleeWeapons[i].SetActiveRecursively(false);
				}
			}
		}
		else
		{
			for (int i=0; i< _meleeWeapons.Count; i++)
			{
				if(_meleeWeapons[i].name == "Baseball_bat")
				{
					_playerMeleeWeaponObj = _meleeWeapons[i];
				}
				else
				{
					_meleeWeapons[i].SetActiveRecursively(false);
				}
			}
		}

		// Shotgun maps to "Shotgun", assault rifle to "AssaultGun", and any other ranged value to
		// "Gun".
		if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
			{
				for (int i=0; i< _rangeWeapons.Count; i++)
				{
					if(_rangeWeapons[i].name == "Shotgun")
					{
						_playerRangeWeaponObj = _rangeWeapons[i];
					}
					else
					{
						_rangeWeapons[i].SetActiveRecursively(false);
					}
				}
			}
		else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
			{
				for (int i=0; i< _rangeWeapons.Count; i++)
				{
					if(_rangeWeapons[i].name == "AssaultGun")
					{
						_playerRangeWeaponObj = _rangeWeapons[i];
					}
					else
					{
						_rangeWeapons[i].SetActiveRecursively(false);
					}
				}
			}
		else
			{
				for (int i=0; i< _rangeWeapons.Count; i++)
				{
					if(_rangeWeapons[i].name == "Gun")
					{
						_playerRangeWeaponObj = _rangeWeapons[i];
					}
					else
					{
						_rangeWeapons[i].SetActiveRecursively(false);
					}
				}
			}

		// The CharacterController and Animation components must be on this same GameObject.
		playerController = GetComponent<CharacterController>();

		_playerAnimation = GetComponent<Animation>();
		_playerAnimation.Play("Idle_01");

		// The player starts in melee mode: the melee weapon is visible and the ranged one hidden,
		// matching IsPlayerInMeleeAttackMode's initial true.
		_playerMeleeWeaponObj.SetActiveRecursively(true);
		_playerRangeWeaponObj.SetActiveRecursively(false); 
		playerController.height = 1.75f;
		playerController.center = new Vector3(0.0f, 0.9f, 0.1f);
	
		// Tall capsule with its centre raised about half its height, so the pivot sits at the
		// feet.
		toggle = playerController.isGrounded;

		// Must run before the first Update, because both input methods hit-test these rectangles.
		InitControlBtns();
		
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;

		JumpDist = transform.position.y;

		_leftBtn = new buttonStatus();
		_leftBtn._currentState = TouchState.RELEASED;
		_leftBtn._touchtime = 0.0f;
		_leftBtn._istouched = false;
		_leftBtn._id = 1;
		
		_rightBtn = new buttonStatus();
		_rightBtn._currentState = TouchState.RELEASED;
		_rightBtn._touchtime = 0.0f;
		_rightBtn._istouched = false;
		_rightBtn._id = 2;

		_jumpBtn = new buttonStatus();
		_jumpBtn._currentState = TouchState.RELEASED;
		_jumpBtn._touchtime = 0.0f;
		_jumpBtn._istouched = false;
		_jumpBtn._id = 3;

		_fireBtn = new buttonStatus();
		_fireBtn._currentState = TouchState.RELEASED;
		_fireBtn._touchtime = 0.0f;
		_fireBtn._istouched = false;
		_fireBtn._id = 4;

		_meleeBtn = new buttonStatus();
		_meleeBtn._currentState = TouchState.RELEASED;
		_meleeBtn._touchtime = 0.0f;
		_meleeBtn._istouched = false;
		_meleeBtn._id = 5;

		_splSkillBtn = new buttonStatus();
		_splSkillBtn._currentState = TouchState.RELEASED;
		_splSkillBtn._touchtime = 0.0f;
		_splSkillBtn._istouched = false;
		_splSkillBtn._id = 6;	

		_padBtn = new buttonStatus();
		_padBtn._currentState = TouchState.RELEASED;
		_padBtn._touchtime = 0.0f;
		_padBtn._istouched = false;
		_padBtn._id = 6;	

		curState = E_PLAYERSTATE.e_IDLE;

		prevState = E_PLAYERSTATE.e_IDLE;

	 	//sp_skill coolDown
		_splSkillTimeStyle = GetGUIStyleObj("effects_deactive");
        _splSkillLoadTexStyle = GetGUIStyleObj("Timer");


       _dPadTexture = Resources.Load("Dpad_BG") as Texture;

    }


    /// <summary>
    ///Function to intialise all on screen control buttons
    /// </summary>
    void InitControlBtns()
    {

		// Both dimensions use the width conversion so buttons stay square. Positions are reference
		// coordinates that ScreenResolutionManager maps to the current screen.
		_leftMoveBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
		_leftMoveBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
        _leftMoveBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition (32.0f, 490.0f);
		_leftMoveBtn = new Rect(_leftMoveBtnPos.x, _leftMoveBtnPos.y, _leftMoveBtnSize.x, _leftMoveBtnSize.y);

		_rightMoveBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
		_rightMoveBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
        _rightMoveBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition (150.0f, 490.0f);
		_rightMoveBtn = new Rect(_rightMoveBtnPos.x, _rightMoveBtnPos.y, _rightMoveBtnSize.x, _rightMoveBtnSize.y);

		_upMoveBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
		_upMoveBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
        _upMoveBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition (670.0f, 490.0f);
		_upMoveBtn = new Rect(_upMoveBtnPos.x, _upMoveBtnPos.y, _upMoveBtnSize.x, _upMoveBtnSize.y);

		_meelAttackBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
		_meelAttackBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
        _meelAttackBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition (820.0f, 370.0f);
		_meelAttackBtn = new Rect(_meelAttackBtnPos.x, _meelAttackBtnPos.y, _meelAttackBtnSize.x, _meelAttackBtnSize.y);

		_rangeAttackBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
		_rangeAttackBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
        _rangeAttackBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition (810.0f, 490.0f);
		_rangeAttackBtn = new Rect(_rangeAttackBtnPos.x, _rangeAttackBtnPos.y, _rangeAttackBtnSize.x, _rangeAttackBtnSize.y);

		_specialSkillBtnSize.x = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
		_specialSkillBtnSize.y = ScreenResolutionManager._instance.GetCurrentRequiredWidth (120.0f);
        _specialSkillBtnPos = ScreenResolutionManager._instance.GetCurrentRequiredPosition (670.0f, 370.0f);
		_specialSkillBtn = new Rect(_specialSkillBtnPos.x, _specialSkillBtnPos.y, _specialSkillBtnSize.x, _specialSkillBtnSize.y);
		
        // The D-pad background starts at the left button's origin and spans 256 by 128 reference
        // units. The two move buttons, at x 32 and x 150 and each 120 wide, therefore lie inside
        // its 32 to 288 span.
        float width = ScreenResolutionManager._instance.GetCurrentRequiredWidth(256); ;
        float height = ScreenResolutionManager._instance.GetCurrentRequiredHeight(128);
        Vector2 pos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(32.0f, 490.0f);
		_dPadBgRect = new Rect(pos.x, pos.y, width, height);


        width = ScreenResolutionManager._instance.GetCurrentRequiredWidth(64);
        height = ScreenResolutionManager._instance.GetCurrentRequiredHeight(64);
        pos = ScreenResolutionManager._instance.GetCurrentRequiredPosition(126.0f, 520.0f);
		_dpadBtn = new Rect(pos.x, pos.y, width, height);
		_dpadBntInitPos = pos;


		
	}
	

	//==========================
	void TouchInput()
	{

	    ///Reset
		_leftBtn._currentState =  TouchState.RELEASED;
		_rightBtn._currentState =  TouchState.RELEASED;
		_jumpBtn._currentState =  TouchState.RELEASED;
		_meleeBtn._currentState = TouchState.RELEASED;
		_fireBtn._currentState =  TouchState.RELEASED;
		_splSkillBtn._currentState = TouchState.RELEASED;
		_padBtn._currentState =  TouchState.RELEASED;

		// Every button was set to RELEASED above, so a button reads PRESSED only if some touch
		// lies in it this frame.
		if(Input.touchCount > 0)
		{
			foreach ( Touch touch in Input.touches )
			{
				Vector2 touchPos = new Vector2(0,0);
				
				touchPos.x = touch.position.x;
				// Touch positions have their origin at the bottom-left, while the Rects use GUI
				// coordinates from the top-left. For example, with a 640-pixel screen a touch at y
				// 100 becomes 540.
				touchPos.y = Screen.height - touch.position.y;

				// The else-if chain lets one touch press at most one button, with priority in this
				// order if rectangles overlap. Separate touches can still press different buttons.
				if(_leftMoveBtn.Contains(touchPos))
				{
					_leftBtn._currentState =  TouchState.PRESSED;
				}
				else if(_rightMoveBtn.Contains(touchPos))
				{
					_rightBtn._currentState =  TouchState.PRESSED;
				}
				else if(_upMoveBtn.Contains(touchPos))
				{
					_jumpBtn._currentState =  TouchState.PRESSED;
				}
				else if(_meelAttackBtn.Contains(touchPos))
				{
					_meleeBtn._currentState = TouchState.PRESSED;
				}
				else if(_rangeAttackBtn.Contains(touchPos))
				{
					_fireBtn._currentState =  TouchState.PRESSED;
				}
				else if(_specialSkillBtn.Contains(touchPos))
				{
					_splSkillBtn._currentState =  TouchState.PRESSED;
				}
			}
		}

	}
	/// <summary>
	/// Pointer-driven version of TouchInput, used when GlobalVariables reports a browser build. A
	/// single pointer means at most one button per frame.
	/// </summary>
	void MouseInput()
	{

		//Reset
		_leftBtn._currentState =  TouchState.RELEASED;
		_rightBtn._currentState =  TouchState.RELEASED;
		_jumpBtn._currentState =  TouchState.RELEASED;
		_meleeBtn._currentState = TouchState.RELEASED;
		_fireBtn._currentState =  TouchState.RELEASED;
		_splSkillBtn._currentState = TouchState.RELEASED;
		_padBtn._currentState =  TouchState.RELEASED;
		
		if(Input.GetMouseButton(0))
		{
		
			//Get each touch point
			Vector2 touchPos = new Vector2(0,0);
			
			// Get Mouse Position Input for convert it into Touch Pos
			touchPos.x = Input.mousePosition.x ;
			// Same bottom-left to top-left flip as in TouchInput.
			touchPos.y = Screen.height - Input.mousePosition.y;

			if(_leftMoveBtn.Contains(touchPos))
			{
				_leftBtn._currentState =  TouchState.PRESSED;
			}
			else if(_rightMoveBtn.Contains(touchPos))
			{
				_rightBtn._currentState =  TouchState.PRESSED;
			}
			else if(_upMoveBtn.Contains(touchPos))
			{
				_jumpBtn._currentState =  TouchState.PRESSED;
			}
			else if(_meelAttackBtn.Contains(touchPos))
			{
				_meleeBtn._currentState = TouchState.PRESSED;
			}
			else if(_rangeAttackBtn.Contains(touchPos))
			{
				_fireBtn._currentState =  TouchState.PRESSED;
			}
			else if(_specialSkillBtn.Contains(touchPos))
			{
				_splSkillBtn._currentState =  TouchState.PRESSED;
			}
		}
	
}


 
    /// <summary>
    /// Returns +1 for right, -1 for left and 0 otherwise. Right wins if both are held. Returns 0
    /// while IsFireHitted is set, so knockback is not overwritten.
    /// </summary>
    public float PlayerMove()
    {
		float movement = 0.0f;
		
		if(!IsFireHitted)
		{
			if(_rightBtn._currentState == TouchState.PRESSED || Input.GetKey(KeyCode.D))
			{
				movement = 1.0f;
				
			}
			else if(_leftBtn._currentState == TouchState.PRESSED || Input.GetKey(KeyCode.A))
			{
				movement = -1.0f;
			}
		}

		return movement;

    }

    /// <summary>
    /// Returns true whenever jump is held; callers check IsNormalJump or IsDoubleJump to see
    /// whether a jump was granted. Holding the button keeps jumpCounter at 1, and only a release
    /// while airborne advances it to 2. A second jump therefore needs release and re-press: the
    /// re-press sets IsDoubleJump and moves the counter to 3. A grounded frame without a press
    /// resets everything.
    /// </summary>
    public bool PlayerJump()
    {
	  if (_jumpBtn._currentState == TouchState.PRESSED || Input.GetKey(KeyCode.W))
	  {
		if (!IsNormalJump && jumpCounter==0 )
		{
			IsNormalJump = true;
			jumpCounter = 1;
			
			// Counts jumps for a mission only when the game was started on mission 10.
			if (MissionManager._instance._startingMission == 10 )
			{
				MissionManager._instance._m11PlayerJumpCountAtGame++;
			}
			// Jumping ends the standing-on-enemy condition so horizontal input is cleared normally
			// again.
			IsplayerStandingOnEnemy = false;
			
		}
		else
		{
		    
			if (jumpCounter == 2)
			{
				IsDoubleJump = true;
				jumpCounter = 3;

			}
		}

		return true;
	  }
	else
	{
		if (!playerController.isGrounded)
		{

			if (jumpCounter ==1)
			{
				jumpCounter = 2;
			}

			// After the double-jump press is released, the counter returns to 0. IsNormalJump
			// stays true, so no further jump is granted until landing.
			if (jumpCounter >2)
			{
				jumpCounter= 0;
			}
		}
		else
		{
			jumpCounter = 0;

			IsNormalJump = false;
			IsDoubleJump = false;

		}
			
		}

	    return false;
    }

    public bool PlayerShoot()
    {
	   // Has side effects on every call: a press clears IsPlayedWithOnlyBatAtGame, and a release
	   // resets the rifle timer and the single-shot latch. It is polled several times per frame.
	   if (_fireBtn._currentState == TouchState.PRESSED || Input.GetKey(KeyCode.F))
	   {

		MissionManager._instance.IsPlayedWithOnlyBatAtGame = false;
		
		return true;
	  }
	else
	{
		_assaultRifleCyleTime = 0.25f;
		IsGunFired = false;
		return false;
	}



    }

    public bool PlayerMeelAttack()
    {
	
		if (_meleeBtn._currentState == TouchState.PRESSED || Input.GetKey(KeyCode.G))
		{
			return true;
		}

		return false;
    }

    public bool PlayerSplSkillAttack()
    {
		
		if (_splSkillBtn._currentState == TouchState.PRESSED || Input.GetKey(KeyCode.R))
		{
			return true;
		}
		else
		{
			return false;
		}

    }

    /// <summary>
    /// Function to Check the current state of player is complete or not before transeting to new state
    /// </summary>
    /// <returns><c>true</c>, if previous state is complete, <c>false</c> otherwise.</returns>
    bool IsPreviousStateComplete()
    {
        // Returns true when updateplayer should choose a new state, false when the current state
        // keeps control. While a non-idle animation plays, each case may steer, fire or switch
        // state itself; a case that only breaks ends with false. Once the animation stops, or
        // while idle, cleanup runs and true is returned, except for airborne jump, double-jump and
        // fall states.
        if ((_playerAnimation.isPlaying) && (curState != E_PLAYERSTATE.e_IDLE))
        {
            switch (curState)
            {
            case E_PLAYERSTATE.e_REACTONHIT:
                {


				// The player may turn and steer during a hit reaction, but PlayerMove yields 0
				// until IsFireHitted is cleared.
				if(PlayerMove() != 0.0f)
				{
				IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
				float hspeed = PlayerMove();
				Vector3 dir = new Vector3(hspeed, 0, 0);
				transform.LookAt(transform.position + dir);
				_player.moveDirection.x = hspeed;

				}

				if (PlayerJump() && !IsDoubleJump)
				{
					_player.moveDirection.y = _player.playerMaxJumpHeight;
					updateAnimState(E_PLAYERSTATE.e_JUMP);
				}


                    // Stops a pending shotgun cock sound queued by the e_SHOOT animation.
                    CancelInvoke("PlayCock");
                    break;
                }

			// Melee states do nothing here and return false, so the swing animation plays to its
			// end before a new state is chosen.
			case E_PLAYERSTATE.e_MEELATTACK:
			{
				break;
			}
			
			case E_PLAYERSTATE.e_RUNMEELATTACK:
			{
				break;
			}
            case E_PLAYERSTATE.e_SHOOT:
                {

					if(PlayerMove() != 0.0f)
					{
						IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
						float hspeed = PlayerMove();
						Vector3 dir = new Vector3(hspeed, 0, 0);
						transform.LookAt(transform.position + dir);
						_player.moveDirection.x = hspeed;

						//guage up the button pressdown time
						_moveBtnDownTime += Time.deltaTime*20;
						if (_moveBtnDownTime > _player.playerMovementSpeed)
						{
							_moveBtnDownTime = _player.playerMovementSpeed;
						}

						_player.moveDirection.x *= _moveBtnDownTime;
						if (_player.moveDirection.x >3.0f || _player.moveDirection.x < -3.0f)
						{
						//run shoot anim
						   updateAnimState(E_PLAYERSTATE.e_RUN_SHOOT);
						}
						else if (!PlayerShoot())
						{
						   CancelInvoke("PlayCock");
						   updateAnimState(E_PLAYERSTATE.e_IDLE);
						}
						else
						{
							updateAnimState(E_PLAYERSTATE.e_SHOOT);
						}
					}
					else
					{
						_moveBtnDownTime = 0.0f;
						_player.moveDirection.x = 0;
						updateAnimState(E_PLAYERSTATE.e_SHOOT);

					}

					if(PlayerJump() && !IsDoubleJump)
					{
							_player.moveDirection.y = _player.playerMaxJumpHeight;
							CancelInvoke("PlayCock");
							updateAnimState(E_PLAYERSTATE.e_JUMP_SHOOT);
					}

					// Assault rifle fire is automatic while the state holds: a shot each time the
					// timer passes 0.25 s. At 60 fps that is roughly every 16 frames.
					if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
					{
						_assaultRifleCyleTime +=Time.deltaTime;

						if (_assaultRifleCyleTime > 0.25f)
						{
							Fire();
							_assaultRifleCyleTime = 0.0f;
						}

						if(!PlayerShoot())
						{
							updateAnimState(E_PLAYERSTATE.e_IDLE);
						}
					}




					break;
                }

            case E_PLAYERSTATE.e_RUN_SHOOT:
                {

					if(PlayerMove() != 0.0f)
					{
						IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
						float hspeed = PlayerMove();
						Vector3 dir = new Vector3(hspeed, 0, 0);
						transform.LookAt(transform.position + dir);
						_player.moveDirection.x = hspeed;
						//guage up the button pressdown time
						_moveBtnDownTime += Time.deltaTime*20;
						if (_moveBtnDownTime > _player.playerMovementSpeed)
						{
							_moveBtnDownTime = _player.playerMovementSpeed;
						}

						_player.moveDirection.x*=_moveBtnDownTime;
					}
					else
					{
						// When steering stops, the run-shoot state drops back to a standing shoot.
						_moveBtnDownTime = 0.0f;
						_player.moveDirection.x = 0;
						updateAnimState(E_PLAYERSTATE.e_SHOOT);
					}

					if(PlayerJump() && !IsDoubleJump)
					{
							_player.moveDirection.y = _player.playerMaxJumpHeight;
							updateAnimState(E_PLAYERSTATE.e_JUMP_SHOOT);
					}

					if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
					{
						_assaultRifleCyleTime +=Time.deltaTime;
						
						if (_assaultRifleCyleTime > 0.25f)
						{
							Fire();
							_assaultRifleCyleTime = 0.0f;
						}
						
						if(!PlayerShoot())
						{
							updateAnimState(E_PLAYERSTATE.e_IDLE);
						}
					}

                    break;
                }

            case E_PLAYERSTATE.e_FALL:
                {
				// Landing hands control back to updateplayer straight away.
				if(playerController.isGrounded)
				{
					return true;
				}

				if(PlayerMove() != 0.0f)
				{
				IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
				_player.moveDirection.x = PlayerMove();
				transform.LookAt(transform.position + new Vector3(_player.moveDirection.x, 0, 0));

				//guage up the button pressdown time
				_moveBtnDownTime += Time.deltaTime*10;
				if (_moveBtnDownTime > _player.playerMovementSpeed)
				{
					_moveBtnDownTime = _player.playerMovementSpeed;
				}
				_player.moveDirection.x*=_moveBtnDownTime;
				}
				else
				{
				_moveBtnDownTime = 0.0f;
				_player.moveDirection.x = 0;
				}
                    break;
                }

            //Jump
            case E_PLAYERSTATE.e_JUMP:
                {

				// Shooting in the air is only allowed before the double jump is armed. Shotgun and
				// pistol fire once per press through the IsGunFired latch, and the rifle fires
				// every frame the button is held in this state.
				if (PlayerShoot() && !IsDoubleJump)
				{


					//Shotgun gunShot run once per pause
					if(!IsGunFired || StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
					{
						Fire();
					}
					//animation = shoot
					updateAnimState(E_PLAYERSTATE.e_JUMP_SHOOT);
				}

				if (PlayerMeelAttack() && !IsDoubleJump)
				{
					updateAnimState(E_PLAYERSTATE.e_JUMP_MELEEATTACK);
				}
                // The second jump resets vertical speed to the full jump height, so it works
                // regardless of the current fall speed.
                if (PlayerJump()  && IsDoubleJump)
                {
					_player.moveDirection.y = _player.playerMaxJumpHeight;
					IsDoubleJump = false;
					updateAnimState(E_PLAYERSTATE.e_DOUBLEJUMP);
                }

					if(PlayerMove()!= 0.0f)
					{
						IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
						
						 // Air steering in a plain jump uses full playerMovementSpeed at once,
						 // with no ramp.
						 _player.moveDirection.x = PlayerMove()*_player.playerMovementSpeed;
						transform.LookAt(transform.position + new Vector3(_player.moveDirection.x, 0, 0));
					}
				
					// Checked against curState because the calls above may already have switched
					// the state this frame.
					if (playerController.isGrounded && curState == E_PLAYERSTATE.e_JUMP)
					{
					updateAnimState(E_PLAYERSTATE.e_IDLE);
					}

                break;
                }

			case E_PLAYERSTATE.e_DOUBLEJUMP:
			{

				// During a double jump only steering is handled; attack input is ignored until the
				// state ends.
				if(PlayerMove()!= 0.0f)
				{
					IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
				

					_player.moveDirection.x = PlayerMove()*_player.playerMovementSpeed;
					transform.LookAt(transform.position + new Vector3(_player.moveDirection.x, 0, 0));
				}
				break;
			}
			//jump shoot
			case E_PLAYERSTATE.e_JUMP_SHOOT:
			{

				if(PlayerMove()!= 0.0f)
				{
					IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
					
					float hspeed = PlayerMove();
					
					Vector3 dir = new Vector3(hspeed, 0, 0);
					transform.LookAt(transform.position + dir);
					_player.moveDirection.x = hspeed;
					//guage up the button pressdown time
					_moveBtnDownTime += Time.deltaTime*20;
					if (_moveBtnDownTime > _player.playerMovementSpeed)
					{
						_moveBtnDownTime = _player.playerMovementSpeed;
					}
					
					_player.moveDirection.x *=_moveBtnDownTime;
				}

				if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
				{
					_assaultRifleCyleTime +=Time.deltaTime;
					
					if (_assaultRifleCyleTime > 0.25f)
					{
						Fire();
						_assaultRifleCyleTime = 0.0f;
					}
					
				}

				if (playerController.isGrounded && curState == E_PLAYERSTATE.e_JUMP_SHOOT)
				{
					updateAnimState(E_PLAYERSTATE.e_IDLE);
				}


				break;
			}

			case E_PLAYERSTATE.e_JUMP_MELEEATTACK:
			{
				
				if(PlayerMove()!= 0.0f)
				{
					IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;
					
					float hspeed = PlayerMove();
					
					Vector3 dir = new Vector3(hspeed, 0, 0);
					transform.LookAt(transform.position + dir);
					_player.moveDirection.x = hspeed;
					//guage up the button pressdown time
					_moveBtnDownTime += Time.deltaTime*20;
					if (_moveBtnDownTime > _player.playerMovementSpeed)
					{
						_moveBtnDownTime = _player.playerMovementSpeed;
					}
					
					_player.moveDirection.x *=_moveBtnDownTime;
				}
				
				break;
			}

			//special skill
			case E_PLAYERSTATE.e_SPECIALSKILL:
			{
				break;
			}

			default:
			{
				return true;
			}
			
			}

        }
        else
        {
            if (!_playerAnimation.isPlaying)
            {
                 // A pistol shot fires when its shoot animation finishes, not when the button is
                 // pressed; updateplayer fires straight away only for the shotgun.
                 if ((!IsGunFired) &&  ((curState == E_PLAYERSTATE.e_SHOOT)
                            || (curState == E_PLAYERSTATE.e_RUN_SHOOT)
                            || (curState == E_PLAYERSTATE.e_JUMP_SHOOT)))
                            {
						      if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
						      {
						        Fire();

						      }
                            }


					if(playerController.isGrounded)
					{
					if ((curState == E_PLAYERSTATE.e_JUMP) || (curState == E_PLAYERSTATE.e_JUMP_SHOOT) )
					{
					    updateAnimState(E_PLAYERSTATE.e_IDLE);
					}
					}



					
					// When a swing ends, the attacking flags on this class and on the weapon's
					// MeleeWeaponManager are cleared.
					if ((curState == E_PLAYERSTATE.e_MEELATTACK) ||
					    (curState == E_PLAYERSTATE.e_RUNMEELATTACK) ||
					    (curState == E_PLAYERSTATE.e_JUMP_MELEEATTACK))
					{
						IsplayerMeelAttacking = false;
						_playerMeleeWeaponObj.transform.GetComponent<MeleeWeaponManager>().IsOnAttackMove = false;
                    }
					else if (curState == E_PLAYERSTATE.e_REACTONHIT)
					{

						// A hit that interrupted a swing clears the same flags, plus the hit flag,
						// once the reaction animation ends.
						if ((prevState == E_PLAYERSTATE.e_MEELATTACK) ||
						    (prevState == E_PLAYERSTATE.e_RUNMEELATTACK) ||
						    (prevState == E_PLAYERSTATE.e_JUMP_MELEEATTACK))
						{
							IsFireHitted = false;
							IsplayerMeelAttacking = false;
							_playerMeleeWeaponObj.transform.GetComponent<MeleeWeaponManager>().IsOnAttackMove = false;
						    }
					}
					
                if ((curState == E_PLAYERSTATE.e_RUN_SHOOT) ||
                    (curState == E_PLAYERSTATE.e_RUNMEELATTACK))
                {
					// Setting e_NONE makes a repeated e_RUN_SHOOT or e_RUNMEELATTACK request count
					// as a change in updateAnimState, so the animation replays.
					curState = E_PLAYERSTATE.e_NONE;
                }
				
				if (!playerController.isGrounded)
				{
					if ((curState == E_PLAYERSTATE.e_JUMP) ||
						(curState == E_PLAYERSTATE.e_DOUBLEJUMP) ||
						(curState == E_PLAYERSTATE.e_FALL))
					{
						return false;
					}
				}
		  }
		  else
		  {
				// Reached while an animation plays in idle; the hit flag is cleared here so
				// steering works again.
				if (curState == E_PLAYERSTATE.e_IDLE)
				{
					IsFireHitted = false;
				}
		  }
			return true;
		}

		return false;
    }


    void updateplayer()
    {

		// While the current state keeps control, only gravity and the velocity set by that state's
		// branch are applied.
		if (!IsPreviousStateComplete())
		{
			//added gravity
			_player.moveDirection.y -= _player.gravity * Time.deltaTime;
			
			// Displacement is velocity × frame time × _playerMoveSpeed. For example, x 3 at 0.02 s
			// and 1.2 moves 0.072 units.
			playerController.Move(_player.moveDirection * Time.deltaTime*_playerMoveSpeed);
			
			return;
		}


    	
		E_PLAYERSTATE movState = E_PLAYERSTATE.e_IDLE;
		
		if (PlayerMove() !=0.0f)
		{
			IsPlayerRightFaced = (PlayerMove() == 1.0f)?true:false;

			// A fresh vector is built while moving, which also zeroes any vertical speed built up
			// so far.
			_player.moveDirection = new Vector3 (PlayerMove(), 0, 0);
			transform.LookAt(transform.position+_player.moveDirection);

			//guage up the button pressdown time
			_moveBtnDownTime += Time.deltaTime*10;
			if (_moveBtnDownTime > _player.playerMovementSpeed)
			{
				_moveBtnDownTime = _player.playerMovementSpeed;
			}
			_player.moveDirection.x*=_moveBtnDownTime;

			if(_player.moveDirection.x > 1.0f || _player.moveDirection.x<-1.0f)
				movState = E_PLAYERSTATE.e_RUN;
		}
		else
		{
			// While standing on an enemy, the push velocity set by OnTriggerStay is kept instead
			// of being cleared.
			if(!IsplayerStandingOnEnemy)
			{
				_moveBtnDownTime = 0.0f;
				_player.moveDirection.x = 0;
			}
		}

		if (playerController.isGrounded)
		{
			
			// The skill prefab spawns right away. A jump, melee or shot chosen below in the same
			// frame replaces e_SPECIALSKILL in movState.
			if(PlayerSplSkillAttack() && IsSplSkillBtnActive)
			{
				movState = E_PLAYERSTATE.e_SPECIALSKILL;
				IsSplSkillBtnActive = false;
				SetSpecialSkillAtplayer();

				if (MissionManager._instance._startingMission == 13 )
				{
					MissionManager._instance._m14SpecialSkillUsedCountAtGame++;
				}
			}

			// PlayerJump runs first and may set IsNormalJump in this same evaluation.
			if (PlayerJump() && IsNormalJump)
			{

				_player.moveDirection.y = _player.playerMaxJumpHeight;
				movState = E_PLAYERSTATE.e_JUMP;

			}
			else if (!PlayerShoot() && PlayerMeelAttack())
			{
					
					if(movState == E_PLAYERSTATE.e_RUN)
					{
						movState = E_PLAYERSTATE.e_RUNMEELATTACK;
					}
					else
					{


						// short forward when attack
						{
							movState = E_PLAYERSTATE.e_MEELATTACK;
							
							if(IsPlayerRightFaced)
							{
								_player.moveDirection = new Vector3(1, 0, 0);
							}
							else
							{
								_player.moveDirection = new Vector3(-1, 0, 0);
							}
							// A standing swing nudges the player 0.15 units per second forward in
							// the facing direction.
							_player.moveDirection*= 0.15f;
						}
					}
				
				}
				else if (PlayerShoot())
				{
				// With the latch set and a non-rifle weapon, movState stays idle or run, so
				// holding fire after a shotgun or pistol shot does not re-enter a shoot state.
				if (!IsGunFired || StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
				{
				// Only the shotgun fires here. The pistol fires when its animation ends, and the
				// rifle fires from the cycle timer in the shoot states.
				if (StatsManager._instance._playerRangedWeapon != StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL &&
				    StatsManager._instance._playerRangedWeapon != StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
						{
							Fire();
						}
					
					if(movState == E_PLAYERSTATE.e_RUN)
					{
					  movState = E_PLAYERSTATE.e_RUN_SHOOT;
					}
					else
					{
					  movState = E_PLAYERSTATE.e_SHOOT;
					}
				}

			}
		}


        else
        {
            // While airborne, a granted double jump takes priority. Otherwise, running off a ledge
            // at more than 2 units per second becomes a fall.
            if (PlayerJump() && IsDoubleJump)
            {

                _player.moveDirection.y = _player.playerMaxJumpHeight;
			   IsDoubleJump = false;
                movState = E_PLAYERSTATE.e_DOUBLEJUMP;

            }
            else if ((curState == E_PLAYERSTATE.e_RUN) ||
                     (curState == E_PLAYERSTATE.e_RUN_SHOOT) ||
                     (curState == E_PLAYERSTATE.e_RUNMEELATTACK))
	        {
		        if ((_player.moveDirection.x > 2.0f) || (_player.moveDirection.x < -2.0f))
		        {
		            movState = E_PLAYERSTATE.e_FALL;
		        }
	        }
        }

			// Gravity reduces vertical speed every frame. Since y is zeroed only while moving
			// horizontally, fall speed builds up when there is no input.
			_player.moveDirection.y -= _player.gravity * Time.deltaTime;
			
			playerController.Move(_player.moveDirection * Time.deltaTime*_playerMoveSpeed);

			updateAnimState(movState);

    }

	///<summary>
	///Funciton to set specia skill at player position.
	///instantiates based on the character selection
	/// </summary>
	void  SetSpecialSkillAtplayer()
	{
		// Each character gets one skill prefab at its own offset above the player, one usage event
		// and one active flag.
		flurryDict.Clear();

		switch (StatsManager._instance._selectedPlayer) 
		{
		case StatsManager.E_SELECTED_PLAYER.e_PLAYER_ONE:
		{
			//load N instaniate the character specific sp.skill
			GameObject spikesObj = Resources.Load ("SpikeWavePref") as GameObject;
			flurryDict.Add("PowerUsed","SpikeWave");
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUsed, "PowerUsed", flurryDict["PowerUsed"]);
			Instantiate(spikesObj, transform.position, spikesObj.transform.rotation);
			IsPlayerSpikesActive = true;
			break;
		}
		case StatsManager.E_SELECTED_PLAYER.e_PLAYER_TWO:
		{
			//load N instaniate the character specific sp.skill
			GameObject thunderObj = Resources.Load ("FreezePref") as GameObject;
			flurryDict.Add("PowerUsed","Freeze");
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUsed, "PowerUsed", flurryDict["PowerUsed"]);
			//instantiate at desired position
			Vector3 newPos = new Vector3(transform.position.x, transform.position.y+1.75f, transform.position.z-0.1f);
			Instantiate(thunderObj, newPos, thunderObj.transform.rotation);
			IsPlayerFreezeActive = true;
			break;
		}
		case StatsManager.E_SELECTED_PLAYER.e_PLAYER_THREE:
		{
			//load N instaniate the character specific sp.skill
			GameObject thunderObj = Resources.Load ("MetorShowerPref") as GameObject;
			flurryDict.Add("PowerUsed","Storm");
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUsed, "PowerUsed", flurryDict["PowerUsed"]);
			//instantiate at desired position
			Vector3 newPos = new Vector3(transform.position.x, transform.position.y + 0.95f, transform.position.z);
			Instantiate(thunderObj, newPos, thunderObj.transform.rotation);
			IsPlayerThunderActive = true;
			break;
		}
		case StatsManager.E_SELECTED_PLAYER.e_PLAYER_FOUR:
		{
			//load N instaniate the character specific sp.skill
			GameObject spObj = Resources.Load ("LifeStealPref") as GameObject;
			flurryDict.Add("PowerUsed","LifeSteal");
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUsed, "PowerUsed", flurryDict["PowerUsed"]);
			//instantiate at desired position
			Vector3 newPos = new Vector3(transform.position.x - 0.5f, transform.position.y + 1.5f, transform.position.z-0.1f);
			Instantiate(spObj, newPos, spObj.transform.rotation);
			IsPlayerLifeStealActive = true;
			break;
		}
		case StatsManager.E_SELECTED_PLAYER.e_PLAYER_FIVE:
		{
			//load N instaniate the character specific sp.skill
			GameObject spObj = Resources.Load ("SheildPref") as GameObject;
			flurryDict.Add("PowerUsed","Sheild");
			FlurySystem.LogGameEvent(FlurySystem.Scenarios.PowerupUsed, "PowerUsed", flurryDict["PowerUsed"]);
			//instantiate at desired position
			Vector3 newPos = new Vector3(transform.position.x, transform.position.y + 2.0f, transform.position.z);
			Instantiate(spObj, newPos, spObj.transform.rotation);
			IsplayerSheildActive = true;
			break;
		}

		}

	}

    /// <summary>
    /// Handles the state changes in player
    /// </summary>
    /// <param name="mState">M state.</param>
    void updateAnimState(E_PLAYERSTATE mState)
    {
	  // Same-state calls are ignored, except e_MEELATTACK, which restarts on every call so
	  // repeated presses replay the swing. prevState is only updated on an accepted change.
	  if ((curState != mState) || (curState == E_PLAYERSTATE.e_MEELATTACK))
	    {
	        prevState = curState;
	        curState = mState;

	        switch (mState)
	        {

	        case E_PLAYERSTATE.e_IDLE:
	            {
	                //to check if character is blaster type or uzi type
	                if (IsNeedForAnimChange() && !IsPlayerInMeleeAttackMode)
	                {
						// Ranged idle uses the rifle pose or the shotgun pose. A pistol in ranged
						// mode uses its own pose, and melee mode uses the default idle.
						if(StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
						{
							_playerAnimation.CrossFade("MC_Idle_03", 0.15f, PlayMode.StopAll);
						}
						else
						{

	                    _playerAnimation.CrossFade("ShotGun_Idle_01", 0.15f, PlayMode.StopAll);
						}
	                }
	                //Blaster type
	                else if (!IsPlayerInMeleeAttackMode && StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
	                {
	                    _playerAnimation.CrossFade("Shoot_Idle_03", 0.15f, PlayMode.StopAll);
	                }
	                //sword type
	                else 
	                {
	                    _playerAnimation.CrossFade("Idle_01", 0.15f, PlayMode.StopAll);
	                }

	                break;
	            }

	        //Run
	        case E_PLAYERSTATE.e_RUN:
	            {
	                if (IsNeedForAnimChange() && !IsPlayerInMeleeAttackMode)
	                {
	                    _playerAnimation.CrossFade("AssaultGun_Run_01", 0.15f, PlayMode.StopAll);
	                }
	                else
	                {
	                    _playerAnimation.CrossFade("Run_01", 0.15f, PlayMode.StopAll);
	                }

	                break;
	            }
		//Jump
	        case E_PLAYERSTATE.e_JUMP:
	            {
	                if (IsNeedForAnimChange() && !IsPlayerInMeleeAttackMode)
	                {
	                    _playerAnimation.CrossFade("MC_Jump_Shoot_01", 0.15f, PlayMode.StopAll);
	                }
	                else
	                {
	                    _playerAnimation.CrossFade("Jump_02", 0.15f, PlayMode.StopAll);
	                }

	                break;
	            }
		//Double Jump
		case E_PLAYERSTATE.e_DOUBLEJUMP:
		{
			if (IsNeedForAnimChange() && !IsPlayerInMeleeAttackMode)
			{
				_playerAnimation.CrossFade("MC_DoubleJump_01", 0.15f, PlayMode.StopAll);
			}
			else
			{
				_playerAnimation.CrossFade("DoubleJump_02", 0.15f, PlayMode.StopAll);
			}
			
			break;
		}
		//Jump Shoot		
		case E_PLAYERSTATE.e_JUMP_SHOOT:
		{
			{
				// Jump-shoot switches to ranged mode by hiding the melee weapon and showing the
				// ranged one.
				IsPlayerInMeleeAttackMode = false;
				_playerMeleeWeaponObj.SetActiveRecursively(false);
				if (!_playerRangeWeaponObj.active)
				{
					_playerRangeWeaponObj.SetActiveRecursively(true);
				}  
				if (IsNeedForAnimChange())
				{
					_playerAnimation.CrossFade("MC_Jump_Shoot_01", 0.15f, PlayMode.StopAll);
				}
				else
				{
					_playerAnimation.CrossFade("JumpShoot_03", 0.15f, PlayMode.StopAll);
				}
				
				break;
			}
		}
		//Jump meel Attack
		case E_PLAYERSTATE.e_JUMP_MELEEATTACK:
		{
			{
				// Stopping first makes the swing start from its first frame rather than blending
				// from the middle.
				_playerAnimation.Stop();
				bulletsFired = 0;
				IsPlayerInMeleeAttackMode = true;
				IsplayerMeelAttacking = true;
				_playerMeleeWeaponObj.SetActiveRecursively(true);
				_playerMeleeWeaponObj.transform.GetComponent<MeleeWeaponManager>().IsOnAttackMove = true;
				
				// Melee states show the melee weapon and hide the ranged one, the reverse of the
				// shooting states.
				_playerRangeWeaponObj.SetActiveRecursively(false);
				
				if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
				{
					_soundHandlerInst.Play("baseballswoosh_1",false);
				}
				else
				{
					_soundHandlerInst.Play("Woosh",false);
				}
				_playerAnimation.CrossFade("JumpSwordHit_02", 0.15f, PlayMode.StopAll);
				break;
			}
		}
			//melee attack
	        case E_PLAYERSTATE.e_MEELATTACK:
	            {
	                _playerAnimation.Stop();
	                bulletsFired = 0;
	                IsPlayerInMeleeAttackMode = true;
	                IsplayerMeelAttacking = true;
	                _playerMeleeWeaponObj.SetActiveRecursively(true);
	                _playerMeleeWeaponObj.transform.GetComponent<MeleeWeaponManager>().IsOnAttackMove = true;
	                
	                _playerRangeWeaponObj.SetActiveRecursively(false);


	                if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
	                {
	                    _soundHandlerInst.Play("baseballswoosh_1",false);
	                }
	                else
	                {
	                    _soundHandlerInst.Play("Woosh",false);
	                }
	                _playerAnimation.CrossFade("SwordAttack_02", 0.15f, PlayMode.StopAll);

	                break;
	            }
	        //Run Melee Attack
	        case E_PLAYERSTATE.e_RUNMEELATTACK:
					{


	                bulletsFired = 0;
	                IsPlayerInMeleeAttackMode = true;
	                IsplayerMeelAttacking = true;
	                _playerMeleeWeaponObj.SetActiveRecursively(true);
	                _playerMeleeWeaponObj.transform.GetComponent<MeleeWeaponManager>().IsOnAttackMove = true;
	               
	                _playerRangeWeaponObj.SetActiveRecursively(false);
	                
	                
	                if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT)
	                {
	                    _soundHandlerInst.Play("baseballswoosh_1",false);
	                }
	                else
	                {
	                    _soundHandlerInst.Play("Woosh",false);
	                }

	                _playerAnimation.CrossFade("RunSwordHit_02", 0.15f, PlayMode.StopAll);
	                break;
	            }
		//Range shoot

			case E_PLAYERSTATE.e_SHOOT:
			{
				IsPlayerInMeleeAttackMode = false;
				_playerMeleeWeaponObj.SetActiveRecursively(false);
                if (!_playerRangeWeaponObj.active)
                {
	                    _playerRangeWeaponObj.SetActiveRecursively(true);
	                }

				if (IsNeedForAnimChange())
				{
					//custom for assault rifle
					if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
					{
						_playerAnimation.CrossFade("AssualtShoot_01", 0.15f, PlayMode.StopAll);
					}
					else
					{

					_playerAnimation.CrossFade("ShotGun_Shoot_01", 0.15f, PlayMode.StopAll);
					// The shotgun queues a cock sound 0.5 s after the shot. Several paths in
					// IsPreviousStateComplete cancel it when the state is left early.
					Invoke("PlayCock",0.5f);
					}
				}
				else
				{
					_playerAnimation.CrossFade("Shoot_06", 0.15f, PlayMode.StopAll);
				}

				break;
			}
		//Run Shoot
	        case E_PLAYERSTATE.e_RUN_SHOOT:
	            {
	                IsPlayerInMeleeAttackMode = false;
	                _playerMeleeWeaponObj.SetActiveRecursively(false);
	                if (!_playerRangeWeaponObj.active)
	                {
	                    _playerRangeWeaponObj.SetActiveRecursively(true);
	                }
	                // IsPlayerInMeleeAttackMode has just been set to false, so this choice depends
	                // only on the weapon type.
	                if (IsNeedForAnimChange() && !IsPlayerInMeleeAttackMode)
	                {
	                    _playerAnimation.CrossFade("MC_Run_Shoot_01", 0.15f, PlayMode.StopAll);
	                }
	                else
	                {
	                    _playerAnimation.CrossFade("RunShoot01", 0.15f, PlayMode.StopAll);
	                }

	                break;
	            }
		//hit react

			case E_PLAYERSTATE.e_REACTONHIT:
			{
				_soundHandlerInst.Play("impact_baseballbat",false);
				_playerAnimation.CrossFade("HitReaction_03", 0.15f, PlayMode.StopAll);
				break;
			}

		//fall
			case E_PLAYERSTATE.e_FALL:
			{
				if (IsNeedForAnimChange() && !IsPlayerInMeleeAttackMode)
				{
					_playerAnimation.CrossFade("MC_Jump_Shoot_01", 0.15f, PlayMode.StopAll);
				}
				else
				{
					_playerAnimation.CrossFade("Jump_02", 0.15f, PlayMode.StopAll);
				}
				break;
			}
		//special skill

			case E_PLAYERSTATE.e_SPECIALSKILL:
			{
				_playerAnimation.CrossFade("SpecialSkill_01", 0.15f, PlayMode.StopAll);
				break;
			}

	        }
    }


}
	
	/// <summary>
	/// Invoked by name from the e_SHOOT animation change.
	/// </summary>
	void PlayCock()
	{
		_soundHandlerInst.Play("shotguncock_1",false);
	}
	
	///<summary>
	///Function to check for animation needs updation for weapons like assault and Shotgun
	/// </summary>
	bool IsNeedForAnimChange()
    {
        // True for the assault rifle and the shotgun, which have their own animation set. The
        // pistol and melee use the default clips.
        if ((StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE) ||
            (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN))
        {
            return true;
        }
        return false;
    }
	
	void Update ()
	{
		if (GlobalVariables._instance.IsInGameFreeze)
		{
			// While frozen, the animation is stopped every frame. The flag lets the branch below
			// resume it once after the freeze ends.
			_playerAnimation.Stop();
			_toggleMoveFreeze = true;
			return;
		}
		else
		{
			if(_toggleMoveFreeze)
			{
				_toggleMoveFreeze = false;
				_playerAnimation.Play();
			}
		}
		
		if(!GlobalVariables._instance.IsGameStarted) return;
		if(GlobalVariables._instance.IsGameOver) return;
		if(GlobalVariables._instance.IsGameOnHold) return;
		if(GlobalVariables._instance.IsGamePaused) return;


		// Pins the player to the z = 0 plane, so collisions cannot push it in depth.
		transform.position = new Vector3(transform.position.x,transform.position.y,0.0f);

	// Input is gathered before updateplayer so the button states match this frame. The cooldown
	// runs after so a skill fired this frame starts counting at once.
	if (GlobalVariables._instance.IsThisBrowserBuild)
		{
			MouseInput();
		}
		else
		{
			TouchInput();
		}

		updateplayer();

		//to give cooldown reloading time for super sp.skills
		SpecialSkillCoolDown();


		//if Soul acquired make fx glow
		if (IsSoulAcquireActive)
		{
			// The glow follows the player 1.2 units up and 0.5 units toward the camera until 2.5 s
			// have passed.
			Vector3 _newGlowPos = new Vector3(transform.position.x, transform.position.y+1.2f, transform.position.z-0.5f);
			_soulAcquireGlowObj.transform.position = _newGlowPos;
			
			_soulAcquiredGlowTime += Time.deltaTime*1;
			if (_soulAcquiredGlowTime > 2.5f)
			{
				_soulAcquiredGlowTime = 0.0f;
				IsSoulAcquireActive = false;
				Destroy(_soulAcquireGlowObj);
			}
		}

	}

	
	void SpecialSkillCoolDown()
	{
		
		if (IsSplSkillBtnActive == false)
		{
			// Remaining seconds = the character's stat at index 1 minus the truncated elapsed
			// time. For example, a stat of 10 at 3.7 s elapsed shows 7. At zero or below, the
			// button reactivates and both counters reset.
			_splSkillElapsedTime += Time.deltaTime;
			
			
			switch (StatsManager._instance._selectedPlayer)
			{
			case StatsManager.E_SELECTED_PLAYER.e_PLAYER_ONE:
			{
				_splSkillCoolDownTime = StatsManager._instance._splSkillSpikeProperties_D[1];
				
				_splSkillCoolDownTime -= (int)_splSkillElapsedTime;
				
				if (_splSkillCoolDownTime <= 0)
				{
					IsSplSkillBtnActive = true; 
					_splSkillCoolDownTime = 0;
					_splSkillElapsedTime = 0.0f;
				}
				break;
			}
				
			case StatsManager.E_SELECTED_PLAYER.e_PLAYER_TWO:
			{
				_splSkillCoolDownTime = StatsManager._instance._splSkillFreezeProperties_D[1];
				
				_splSkillCoolDownTime -= (int)_splSkillElapsedTime;
				
				if (_splSkillCoolDownTime <= 0)
				{
					IsSplSkillBtnActive = true; 
					_splSkillCoolDownTime = 0;
					_splSkillElapsedTime = 0.0f;
				}
				break;
			}
			case StatsManager.E_SELECTED_PLAYER.e_PLAYER_THREE:
			{
				_splSkillCoolDownTime = StatsManager._instance._splSkillThunderProperties_D[1];
				
				_splSkillCoolDownTime -= (int)_splSkillElapsedTime;
				
				if (_splSkillCoolDownTime <= 0)
				{
					IsSplSkillBtnActive = true; 
					_splSkillCoolDownTime = 0;
					_splSkillElapsedTime = 0.0f;
				}
				break;
			}
				
			case StatsManager.E_SELECTED_PLAYER.e_PLAYER_FOUR:
			{
				_splSkillCoolDownTime = StatsManager._instance._splSkillLifeStealProperties_D[1];
				
				_splSkillCoolDownTime -= (int)_splSkillElapsedTime;
				
				if (_splSkillCoolDownTime <= 0)
				{
					IsSplSkillBtnActive = true; 
					_splSkillCoolDownTime = 0;
					_splSkillElapsedTime = 0.0f;
				}
				break;
			}
				
			case StatsManager.E_SELECTED_PLAYER.e_PLAYER_FIVE:
			{
				_splSkillCoolDownTime = StatsManager._instance._splSkillSheildProperties_D[1];
				_splSkillCoolDownTime -= (int)_splSkillElapsedTime;
				
				if (_splSkillCoolDownTime <= 0)
				{
					IsSplSkillBtnActive = true; 
					_splSkillCoolDownTime = 0;
					_splSkillElapsedTime = 0.0f;
				}
				break;
			}
				
			}
		}
	}
	

	/// <summary>
	/// find collided wpoint in the direction firepoint 
	/// </summary>
	Vector3 GetCollidedPointFromThis(Vector3 dir, GameObject currentObj, float len)
	{
		RaycastHit outHit;
		Vector3 resultPt = new Vector3(); ;
		
		Vector3 localAxis = currentObj.transform.TransformDirection(dir);
		localAxis.Normalize();
		
		Vector3 rayStartPt = new Vector3(currentObj.transform.position.x, transform.position.y+1.0f, transform.position.z);
			
		Debug.DrawRay (rayStartPt, localAxis*len, Color.red);
		
		bool IsRayHitted = false;
		float _rayHitDelayTime = 0.0f;
		
		while(!IsRayHitted)
		{	
			_rayHitDelayTime+= Time.deltaTime;
			if(Physics.Raycast (rayStartPt, localAxis, out outHit, len))
			{

				string rayLayerName = LayerMask.LayerToName(outHit.collider.gameObject.layer);


				if(rayLayerName == "Platform_L")
				{
					IsRayHitted = true;
					resultPt = outHit.point;
				}
				
				
			}
			
			if(_rayHitDelayTime > 1.5f)
			{
				IsRayHitted = true;
			}
		}
		
		return resultPt;
		
	}
	void OnGUI()
	{
		// Buttons are drawn only during active, unpaused, unfrozen gameplay with no store open.
		// Their return values are ignored; presses are detected by the input methods instead.
		if (!GlobalVariables._instance.IsStoreActive)
		{
			if(!GlobalVariables._instance.IsInGameFreeze)
			{
				if(!GlobalVariables._instance.IsGamePaused)
				{
					if (GlobalVariables._instance.IsGameStarted)
					{
						if(!GlobalVariables._instance.IsGameOnHold)
						{
							if(!GlobalVariables._instance.IsGameOver)
							{
								GUI.Button(_upMoveBtn, tempBtnTexture,_upMoveStyle);
								
								GUI.Button(_meelAttackBtn, tempBtnTexture,_meelAttackStyle);
								GUI.Button(_rangeAttackBtn, tempBtnTexture,_rangeAttackStyle);

								GUI.Button(_leftMoveBtn, tempBtnTexture,_leftMoveStyle);
								GUI.Button(_rightMoveBtn, tempBtnTexture,_rightMoveStyle);

								/// Draw the outer bg dpad
								GUI.DrawTexture(_dPadBgRect, _dPadTexture);

								//if special skill btn active. draw from bemp spskillbtn layers
								if(IsSplSkillBtnActive)
								{
									
									GUI.Button(_specialSkillBtn, tempBtnTexture,_specialSkillStyle);
								}
								else
								{
									
									
									string coolDownText = string.Empty;
									// Values under 10 get a leading zero, so 7 shows as "07" and
									// 12 as "12".
									if (_splSkillCoolDownTime < 10.0f)
									{
										coolDownText = "0";
									}
									
									//set the required text
									
									coolDownText += _splSkillCoolDownTime;
									
									GUI.Label(_specialSkillBtn, coolDownText, _splSkillTimeStyle);
								
								}

							}
						}

					}

				}

			}

		}



    }

	
	/// <summary>
	/// Lets other components set what IsPreviousStateComplete sees as the state before a hit
	/// reaction.
	/// </summary>
	public void SetPrevState(E_PLAYERSTATE state)
	{
		prevState = state;
	}

	/// <summary>
	/// encapsulation of the UnityEngine.Collider.name function
	/// returns the layer name of the collider
	/// </summary>
	string ColliderLayerName(Collider coll)
	{
		return(LayerMask.LayerToName(coll.gameObject.layer));
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		
		string layerName = LayerMask.LayerToName(hit.collider.gameObject.layer);

		
		// Touching a platform ends any standing-on-enemy condition and restarts its timer.
		if(layerName == "Platform_L")
		{
			_standingOnEnemyTime = 0.0f;
			IsplayerStandingOnEnemy = false;
		}
			if (hit.collider.tag == "MoveObject")
		{

		}

		
	}
	
	
	void OnTriggerStay(Collider coll)
	{
		string layerName = LayerMask.LayerToName(coll.gameObject.layer);
		

		
		// The timer adds up overlap with any of the three enemy layers and is not reset on exit.
		// Past 2.5 s, each frame of overlap pushes the player away at 1 unit per second and
		// requests the hit reaction, which updateAnimState ignores while it is already the current
		// state.
		if((layerName == "Melee_AI_L") ||  (layerName == "Ranged_AI_L") ||  (layerName == "Bloated_AI_L"))
		{
			
			_standingOnEnemyTime += Time.deltaTime;
			
			if(_standingOnEnemyTime > 2.5f)
			{
				IsplayerStandingOnEnemy = true;
				
				//add reaction to the player
				float axis; 
				
				// Pushed away from the enemy, to the side of it the player stands on.
				Vector3 dir = transform.position - coll.transform.position;
				
				dir.Normalize();
				axis  = dir.x;
				
				
				// Keeps only the sign of the horizontal offset: +1 when the player is right of the
				// enemy, -1 when left, and 0 when directly above or below.
				if(axis > 0) 
				{
					axis = 1; 
				}
				
				else if(axis < 0)
				{ 
					axis  = -1; 
				}
				
				else 
				{
					axis = 0;
				}


				_player.moveDirection = new Vector3(axis, 0, 0);
				_player.moveDirection *= 1.0f;
				
				updateAnimState(E_PLAYERSTATE.e_REACTONHIT);
			}
			
		}



	}

	void OnTriggerEnter(Collider coll)
	{
		
		//collider with enemies and sets damage..
		
		string layerName = LayerMask.LayerToName(coll.gameObject.layer);
		
		switch (layerName)
		{
			
		case "FireBall_L":
		{


			// The shield blocks this hit entirely. Otherwise the player is knocked back at 2 units
			// per second away from the fireball and damaged.
			if(!IsplayerSheildActive)
			{
				float axis; 
			
					Vector3 dir = transform.position - coll.transform.position;
				
					dir.Normalize();
				axis  = dir.x;
				
			    if(axis > 0) 
					{ 
						axis = 1; 
					}
				
				else if(axis < 0)
				{ 
				    axis  = -1; 
				}
				
				else 
				{
						axis = 0;
				}
			
				_player.moveDirection = new Vector3(axis, 0, 0);
			
				_player.moveDirection *= 2.0f;


				IsFireHitted = true;

				updateAnimState(E_PLAYERSTATE.e_REACTONHIT);
				SetPlayerDamage(E_ENEMY_TYPE.e_RANGED);


				//disable collider now, coz fireball moves farow towards player
				//for a while when hit occors.
				coll.transform.GetComponent<BoxCollider>().enabled = false;

			}

			break;

		}
		
		case "MeleeAI_ARM_L":
		{
		
		if(!IsplayerSheildActive)
		{
			float axis; 
			
			Vector3 dir = transform.position - coll.transform.position;
			
			dir.Normalize();
			axis  = dir.x;
			
			
			if(axis > 0) 
			{ 
				axis = 1; 
			}
			
			else if(axis < 0)
			{ 
				axis  = -1; 
			}
			
			else 
			{
				axis = 0;
			}

			// This case sets no knockback velocity; axis is used only to place the blood effect.
			IsFireHitted = true;
			
			updateAnimState(E_PLAYERSTATE.e_REACTONHIT);
				SetPlayerDamage(E_ENEMY_TYPE.e_MELEE);

			GameObject bloodObj = Resources.Load ("PlayerBloodPref") as GameObject;

		// Blood is offset 0.3 to the right by default. When facing right, it becomes 0.35 × axis:
		// for example, an attacker on the right gives axis -1 and an offset of -0.35.
		float offsetX = 0.3f;
		
		if(axis == 0.0f)
		{
			
		}
		else if(axis == -1.0f)
		{
			if(IsPlayerRightFaced)
			{
				
				offsetX = 0.35f*axis;
			}
			
		}
		else
		{
			if(IsPlayerRightFaced)
			{
				
				offsetX = 0.35f*axis;
			}
		}
		
		Vector3 newPos = new Vector3(transform.position.x + offsetX, transform.position.y+1.4f, transform.position.z);
		Instantiate(bloodObj, newPos, bloodObj.transform.rotation);
		}


		break;
		}

	    case "BloatedW_L":
		{

			if(!IsplayerSheildActive)
			{
			float axis; 
			
				axis = (transform.position - coll.transform.position).normalized.x;

				if(axis > 0) 
				{ 
					axis = 1; 
				}
				
				else if(axis < 0)
				{ 
					axis  = -1; 
				}
				
				else 
				{
					axis = 0;
				}

				
				_player.moveDirection = new Vector3(axis, 0, 0);

				_player.moveDirection *= 2.0f;
				
				IsFireHitted = true;
				
				updateAnimState(E_PLAYERSTATE.e_REACTONHIT);
				SetPlayerDamage(E_ENEMY_TYPE.e_BLOATED);

		GameObject bloodObj = Resources.Load ("PlayerBloodPref") as GameObject;

		// Blood for this hit spawns at the "FX_Node" child instead of a computed offset.
		Vector3 newPos = transform.FindChild("FX_Node").transform.position;

		Instantiate(bloodObj, newPos, bloodObj.transform.rotation);
			}

		break;
		}
		
	    case "Soul_L":
		{
		// Only one glow exists at a time, but every soul pickup updates the level, game and total
		// counters and saves.
		if (IsSoulAcquireActive)
		{

		}
		else
		{
			IsSoulAcquireActive = true;
			GameObject glowObj = Resources.Load ("SoulsColAtPlayerPref") as GameObject;
			Vector3 newPos = new Vector3(transform.position.x, transform.position.y+1.2f, transform.position.z-0.5f);
			_soulAcquireGlowObj = Instantiate(glowObj, newPos, glowObj.transform.rotation) as GameObject;

				_soundHandlerInst.Play("potsoulcollect_1",false);
		}

		//add to total souls collected

		StatsManager._instance._soulsCollectedAtLevel++;
		StatsManager._instance._soulsCollectedAtGame++;
		StatsManager._instance._soulsCollectedTotal++;
		//save the count to local
		StatsManager._instance.SaveTotalSoulsCollected();
		StatsManager._instance.SaveTotalSoulsCollected();

		if (MissionManager._instance._startingMission == 22 )
		{
			MissionManager._instance._m23SoulsCollectedAtGame++;
		}
		break;
		}
		
		default:
		{
		break;
		}
			
			
		}
		
	}
	
	
	private void SetPlayerDamage(E_ENEMY_TYPE _enemy)
	{
		// Damage is skipped once health is zero or below. A hit can still take health below zero.
		// Each enemy type's damage comes from index 1 of its stats array.
		if (GlobalVariables._instance._playerHealth >0)
		{
			switch (_enemy)
			{
			case E_ENEMY_TYPE.e_MELEE:
			{
				GlobalVariables._instance._playerHealth -= StatsManager._instance._meleeAI_Stats_D[1];
				break;
			}
				
			case E_ENEMY_TYPE.e_RANGED:
			{
				 GlobalVariables._instance._playerHealth -= StatsManager._instance._rangedAI_Stats_D[1];
				break;
			}
			case E_ENEMY_TYPE.e_BLOATED:
			{
				GlobalVariables._instance._playerHealth -= StatsManager._instance._bloatedAI_Stats_D[1];
				break;
			}
			}
			
		}
	}

	
	public bool IsState(E_PLAYERSTATE state)
	{
		return curState == state;
	}
	
	void Fire()
	{
		// The assault rifle ignores the latch; other weapons fire once until PlayerShoot clears
		// IsGunFired.
		if(!IsGunFired || StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
		{
			
			bulletsFired++;
			
			GameObject bulletSpawnPos = _playerRangeWeaponObj.transform.FindChild("BulletSpawn").gameObject;
			
			IsGunFired = true;
			
			if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL)
			{
				_soundHandlerInst.Play("pistol_shot",false);
				bulletSpawnPos = transform.FindChild("BulletSpawnPistol").gameObject;
			}
			else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
			{
				_soundHandlerInst.Play("shotgunshot_1",false);
				bulletSpawnPos = transform.FindChild("BulletSpawnShortgun").gameObject;
			}
			else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
			{

				_soundHandlerInst.Play("shotgunshot_1",false);
				bulletSpawnPos = transform.FindChild("BulletSpawnAssualtRifle").gameObject;
			}

			
			Vector3 newBPos = _playerRangeWeaponObj.transform.FindChild("BulletSpawn").transform.position;



			// Only x matters here. If the player-side spawn child lies within 0.5 units of the
			// weapon's own "BulletSpawn", the weapon point is used; otherwise the player-side one
			// is. For example, x 1.2 and 1.5 (0.3 apart) use the weapon point.
			Vector3 p1 = new Vector3 (bulletSpawnPos.transform.position.x, 0.0f,0.0f);
			Vector3 p2 = new Vector3 (newBPos.x, 0.0f, 0.0f);

			if( GetDistance(p1,p2) < 0.5f)
			{
			_bulletSpawnPosition = newBPos;
			}
			else
			{
			_bulletSpawnPosition = bulletSpawnPos.transform.position;
			}

			//fire the gunfire of player
			_playerRangeWeaponObj.transform.GetComponent<GunManager>().IsGunfired = true;
			_playerRangeWeaponObj.transform.GetComponent<GunManager>()._bulletPt = _bulletSpawnPosition;

			GameObject bulletGameObject = (GameObject)Instantiate(this.Bullet, _bulletSpawnPosition, this.Bullet.transform.rotation);
			//telling the script what this bullet is.
			bulletGameObject.GetComponent<Bullet>().isPlayer = true;
			bulletGameObject.GetComponent<Bullet>().isPlayerRightFaced = IsPlayerRightFaced;
			


			// Each bullet is turned 180° about Y, and collision with the player's own collider is
			// ignored so it cannot hit the shooter.
			bulletGameObject.transform.Rotate(new Vector3(0, 1, 0), 180);
			
			Physics.IgnoreCollision(bulletGameObject.collider, gameObject.collider);
		}
	}


	float GetDistance(Vector3 point1 ,Vector3 point2)
	{
		
		// Plain Euclidean distance. Fire passes points with y and z set to 0, so there it is just
		// the gap in x.
		float d = Mathf.Sqrt((point2.x - point1.x) * (point2.x - point1.x)+
		                     (point2.y - point1.y)*(point2.y -point1.y) +
		                     (point2.z-point1.z)*(point2.z-point1.z));


		return d;
	}

   	/// <summary>
	/// function to create sp.skill button's layer
	/// </summary>
	public GUIStyle GetGUIStyleObj(string BgtextureName)
	{
		GUIStyle bgLayerStyle = new GUIStyle();

		// Font size steps up with the supported screen width. For example, a width of 800 falls in
		// the under-1000 band and loads the 23 font.
		if( ScreenResolutionManager._instance.GetSupportedScreenWidth() < 600)
		{
			bgLayerStyle.font = (Font)Resources.Load("Burvetica NC 16");
			bgLayerStyle.contentOffset = new Vector2(0.0f, 0.0f);
			
		}
		else if(ScreenResolutionManager._instance.GetSupportedScreenWidth() < 1000)
		{
            bgLayerStyle.font = (Font)Resources.Load("Burvetica NC 23");
            bgLayerStyle.contentOffset = new Vector2(0.0f, 0.0f);
		}
		else if(ScreenResolutionManager._instance.GetSupportedScreenWidth() < 2000)
		{
			bgLayerStyle.font = (Font)Resources.Load("Burvetica NC 30");
			bgLayerStyle.contentOffset = new Vector2(0.0f, 0.0f);
		}
		else if(ScreenResolutionManager._instance.GetSupportedScreenWidth() >= 2000)
		{
			bgLayerStyle.font = (Font)Resources.Load("Burvetica NC 55");
			bgLayerStyle.contentOffset = new Vector2(0.0f, 0.0f);
		}

		// An empty name leaves the style with no background texture.
		if(BgtextureName != string.Empty)
		{
			bgLayerStyle.normal.background = (Resources.Load(BgtextureName)) as Texture2D;
		}

		
		bgLayerStyle.alignment = TextAnchor.MiddleCenter;
		bgLayerStyle.normal.textColor = Color.white;

		return bgLayerStyle;
		
	}

	/// <summary>
	/// During Re-spawn or restart..
	/// reset booleans and variables related to the player
	/// </summary>
	public void ResetPlayer()
	{
		// Returns all movement, jump, attack, skill and pickup state to its starting values. It
		// finishes facing right in idle, and any live soul glow is destroyed first.
		_standingOnEnemyTime = 0.0f;
		IsplayerStandingOnEnemy = false;

		_toggleMoveFreeze = false;

		_soulAcquiredGlowTime = 0.0f;
		if (IsSoulAcquireActive)
			Destroy(_soulAcquireGlowObj);
		IsSoulAcquireActive = false;

		IsPlayerFalling = false;
		IsNormalJump = false;
		IsDoubleJump = false;
		IsMeelAttack = false;
		IsRunAttack = false;
		IsPlayerRightFaced = true;
		IsPlayerInMeleeAttackMode = true;
		_splSkillLoadAngle = 0.0f;
		IsSplSkillBtnActive = true;
		_splSkillCoolDownTime = 0;

		IsPlayerSpikesActive = false;
		IsPlayerThunderActive = false;
		IsplayerSheildActive = false;
		IsPlayerLifeStealActive = false;
		IsPlayerFreezeActive = false;
		
		JumpInterval= 0;
		
		jumpCounter = 0;
		touchcount = 0;
		onTOuchDownTime = 0.0f;
		IsRightArrowPressed = false;
		IsLeftArrowPressed = false;
		IsplayerMeelAttacking = false;
		IsGunFired = false;
		IsFireHitted = false;

		_splSkillElapsedTime = 0.0f;
		IsSoulAcquireActive = false;
		_soulAcquiredGlowTime = 0.0f;
		
		_moveBtnDownTime = 0.0f;

		_playerMoveSpeed = 1.2f;
		
		_assaultRifleCyleTime = 0.25f;

		_player.moveDirection = Vector3.zero;

		
		_player.IsOnFireHit = false;

		_player.isMoving	= false;

		_player._playerMovementZ = 1.0f;

		// After zeroing, x is set to 1 so the LookAt below turns the player to face right.
		_player.moveDirection.x  = 1.0f;

		IsPlayerRightFaced = true;
		IsplayerMeelAttacking = false;
		
		_playerMeleeWeaponObj.transform.GetComponent<MeleeWeaponManager>().IsOnAttackMove = false;
		
		transform.LookAt(transform.position + new Vector3(_player.moveDirection.x,0,0));
		updateAnimState(E_PLAYERSTATE.e_IDLE);

	}
	
	/// <summary>
	///Function to update weapons on the player 
	/// </summary>
	public void UpdatingWeapon()
	{
		
		//update players weapon based on stats manager
		if (StatsManager._instance._playerMeleeWeapon == StatsManager.E_MELEEWEAPONSTATE.e_SWORD)
		{
			// Unlike Start, only the weapon of the current mode is shown; the other stays hidden
			// until a state switch reveals it.
			for (int i=0; i< _meleeWeapons.Count; i++)
			{
				if(_meleeWeapons[i].name == "Sword")
				{
					_playerMeleeWeaponObj = _meleeWeapons[i];
					if(IsPlayerInMeleeAttackMode)
					{
						_playerMeleeWeaponObj.SetActiveRecursively(true);
					}
				}
				else
				{
					_meleeWeapons[i].SetActiveRecursively(false);
				}
			}
		}
		else
		{
			for (int i=0; i< _meleeWeapons.Count; i++)
			{
				if(_meleeWeapons[i].name == "Baseball_bat")
				{
					_playerMeleeWeaponObj = _meleeWeapons[i];
					if(IsPlayerInMeleeAttackMode)
					{
						_playerMeleeWeaponObj.SetActiveRecursively(true);
					}
				}
				else
				{
					_meleeWeapons[i].SetActiveRecursively(false);
				}
			}
		}

		if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN)
		{
			for (int i=0; i< _rangeWeapons.Count; i++)
			{
				if(_rangeWeapons[i].name == "Shotgun")
				{
					_playerRangeWeaponObj = _rangeWeapons[i];
					if(IsPlayerInMeleeAttackMode == false)
					{
						_playerRangeWeaponObj.SetActiveRecursively(true);
					}
				}
				else
				{
					_rangeWeapons[i].SetActiveRecursively(false);
				}
			}
		}
		else if (StatsManager._instance._playerRangedWeapon == StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE)
		{
			for (int i=0; i< _rangeWeapons.Count; i++)
			{
				if(_rangeWeapons[i].name == "AssaultGun")
				{
					_playerRangeWeaponObj = _rangeWeapons[i];
					if(IsPlayerInMeleeAttackMode == false)
					{
						_playerRangeWeaponObj.SetActiveRecursively(true);
					}
				}
				else
				{
					_rangeWeapons[i].SetActiveRecursively(false);
				}
			}
		}
		else
		{
			for (int i=0; i< _rangeWeapons.Count; i++)
			{
				if(_rangeWeapons[i].name == "Gun")
				{
					_playerRangeWeaponObj = _rangeWeapons[i];
					if(IsPlayerInMeleeAttackMode == false)
					{
						_playerRangeWeaponObj.SetActiveRecursively(true);
					}
				}
				else
				{
					_rangeWeapons[i].SetActiveRecursively(false);
				}
			}
		}

		// Setting e_NONE first makes updateAnimState treat the current state as new and replay its
		// animation with the new weapon.
		E_PLAYERSTATE tempState = curState;
		curState = E_PLAYERSTATE.e_NONE;
		updateAnimState(tempState);

	}

	///<summary>
	/// Funciton to check for collision btw rectNodes (BMP<->CurrentDpad pos)
	///</summary>
	public bool RectCollision(Rect rect1, Rect rect2)
	{
		
		float r1_width = rect1.width;
		float r1_height = rect1.height;
		float r1_x = rect1.x;
		float r1_y = rect1.y;
		
		float r2_width = rect2.width;
		float r2_height = rect2.height;
		float r2_x = rect2.x;
		float r2_y = rect2.y;
		
		// Any rectangle with zero or negative size never overlaps.
		if( r2_width <= 0 || r2_height <= 0 || r1_width <= 0 || r1_height <= 0 )
		{
			return false;
		}
		
		// Width and height are turned into right and bottom edges. Overlap needs each rectangle's
		// far edge strictly past the other's near edge, so touching edges do not count. For
		// example, (0,0,10,10) and (5,5,10,10) overlap, while (0,0,10,10) and (10,0,10,10) do not.
		r2_width += r2_x;
		r2_height += r2_y;
		r1_width += r1_x;
		r1_height += r1_y;
		
		return ( r2_width < r2_x || r2_width > r1_x ) &&
		       ( r2_height < r2_y || r2_height > r1_y ) &&
		       ( r1_width < r1_x || r1_width > r2_x ) &&
		       ( r1_height < r1_y || r1_height > r2_y );
	} 

}
