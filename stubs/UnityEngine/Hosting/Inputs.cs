// Part of the engine stand-in: what a host feeds in as the player's input. Each change lands at the start
// of a later frame; a press, click or tap spans two frames (down, then up), as a player's does.
using System.Linq;

namespace UnityEngine.Hosting
{
	public static class Inputs
	{
		/// <summary>Frames still to run until every input given so far has landed.</summary>
		public static int FramesPending { get { return System.Math.Max(0, Input.LastScheduledFrame - Time.frameCount); } }

		static int Next { get { return FramesPending + 1; } }

		public static void KeyDown(KeyCode key) { int f = Next; Input.Schedule(f, () => Input.SetKey(key, true)); }

		public static void KeyUp(KeyCode key) { int f = Next; Input.Schedule(f, () => Input.SetKey(key, false)); }

		public static void Press(KeyCode key)
		{
			KeyDown(key);
			KeyUp(key);
		}

		/// <summary>A point in GUI pixels (y from the top) as the engine's screen point (y up).</summary>
		static Vector2 Screen(float x, float y) { return new Vector2(x, UnityEngine.Screen.height - y); }

		/// <summary>A mouse click at a point, y from the top.</summary>
		public static void Click(float x, float y)
		{
			Vector2 p = Screen(x, y);
			int f = Next;
			Input.Schedule(f, () => Input.SetMouse(p, true));
			Input.Schedule(f + 1, () => Input.SetMouse(p, false));
		}

		/// <summary>A finger's tap at a point, y from the top: the touch and the mouse events together.</summary>
		public static void Tap(float x, float y) { Drag(x, y, x, y, 0); }

		/// <summary>A finger put down, moved in steps frames, and lifted; the mouse follows it.</summary>
		public static void Drag(float x1, float y1, float x2, float y2, int steps)
		{
			Vector2 a = Screen(x1, y1), b = Screen(x2, y2);
			int f = Next;
			Input.Schedule(f, () => { Input.SetTouch(0, a, TouchPhase.Began); Input.SetMouse(a, true); });
			foreach (int i in Enumerable.Range(1, steps))
			{
				Vector2 p = a + (b - a) * (i / (float)steps);
				Input.Schedule(f + i, () => { Input.SetTouch(0, p, TouchPhase.Moved); Input.SetMouse(p, null); });
			}
			Input.Schedule(f + steps + 1, () => { Input.SetTouch(0, b, TouchPhase.Ended); Input.SetMouse(b, false); });
		}

		/// <summary>Text for the text field that has the keyboard; "\b" takes back a character.</summary>
		public static void Type(string text) { int f = Next; Input.Schedule(f, () => GUI.Type(text)); }

		/// <summary>Where an object is on the screen (x, y from the top) through the main camera: its collider's centre, or its position.</summary>
		public static Vector2? ScreenPointOf(GameObject g)
		{
			Camera cam = Camera.main;
			if (cam == null)
				return null;
			Vector3 target = g.transform.position;
			Collider c = g.GetComponent<Collider>();
			if (c != null)
			{
				Vector3 min, max;
				c.Bounds(target, out min, out max);
				target = (min + max) / 2f;
			}
			Vector3 s = cam.WorldToScreenPoint(target);
			if (s.z <= 0)
				return null;
			return new Vector2(s.x, UnityEngine.Screen.height - s.y);
		}
	}
}
