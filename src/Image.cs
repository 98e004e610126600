/*
 * Draws one texture through Unity's immediate-mode GUI, with positions and sizes given in a 768 by
 * 1024 reference layout and scaled to the current screen. Each Init overload loads or takes a
 * texture and sets _drawArea. It either stretches each axis separately (Screen.width times
 * value/768, Screen.height times value/1024) or scales both axes by the single factor from
 * CalculateCommonMultiplier. Setters change position, size, rotation, tint, visibility and
 * clipping, and those given isAccordingScreenCoords true take raw screen pixels instead. DrawGUI
 * reads Event.current, so it must run inside an OnGUI pass; it paints only during Repaint events
 * and restores the GUI matrix afterwards.
 */
using UnityEngine;

public class Image : ScriptableObject {
		#region variables
		/// <summary>
		/// Reference layout size for all non-screen coordinates: on a 1536x2048 screen, x=384 maps
		/// to 1536*(384/768) = 768 pixels.
		/// </summary>
		private float ORIGINAL_WIDTH = 768;// this is base for calculate the scale rate
		private float ORIGINAL_HEIGHT = 1024;// this is base for calculate the scale rate
		/// <summary>
		/// When false, SetPosition ignores calls; SetDrawRect and SetSize still move or resize the
		/// image.
		/// </summary>
		public bool _isMovable = true;
		public Texture2D _actualTexture;
		public Texture2D _prevTexture;
		private Color _color;
		public Rect _drawArea;
		/// <summary>
		/// Degrees passed to GUIUtility.RotateAroundPivot; an angle of exactly 360 is stored as 0.
		/// </summary>
		private float _angle;
		public int id;
		private Vector2 _rotationPoint;
		private bool _isColored = false;
		private Rect _clipAreaRect;
		private bool _isClipped = false;
		private bool _isVisible = true;
		/// <summary>
		/// When true, DrawGUI pivots around the centre of _drawArea instead of _rotationPoint.
		/// </summary>
		private bool _rotateAroundCenter = false;
		public Rect _storeRect;
		
	#endregion

