using UnityEngine;

/// <summary>
/// Scales sizes and positions laid out for a 960x640 reference screen to the current screen.
/// </summary>
public class ScreenResolutionManager {

	public static ScreenResolutionManager _instance;

	const float REFERENCE_WIDTH = 960f;
	const float REFERENCE_HEIGHT = 640f;

	public static ScreenResolutionManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new ScreenResolutionManager();
		}
		return _instance;
	}

	public float GetCurrentRequiredWidth(float width)
	{
		return width / REFERENCE_WIDTH * Screen.width;
	}

	public float GetCurrentRequiredHeight(float height)
	{
		return height / REFERENCE_HEIGHT * Screen.height;
	}

	public Vector2 GetCurrentRequiredPosition(float x, float y)
	{
		return new Vector2(GetCurrentRequiredWidth(x), GetCurrentRequiredHeight(y));
	}

	public int GetSupportedScreenWidth()
	{
		return Screen.width;
	}
}
