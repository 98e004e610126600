using UnityEngine;

/// <summary>
/// Manages Keyboard and Mouse input.
/// </summary>
public class InputManager : MonoBehaviour {
	
	Vector3 mLastPos;				// to store the position of the mouse in the last frame

	bool isTouched;		// to check whether mouse is touching


	public static Vector3 deltaVal;

	public static bool startRunLeft= false;
	public static bool startRunRight= false;
	public static bool isJump;
	public static bool isSlide;
	public static bool isShoot;

	public static bool isInputEnabled;

	public static bool IsRightKeyPressed;
	public static bool IsLeftKeyPressed;

	void Start() {
	}

	/// <summary>
	/// Gets the Keyboard input for movement and jump for PC
	/// </summary>
	public void PCInputManager() {
		PlayerMovement();
		PlayerJump();
		PlayerSlide();
		PlayerAttack();
	}

	/// <summary>
	/// The direction flags persist between frames and change only on key down/up events, so this
	/// must run every frame to track them. The last key pressed wins; releasing D while A is still
	/// held gives 0 until A is pressed again.
	/// </summary>
	public static float PlayerMovement() {
		float movement = 0f;

		if (Input.GetKeyDown(KeyCode.D))
		{
			IsRightKeyPressed = true;
			IsLeftKeyPressed = false;
		}
		else if (Input.GetKeyDown(KeyCode.A) )
		{
			IsLeftKeyPressed = true;
			IsRightKeyPressed = false;
		}

		if (Input.GetKeyUp(KeyCode.D))
		{
			IsRightKeyPressed = false;
		}
		if (Input.GetKeyUp(KeyCode.A))
		{
			IsLeftKeyPressed = false;
		}

		if (IsRightKeyPressed)
		{
			movement= 1f;
		}
		else if (IsLeftKeyPressed)
		{
			movement = -1f;
		}

		return movement;
	}



	/// <summary>
	/// Non-zero only on the frame a key goes down.
	/// </summary>
	public static float PlayerMovementOnce() {
		float movement = 0f;
		
		if(Input.GetKeyDown(KeyCode.D))
		{
			movement= 1f;
		}
		else if(Input.GetKeyDown(KeyCode.A))
		{
			movement = -1f;
		}
		return movement;
	}

	
	public static bool PlayerJump() {
		if(isJump) {
			return true;
		}
		return false;		
	}
	public static bool PlayShoot() {
		if(isShoot) {
			return true;
		}
		return false;
	}
	public static bool PlayerSlide() {
		if(isSlide) {
			return true;
		}
		return false;
	}
	public static bool PlayerAttack() {
		return Input.GetKeyDown(KeyCode.Z);
	}

	
	void GetPCInput() {
			PCInputManager();
	}
	// Touch Management Section *************************************************
	#region Input - Touch Handling
	/// <summary>
	/// Mouse input for tracking drag gestures.
	/// </summary>
	void GuestureManager() {
		// Runs before this event's delta is computed, so a drag becomes jump or slide on the next
		// OnGUI call.
		GetTouchInput();
		
		if(Event.current.type == EventType.MouseDown) {
			mLastPos = Input.mousePosition;
			isTouched = true;
		}

		// Releasing the press clears all action flags.
		if(Event.current.type == EventType.MouseUp) {
			isTouched = false;
			isJump = false;
			isShoot = false;
			isSlide = false;
		}
		
		if(Event.current.type == EventType.MouseDrag && isTouched) {
			deltaVal = Input.mousePosition - mLastPos;
			mLastPos = Input.mousePosition;
		}
	}
	
	/// <summary>
	/// Gets the touch input for flicks to control the character.
	/// </summary>
	void GetTouchInput() {
		// Input.mousePosition y grows upward: a drag of more than 5 px up sets jump, any downward
		// movement sets slide. The delta is cleared so one flick fires once.
		if(deltaVal.y > 5) {
			isJump = true;
			deltaVal = Vector3.zero;
		}

		if(deltaVal.y < 0) {
			isSlide = true;
			deltaVal = Vector3.zero;
		}
	}

	#endregion

	void Update() {
				GetPCInput();
	}

	/// <summary>
	/// Update the view.
	/// </summary>
	void OnGUI() {
		GuestureManager();

		// Fixed 100 x 50 pixel buttons, not scaled with the screen; x sits at four fifths of the
		// width.
		if (GUI.Button(new Rect(Screen.width - (Screen.width /5), Screen.height / 9, 100, 50), "Restart")) {
			Application.LoadLevel(Application.loadedLevel);
		}

		if (GUI.Button(new Rect(Screen.width - (Screen.width /5)-120, Screen.height / 9, 100, 50), "Menu")) {
			// Loads the scene at build index 1.
			Application.LoadLevel(1);
		}

		// GUI.Button is true only during the click event, so isShoot stays true only until the
		// next OnGUI call.
		if (GUI.Button(new Rect(Screen.width - (Screen.width /5), Screen.height-(Screen.height/7), 100, 50), "Shoot")) {
			isShoot = true;
			PlayShoot();
		}
		else
			isShoot = false;
	}
}
