using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The IMGUI button every menu button goes through (GUIExt): drawn as GUI.Button draws it, and true when a
/// click that went down inside it comes up inside it. Unlike GUI.Button it takes no hold of the mouse, so
/// buttons drawn over one another all answer (a pop-up's over the store's rows, an upgrade button on its
/// row); the callers' flags decide which of them counts.
/// </summary>
public class GuiButton {

	static List<Rect> pressed = new List<Rect>();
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
				pressed.Clear();
				pressFrame = Time.frameCount;
			}
			if (rect.Contains(e.mousePosition))
				pressed.Add(rect);
		}
		else if (e.type == EventType.MouseUp && pressed.Remove(rect))
		{
			return rect.Contains(e.mousePosition);
		}
		return false;
	}
}
