using UnityEngine;

/// <summary>
/// The IMGUI button every menu button goes through (GUIExt): drawn as GUI.Button draws it, and true when a
/// click that went down inside it comes up inside it. As a player sees the screen, only the button on top
/// answers: of the buttons under the click, the one drawn last (a pop-up's over the store's rows, a row
/// over the button hidden beneath it).
/// </summary>
public class GuiButton {

	static bool pressed;
	static Rect pressedRect;
	static string pressedName;
	static Texture2D pressedLook;
	static int pressFrame = -1;

	public static bool Button(Rect rect, string name, GUIStyle style)
	{
		Event e = Event.current;
		if (e.type == EventType.Repaint)
		{
			GUI.Button(rect, name, style);
		}
		else if (e.type == EventType.MouseDown)
		{
			if (pressFrame != Time.frameCount)
			{
				pressed = false;
				pressFrame = Time.frameCount;
			}
			if (rect.Contains(e.mousePosition))
			{
				pressed = true;
				pressedRect = rect;
				pressedName = name;
				pressedLook = style.normal.background;
			}
		}
		else if (e.type == EventType.MouseUp && pressed && pressedRect == rect && pressedName == name && pressedLook == style.normal.background)
		{
			pressed = false;
			return rect.Contains(e.mousePosition);
		}
		return false;
	}
}