	#region Loading Textures
		//load only the image
		public void Init(string path, bool isAccordingToAspectRatio = false) {
			// Resources.Load takes a path relative to a Resources folder. On a null result the
			// method returns before setting the size, so the previous width and height stay.
			_actualTexture = (Texture2D)Resources.Load(path);
			_angle = 0;
			_drawArea.x = 0;
			_drawArea.y = 0;
			if(_actualTexture == null) {
				Debug.Log("Failed to load texture");
				return;
			}
			// In this overload the position is 0,0 in either mode; only the size is scaled.
			if(isAccordingToAspectRatio){
				float commonMultiplier = CalculateCommonMultiplier();
				_drawArea.width = _actualTexture.width*commonMultiplier;
				_drawArea.height = _actualTexture.height*commonMultiplier;
			}
			else{
				// The int texture width divided by the float constant gives a float ratio: a
				// 192-pixel texture on a 1536-wide screen becomes 1536*(192/768) = 384 wide.
				_drawArea.width = Screen.width*(_actualTexture.width/ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(_actualTexture.height/ORIGINAL_HEIGHT);
			}
		}
		//loads only imagefrom texture
		public void Init(Texture2D texture, bool isAccordingToAspectRatio = false) {
			_actualTexture = texture;
			_angle = 0;
			_drawArea.x = 0;
			_drawArea.y = 0;
			if(_actualTexture == null) {
				Debug.Log("Failed to load texture");
				return;
			}
			if(isAccordingToAspectRatio){
				float commonMultiplier = CalculateCommonMultiplier();
				_drawArea.width = _actualTexture.width*commonMultiplier;
				_drawArea.height = _actualTexture.height*commonMultiplier;
			}
			else{
				_drawArea.width = Screen.width*(_actualTexture.width/ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(_actualTexture.height/ORIGINAL_HEIGHT);
			}
		}
		//with specific rect and image
		public void Init(Rect rectangle, string path, bool isAccordingToAspectRatio = false) {
			// Position is scaled per axis in both modes; only width and height follow the
			// aspect-ratio choice, and here they come from the rect, not the texture.
			_drawArea.x = Screen.width*(rectangle.x / ORIGINAL_WIDTH);
			_drawArea.y = Screen.height*(rectangle.y / ORIGINAL_HEIGHT);
			if(isAccordingToAspectRatio){
				float commonMultiplier = CalculateCommonMultiplier();
				_drawArea.width = rectangle.width*commonMultiplier;
				_drawArea.height = rectangle.height*commonMultiplier;
			}
			else{
				_drawArea.width = Screen.width*(rectangle.width / ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(rectangle.height / ORIGINAL_HEIGHT);
			}

			
			_actualTexture = (Texture2D)Resources.Load(path);
			_angle = 0;
			
			// A failed load is only logged; _drawArea is already set from the rect.
			if(_actualTexture == null) {
				Debug.Log("Failed to load texture");
			}
		}
		//with specific x , y and image
		public void Init(float x, float y, string path, bool isAccordingToAspectRatio = false) {
			// The texture supplies the width and height, and the x and y arguments supply the
			// position.
			_actualTexture = (Texture2D)Resources.Load(path);
			_drawArea.x = Screen.width*(x / ORIGINAL_WIDTH);
			_drawArea.y = Screen.height*(y / ORIGINAL_HEIGHT);
			if(_actualTexture == null) {
				Debug.Log("Failed to load texture");
				return;
			}
			if(isAccordingToAspectRatio){
				float commonMultiplier = CalculateCommonMultiplier();
				_drawArea.width = _actualTexture.width*commonMultiplier;
				_drawArea.height = _actualTexture.height*commonMultiplier;
			}
			else{
				_drawArea.width = Screen.width*(_actualTexture.width/ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(_actualTexture.height/ORIGINAL_HEIGHT);
			}
			_angle = 0;
		}
		//with specific rect
		public void Init(Texture2D texture, Rect rectangle, bool isAccordingToAspectRatio = false) {
			_drawArea.x = Screen.width*(rectangle.x / ORIGINAL_WIDTH);
			_drawArea.y = Screen.height*(rectangle.y / ORIGINAL_HEIGHT);
			if(isAccordingToAspectRatio){
				float commonMultiplier = CalculateCommonMultiplier();
				_drawArea.width = rectangle.width*commonMultiplier;
				_drawArea.height = rectangle.height*commonMultiplier;
			}
			else{
				_drawArea.width = Screen.width*(rectangle.width / ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(rectangle.height / ORIGINAL_HEIGHT);
			}
			
			_actualTexture = texture;
			_angle = 0;
			
			if(_actualTexture == null) {
				Debug.Log("Failed to load texture:");
			}
		}
		//with spcific rect and texture name
		public void Init(Texture2D texture, Rect rectangle, string name, bool isAccordingToAspectRatio = false) {
			_drawArea.x = Screen.width*(rectangle.x / ORIGINAL_WIDTH);
			_drawArea.y = Screen.height*(rectangle.y / ORIGINAL_HEIGHT);
			if(isAccordingToAspectRatio){
				float commonMultiplier = CalculateCommonMultiplier();
				_drawArea.width = rectangle.width*commonMultiplier;
				_drawArea.height = rectangle.height*commonMultiplier;
			}
			else{
				_drawArea.width = Screen.width*(rectangle.width / ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(rectangle.height / ORIGINAL_HEIGHT);
			}
			
			_actualTexture = texture;
			_angle = 0;
			
			if(_actualTexture == null) {
				Debug.Log("Failed to load texture:" + name);
			}
		}
	#endregion
		//draw
		public void DrawGUI() {
			// Layout and input events are skipped, so the texture is painted once per repaint
			// pass.
			if(Event.current.type == EventType.Repaint) {
				if(_isVisible == true) {
					// Saved so the rotation applied below does not carry over into later GUI
					// drawing.
					Matrix4x4 guiMat = GUI.matrix;


					if(_rotateAroundCenter){
						// The pivot is recomputed on every draw, so it follows later SetPosition
						// or SetSize calls; otherwise SetRotate's pivot is used.
						_rotationPoint.x = _drawArea.x + _drawArea.width/2;
						_rotationPoint.y = _drawArea.y + _drawArea.height/2;
					}
					GUIUtility.RotateAroundPivot(_angle, _rotationPoint);


					// The tint stays active on every draw until RemoveColor clears the flag.
					if(_isColored == true) {
						GUI.color = _color;
					}

				
					if(_isClipped) {
						ClipImage(_clipAreaRect);
					}
					else {
						GUI.DrawTexture(_drawArea, _actualTexture);
					}
					_prevTexture = _actualTexture;
				
					// Colour is set back to white, not to the value it had before the draw.
					GUI.color = Color.white;
				
					GUI.matrix = guiMat;
				}
			}
		}
		//rotate
		public void SetRotate(Vector2 position, float angle, bool isAccordingScreenCoords = false) {
			// The pivot comes in reference coordinates unless isAccordingScreenCoords is true, and
			// it stays fixed when the image is later moved.
			if(isAccordingScreenCoords == false) {
				position.x = Screen.width*(position.x / ORIGINAL_WIDTH);
				position.y = Screen.height*(position.y / ORIGINAL_HEIGHT);
			}

			// Only exactly 360 is folded to 0; other angles, such as 450 or -90, are stored as
			// given.
			if(angle == 360) {
				angle = 0;
			}
			_angle = angle;
			_rotationPoint = position;
			_rotateAroundCenter = false;
		}

		//rotating the object about center
		public void SetRotationAngle(float angle){
			_rotateAroundCenter = true;
			if(angle == 360) {
				angle = 0;
			}
			_angle = angle;
		}
		
		/// <summary>
		/// Tests the stored _drawArea in screen pixels, without taking rotation or clipping into
		/// account.
		/// </summary>
		public bool Contains(float mouseX, float mouseY) {
			if(_drawArea.Contains(new Vector2(mouseX, mouseY))) {
				return true;
			}
		
			return false;
		}
		
		//clip
		public void SetClipArea(Rect clipArea, bool isAccordingScreenCoords = false) {
			// The clip rect is kept in screen pixels and applied on every draw until
			// RemoveClipArea.
			_isClipped = true;
		
			if(isAccordingScreenCoords == false) {
				_clipAreaRect.x = Screen.width*(clipArea.x / ORIGINAL_WIDTH);
				_clipAreaRect.y = Screen.height*(clipArea.y / ORIGINAL_HEIGHT);
				_clipAreaRect.width = Screen.width*(clipArea.width / ORIGINAL_WIDTH);
				_clipAreaRect.height = Screen.height*(clipArea.height / ORIGINAL_HEIGHT);
			}
			else {
				_clipAreaRect = clipArea;
			}
		}
		
		private void ClipImage(Rect clipAreaRect) {
			// Draws nothing unless the image and the clip rect overlap.
			if((_drawArea.x + _drawArea.width) > clipAreaRect.x &&
		   (_drawArea.y + _drawArea.height) > clipAreaRect.y &&
		   _drawArea.x < (clipAreaRect.x + clipAreaRect.width) &&
			   _drawArea.y < (clipAreaRect.y + clipAreaRect.height)) {
				
				float x = _drawArea.x;
				float y = _drawArea.y;
				// width and height hold the right and bottom edges here, not sizes, until the
				// subtraction below.
				float width = _drawArea.x + _drawArea.width;
				float height = _drawArea.y + _drawArea.height;
				
				if(x < clipAreaRect.x) {
					x = clipAreaRect.x;
				}
			
				if(y < clipAreaRect.y) {
					y = clipAreaRect.y;
				}
			
				if(width > (clipAreaRect.x + clipAreaRect.width)) {
					width = (clipAreaRect.x + clipAreaRect.width);
				}
			
				if(height > (clipAreaRect.y + clipAreaRect.height)) {
					height = (clipAreaRect.y + clipAreaRect.height);
				}
			
				// Visible fraction of the image on each axis.
				float clippedWidth = (width - x) / _drawArea.width;
				float clippedHeight = (height - y) / _drawArea.height;
			
				float clippedX = 0;
				float clippedY = 0;
			
				// A cut on the left moves the texture start right by the cut fraction: an image at
				// x 0, width 100, clipped at x 25 gives clippedX 0.25.
				if(_drawArea.x < clipAreaRect.x) {
					clippedX = (clipAreaRect.x - _drawArea.x) / _drawArea.width;
				}
				
				// Texture coordinates start at the bottom while GUI y grows downward, so a cut at
				// the bottom keeps the top of the texture: image y 0, height 100, clip y 0, height
				// 60 gives clippedHeight 0.6 and clippedY 0.4. A cut only at the top leaves
				// clippedY at 0.
				if((_drawArea.y + _drawArea.height) > (clipAreaRect.y + clipAreaRect.height)) {
					clippedY = 1 - clippedHeight;
				}
				GUI.DrawTextureWithTexCoords(new Rect(x, y, (width - x), (height - y)), _actualTexture, new Rect(clippedX, clippedY, clippedWidth, clippedHeight));
			}
		}
		public void RemoveClipArea() {
			_isClipped = false;
		}
		
		
		public Texture2D GetTexture() {
			return _actualTexture;
		}
		
		/// <summary>
		/// Takes the RGB from GUI.color at call time, not at draw time, and replaces only the
		/// alpha.
		/// </summary>
		public void SetAlpha(float alphaValue) {
			_color = GUI.color;
			_color.a = alphaValue;
			_isColored = true;
		}

		public float GetAngle() {
			return _angle;
		}

		public void SetVisible(bool isVisible) {
			_isVisible = isVisible;
		}
		public bool IsVisible(){
			return _isVisible;
		}
		
		public void SetColor(float r, float g, float b, float a) {
			_color = GUI.color;
			_color.r = r;
			_color.g = g;
			_color.b = b;
			_color.a = a;
			_isColored = true;
		}
	
		public void SetColor(Color colour) {
			_color = GUI.color;
			_color.r = colour.r;
			_color.g = colour.g;
			_color.b = colour.b;
			_color.a = colour.a;
			_isColored = true;
		}
		
		public void RemoveColor() {
		_isColored = false;
	}
		
		
		/// <summary>
		/// Changes only the size; the position is kept and _isMovable is not checked.
		/// </summary>
		public void SetSize(float width, float height, bool isAccordingScreenCoords = false) {
			if(isAccordingScreenCoords == false) {
				_drawArea.width = Screen.width*(width / ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(height / ORIGINAL_HEIGHT);
			}
			else {
				_drawArea.width = width;
				_drawArea.height = height;
			}
		}
		
		public void SetPosition(float x, float y, bool isAccordingScreenCoords = false) {
			#region
			if(_isMovable) {
			if(isAccordingScreenCoords == false) {
				_drawArea.x = (Screen.width*(x / ORIGINAL_WIDTH));
				_drawArea.y = (Screen.height*(y / ORIGINAL_HEIGHT));
			}
			else {
				_drawArea.x = x;
				_drawArea.y = y;
			}
		}
			#endregion
		}
		
		public void SetDrawRect(Rect drawArea, bool isAccordingScreenCoords = false) {
			
			if(isAccordingScreenCoords == false) {
				_drawArea.x = Screen.width*(drawArea.x / ORIGINAL_WIDTH);
				_drawArea.y = Screen.height*(drawArea.y / ORIGINAL_HEIGHT);
				_drawArea.width = Screen.width*(drawArea.width / ORIGINAL_WIDTH);
				_drawArea.height = Screen.height*(drawArea.height / ORIGINAL_HEIGHT);
			}
			else {
				_drawArea = drawArea;
			}
		}
		
		public Rect GetDrawRect() {
			return _drawArea;
		}
		
		public Vector2 GetPos() {
			return new Vector2(_drawArea.x, _drawArea.y);
		}
	
	/// <summary>
	/// Use common multiplier to fit to any aspect ratio
	/// to calculate common multiplier first calculate
	/// aspect ratio of both original width and original
	/// height and then aspect ratio for current screen 
	/// resoultion of device. the one which has bigger ratio
	/// while comparing original aspect ration and device 
	/// aspect ratio is the fitting key that will bring us 
	/// the common multiplier
	/// </summary>
	/// <returns>The common multiplier.</returns>
	private float CalculateCommonMultiplier()
	{
		int currentWidth = Screen.width;
		int currentHeight = Screen.height;
		float originalWidthHeightRatio = ORIGINAL_WIDTH/ORIGINAL_HEIGHT;
		float deviceWidthHeightRatio = (float)currentWidth/(float)currentHeight;
		float commonMultiplier = 1f;
		
		// A screen wider than 3:4 is fitted by height and a narrower one by width, so the scaled
		// layout fits inside the screen: 1920x1080 gives 1080/1024 ≈ 1.055, and 600x1000 gives
		// 600/768 ≈ 0.781.
		if(deviceWidthHeightRatio > originalWidthHeightRatio)
		{
			commonMultiplier = (float)currentHeight/ORIGINAL_HEIGHT;
			return commonMultiplier;
		}
		else if(deviceWidthHeightRatio < originalWidthHeightRatio)
		{
			commonMultiplier = (float)currentWidth/ORIGINAL_WIDTH;
			return commonMultiplier;
		}
		else
		{
			// Equal ratios give the same factor from either axis.
			commonMultiplier = (float)currentWidth/ORIGINAL_WIDTH;
			return commonMultiplier;
		}
	}	
}
