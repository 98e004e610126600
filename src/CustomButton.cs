using UnityEngine;

/// <summary>
/// Method called when a button is clicked.
/// </summary>
public delegate void CallbackMethod();

/// <summary>
/// CustomButton - class to handle buttons on the GUI
/// </summary>
public class CustomButton : ScriptableObject {
	//list of button states
	public enum ButtonStates  
	{
		CLICK
	};
	
	//Delegate to add event handlers
	CallbackMethod callBack;
	
	//Button type enumeration
	public enum ButtonType {FIXED_MODEL,SLIDE_MODEL, };
	
	//Slide mode type enumeration
	public enum SlideMode {
		SLIDE_IN_FROM_LEFT,
		SLIDE_IN_FROM_RIGHT,
		SLIDE_IN_FROM_TOP,
		SLIDE_IN_FROM_BOTTOM,
		SLIDE_OUT_TO_LEFT,
		SLIDE_OUT_TO_RIGHT,
		SLIDE_OUT_TO_TOP,
		SLIDE_OUT_TO_BOTTOM
	};
	
	//draw rectangle for button
	public Rect _buttonRect;

	//label for button
	string _label;
	
	//stlye of the button
	GUIStyle _btnStyle;
	
	//button type of the button
	ButtonType _btnModel;
	
	//start slide vector
	Vector2 _source;
	
	//starget slide vector
	Vector2 _destination;
	
	//slide mode of button
	SlideMode _slidemode;
	
	/// <summary>
	/// Layout reference size is 768x1024, in portrait; Init scales rects from it to the real
	/// screen.
	/// </summary>
	float ORIGINAL_WIDTH = 768;
	
	float ORIGINAL_HEIGHT = 1024;
	
	public Rect _storeRect;
	
	//visibility of button
	bool _isVisible = true;

	//Matrix4x4 of button
	Matrix4x4 textureMatrix;
	
	//rotation angle of button
	float _angle;
	
	//Rotation Point
	Vector2 _rotationPoint;
	
	//bool value to chheck if button is rotation around center
	bool _rotateAroundCenter;
	
	/// <summary>
	/// Inits the button geometry and layout 
	/// </summary>
	public void Init (Rect buttonRect, 
		string label, 
		GUIStyle style, 
		bool isAccordingToAspectRatio = false,
		ButtonType modeltype = ButtonType.FIXED_MODEL, 
		SlideMode sm = SlideMode.SLIDE_IN_FROM_LEFT) {
		// Example: x 384 on a 1536-wide screen becomes 1536 * (384 / 768) = 768.
		_buttonRect.x = Screen.width * (buttonRect.x/ORIGINAL_WIDTH);
		_buttonRect.y = Screen.height * (buttonRect.y/ORIGINAL_HEIGHT);
		// With aspect ratio kept, width and height share one scale so the button is not stretched.
		if(isAccordingToAspectRatio) {
			float res = CalculateCommonMultiplier();
			_buttonRect.width = buttonRect.width * res;
			_buttonRect.height = buttonRect.height * res;
		} else {
			_buttonRect.width = Screen.width * (buttonRect.width/ORIGINAL_WIDTH);
			_buttonRect.height = Screen.height * (buttonRect.height/ORIGINAL_HEIGHT);
		}
		_label = label;
		_btnStyle = style;
		_btnModel = modeltype;
		_slidemode = sm;
		// A slide button is moved to its start point off or on screen at once; updateButton then
		// animates it.
		if(modeltype==ButtonType.SLIDE_MODEL) {
			setslideparams();
		}
	}
	
	public void Init (Rect buttonRect, 
		string label, 
		ButtonType modeltype = ButtonType.FIXED_MODEL, 
		SlideMode sm = SlideMode.SLIDE_IN_FROM_LEFT) {
		_buttonRect.x = Screen.width * (buttonRect.x/ORIGINAL_WIDTH);
		_buttonRect.y = Screen.height * (buttonRect.y/ORIGINAL_HEIGHT);
		_buttonRect.width = Screen.width * (buttonRect.width/ORIGINAL_WIDTH);
		_buttonRect.height = Screen.height * (buttonRect.height/ORIGINAL_HEIGHT);
		_label = label;
		_btnStyle = null;
		_btnModel = modeltype;
		_slidemode = sm;
		if(modeltype==ButtonType.SLIDE_MODEL) {
			setslideparams();
		}
	}
	
	/// <summary>
	/// Sets the slideMode type.
	/// </summary>
	/// <param name="sm">
	/// A <see cref="SlideMode"/>
	/// </param>
	public void setSlideMode(SlideMode sm) {
		_slidemode = sm;
		setslideparams();
	}
	
	/// <summary>
	/// Gets the currrent slideMode type.
	/// </summary>
	/// <returns>
	/// A <see cref="SlideMode"/>
	/// </returns>
	public SlideMode getslidestate() {
		return _slidemode;	
	}
	
	/// <summary>
	/// Updates the button position.
	/// </summary>
	public void updateButton() {
		switch (_btnModel) {
			case ButtonType.FIXED_MODEL:
				break;
			case ButtonType.SLIDE_MODEL:
				Vector2 pos = getposition();
				// Stops once within one pixel, measured as squared distance.
				if ((_destination - pos).sqrMagnitude > 1) {
					Vector2 diff = _destination - pos;
					// Each frame covers deltaTime of the remaining gap, so it eases out: at 60 fps
					// about one sixtieth of the gap.
					pos = pos + diff * Time.deltaTime;
					setposition(pos); 
				}
				break;
		}
	}
	
	/// <summary>
	/// Sets the position of the the button.
	/// </summary>
	/// <param name="pos">
	/// A <see cref="Vector2"/>
	/// </param>
	void setposition(Vector2 pos) {
		_buttonRect.x = pos.x;
		_buttonRect.y =pos.y;
	}
	
