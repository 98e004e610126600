// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, RectOffset, GUIUtility, Event,
// EventType, TextAnchor): nothing is drawn; what a Repaint pass would draw is recorded as text with its
// screen rect (Hosting.Drawn), buttons answer clicks inside their rect after GUI.matrix, and text fields
// take the text the host types.
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint, Layout, Used }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Event
	{
		public EventType type;
		internal Vector2 screenPosition;
		internal Event(EventType type, Vector2 mousePosition) { this.type = type; screenPosition = mousePosition; }
		/// <summary>The mouse in the current GUI space (through GUI.matrix and the scroll views); far away outside a scroll view.</summary>
		public Vector2 mousePosition { get { return GUI.Local(screenPosition); } }
		public static Event current { get; internal set; }
		/// <summary>
		/// Use is internal here, so scripts cannot call it, unlike Unity's public Event.Use; like
		/// Unity's, it turns the event into Used.
		/// </summary>
		internal void Use() { type = EventType.Used; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;
		public Vector2 contentOffset;
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Matrix4x4 toPivot = Matrix4x4.TRS(new Vector3(pivotPoint.x, pivotPoint.y, 0), Quaternion.identity, Vector3.one);
			Matrix4x4 back = Matrix4x4.TRS(new Vector3(-pivotPoint.x, -pivotPoint.y, 0), Quaternion.identity, Vector3.one);
			GUI.matrix = toPivot * Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(angle, Vector3.forward), Vector3.one) * back * GUI.matrix;
		}
	}

	public static class GUI
	{
		static Matrix4x4 guiMatrix = Matrix4x4.identity;
		static List<Rect> clips = new List<Rect>();
		static List<Vector2> offsets = new List<Vector2>();
		static string hot, focus, typed = "";
		static bool repaint;

		public static Color color = Color.white;

		public static Matrix4x4 matrix { get { return guiMatrix; } set { guiMatrix = value; } }

		internal static void Reset()
		{
			hot = focus = null;
			typed = "";
			Drawn.LastFrame = new List<Drawn>();
		}

		internal static void Type(string text) { typed += text; }

		internal static void BeginEvent(Event e)
		{
			Event.current = e;
			repaint = e.type == EventType.Repaint;
			if (repaint)
				Drawn.LastFrame = new List<Drawn>();
			if (e.type == EventType.MouseDown)
				focus = null;
		}

		/// <summary>Each script's OnGUI starts with the identity matrix, white colour and no scroll view, as in Unity.</summary>
		internal static void BeginScript()
		{
			guiMatrix = Matrix4x4.identity;
			color = Color.white;
			clips.Clear();
			offsets.Clear();
		}

		static Vector2 Offset()
		{
			Vector2 o = Vector2.zero;
			foreach (Vector2 v in offsets)
				o += v;
			return o;
		}

		/// <summary>The rect on the screen, through the scroll views and GUI.matrix.</summary>
		static Rect ToScreen(Rect r)
		{
			Vector2 o = Offset();
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (Vector2 c in new[] { new Vector2(r.x, r.y), new Vector2(r.xMax, r.y), new Vector2(r.x, r.yMax), new Vector2(r.xMax, r.yMax) })
			{
				Vector3 p = guiMatrix.MultiplyPoint(new Vector3(c.x + o.x, c.y + o.y, 0));
				minX = Mathf.Min(minX, p.x); minY = Mathf.Min(minY, p.y);
				maxX = Mathf.Max(maxX, p.x); maxY = Mathf.Max(maxY, p.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		internal static Vector2 Local(Vector2 screen)
		{
			Vector3 m = guiMatrix.inverse.MultiplyPoint(new Vector3(screen.x, screen.y, 0));
			Vector2 local = new Vector2(m.x, m.y);
			for (int i = 0; i < clips.Count; i++)
			{
				if (!clips[i].Contains(local))
					return new Vector2(-10000, -10000);
				local -= offsets[i];
			}
			return local;
		}

		/// <summary>Is the event's mouse position inside the rect, and inside every scroll view around it?</summary>
		static bool MouseIn(Rect r) { return r.Contains(Event.current.mousePosition); }

		static void Record(string kind, Rect r, string text, Texture texture)
		{
			if (repaint)
				Drawn.LastFrame.Add(new Drawn(kind, ToScreen(r), text, texture == null ? null : texture.name));
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, null); }

		/// <summary>
		/// Only the style's normal background is kept; its font, alignment, padding and colours are
		/// ignored here, while Unity lays out and draws the text with them.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style.normal.background); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image); }

		/// <summary>
		/// texCoords is ignored, and alphaBlend in the overload below, so the whole texture is
		/// recorded; Unity draws only the given part of the texture.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { Record("Texture", position, null, image); }

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { Record("Texture", position, null, image); }

		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, null, image); }

		public static bool Button(Rect position, string text) { return Button(position, text, new GUIStyle()); }

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text, style.normal.background); }

		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, null, image ?? style.normal.background); }

		/// <summary>True when a click that went down inside the rect comes up inside it.</summary>
		static bool Button(Rect position, string text, Texture image)
		{
			Record("Button", position, text, image);
			Event e = Event.current;
			// Button state is keyed by the screen rect and the text, not by control IDs as in
			// Unity, so two buttons with the same rect and text share one pressed state.
			string id = "button" + ToScreen(position) + text;
			if (e.type == EventType.MouseDown && MouseIn(position))
			{
				hot = id;
				e.Use();
			}
			else if (e.type == EventType.MouseUp && hot == id)
			{
				hot = null;
				e.Use();
				return MouseIn(position);
			}
			return false;
		}

		static string TextField(Rect position, string text, char? mask)
		{
			Event e = Event.current;
			string id = "text" + ToScreen(position);
			if (e.type == EventType.MouseDown && MouseIn(position))
			{
				focus = id;
				e.Use();
			}
			// Text reaches the field only from the host's typed buffer; Unity feeds a text field
			// from keyboard events instead.
			if (focus == id && typed.Length > 0)
			{
				foreach (char c in typed)
					text = c == '\b' ? (text.Length > 0 ? text.Substring(0, text.Length - 1) : text) : text + c;
				typed = "";
			}
			Record(mask == null ? "TextArea" : "PasswordField", position, mask == null ? text : new string(mask.Value, text.Length), null);
			return text;
		}

		/// <summary>
		/// The style is ignored here and in PasswordField, unlike Unity, which lays out and draws
		/// the text with it.
		/// </summary>
		public static string TextArea(Rect position, string text, GUIStyle style) { return TextField(position, text ?? "", null); }

		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return TextField(position, password ?? "", maskChar); }

		/// <summary>Content inside is placed from viewRect's corner, moved by scrollPosition, and clipped to position.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// No scrollbars are drawn and nothing drags or wheels the view, so the returned
			// position differs from the one passed in only by this clamp; Unity draws scrollbars
			// that the mouse can move.
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height));
			Record("ScrollView", position, null, null);
			clips.Add(new Rect(position.x, position.y, position.width, position.height));
			offsets.Add(new Vector2(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y));
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			if (clips.Count > 0)
			{
				clips.RemoveAt(clips.Count - 1);
				offsets.RemoveAt(offsets.Count - 1);
			}
		}
	}
}
