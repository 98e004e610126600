using UnityEngine;

/// <summary>
/// The IMGUI button every menu button goes through (GUIExt).
/// </summary>
public class GuiButton {

	public static bool Button(Rect rect, string name, GUIStyle style)
	{
		return GUI.Button(rect, name, style);
	}
}