	/// <summary>
	/// Gets the position of the button.
	/// </summary>
	/// <returns>
	/// A <see cref="Vector2"/>
	/// </returns>
	public Vector2 getposition() {
		return new Vector2(_buttonRect.x,_buttonRect.y);
	}
	
	/// <summary>
	/// Gets the draw area.
	/// </summary>
	/// <returns>
	/// A <see cref="Rect"/>
	/// </returns>
	public Rect GetDrawArea() {
			return _buttonRect;
	}
	
	/// <summary>
	/// Sets the drawarea.
	/// </summary>
	/// <param name="area">
	/// A <see cref="Rect"/>
	/// </param>
	public void setdrawarea(Rect area) {
		_buttonRect = area;
	}
	
	/// <summary>
	/// Sets the slideparams.
	/// </summary>
	void setslideparams() {
		// Slide-in targets the laid-out position from just off screen; slide-out starts there and
		// ends just off screen.
		switch(_slidemode) {
			case SlideMode.SLIDE_IN_FROM_BOTTOM:
				_destination = new Vector2(_buttonRect.x, _buttonRect.y);
				_source = new Vector2(_buttonRect.x, Screen.height);
				break;
			case SlideMode.SLIDE_IN_FROM_TOP:
				_destination = new Vector2(_buttonRect.x, _buttonRect.y);
				_source = new Vector2(_buttonRect.x, -_buttonRect.height);
				break;
			case SlideMode.SLIDE_IN_FROM_RIGHT:
				_destination = new Vector2(_buttonRect.x, _buttonRect.y);
				_source = new Vector2(Screen.width, _buttonRect.y);
				break;
			case SlideMode.SLIDE_IN_FROM_LEFT:
				_destination = new Vector2(_buttonRect.x, _buttonRect.y);
				_source = new Vector2(-_buttonRect.width, _buttonRect.y);
				break;
			case SlideMode.SLIDE_OUT_TO_BOTTOM:
				_source = new Vector2(_buttonRect.x, _buttonRect.y);
				_destination = new Vector2(_buttonRect.x, Screen.height);
				break;
			case SlideMode.SLIDE_OUT_TO_LEFT:
				_source = new Vector2(_buttonRect.x, _buttonRect.y);
				_destination = new Vector2(-_buttonRect.width, _buttonRect.y);
				break;
			case SlideMode.SLIDE_OUT_TO_TOP:
				_source = new Vector2(_buttonRect.x, _buttonRect.y);
				_destination = new Vector2(_buttonRect.x, -_buttonRect.height);
				break;
			case SlideMode.SLIDE_OUT_TO_RIGHT:
				_source = new Vector2(_buttonRect.x, _buttonRect.y);
				_destination = new Vector2(Screen.width, _buttonRect.y);
				break;
		}
		// The button always jumps to _source, so calling setSlideMode mid-slide restarts from that
		// point.
		_buttonRect.x = _source.x;
		_buttonRect.y = _source.y;
	}
	
	/// <summary>
	/// Draws the button.
	/// </summary>
	public void DrawButton() {
		if (_isVisible) {
			if (_btnStyle != null) {
				if(GUI.Button(_buttonRect,_label,_btnStyle)) {
					if(callBack != null) {
						callBack();
					}
				}
			} else {
				if(GUI.Button(_buttonRect,_label)) {
					if (callBack != null) {
						callBack();
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Sets the rotation angle.
	/// </summary>
	/// <param name="angle">
	/// A <see cref="System.Single"/>
	/// </param>
	public void SetRotationAngle(float angle) {
		_angle = angle;
		_rotateAroundCenter = true;
	}
	
	/// <summary>
	/// Sets the label.
	/// </summary>
	/// <param name="label">
	/// A <see cref="System.String"/>
	/// </param>
	public void SetLabel(string label) {
		_label = label;
	}
	
	/// <summary>
	/// Adds the event listener.
	/// </summary>
	/// <param name="state">
	/// A <see cref="ButtonStates"/>
	/// </param>
	/// <param name="methodName">
	/// A <see cref="CallbackMethod"/>
	/// </param>
	public void AddEventListener(ButtonStates state, CallbackMethod methodName) {
		// Only one listener is kept; each call replaces the last, and the state argument is
		// ignored.
		callBack = methodName;
	}
	
	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name="isVisible">
	/// A <see cref="System.Boolean"/>
	/// </param>
	public void SetVisible(bool isVisible) {
		_isVisible = isVisible;
	}
	
	/// <summary>
	/// Picks the scale of the limiting side: on a screen wider than 3:4, height decides, e.g.
	/// 1080/1024 for a 1920x1080 screen.
	/// </summary>
	float CalculateCommonMultiplier() {
		int _screenWidth = Screen.width;
		int _screenHeight = Screen.height;
		float _widthToheightRatio =  ORIGINAL_WIDTH / ORIGINAL_HEIGHT;	
		float _aspectRatio = (float)_screenWidth/(float)_screenHeight;
		float hMuiltiplier = 1.0f;
	  if (_aspectRatio > _widthToheightRatio) 
	    {	
		  hMuiltiplier = (float)_screenHeight/ORIGINAL_HEIGHT;
		  return hMuiltiplier;
	    } 
		else if (_aspectRatio < _widthToheightRatio) 
		{	
		   hMuiltiplier = (float)_screenWidth/ORIGINAL_WIDTH;
		   return hMuiltiplier;
		} else {
		   hMuiltiplier = (float)_screenWidth/ORIGINAL_WIDTH;
		   return hMuiltiplier;
		}
	}
}
