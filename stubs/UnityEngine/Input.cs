// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode: keys, mouse and touches fed by the host
// frame by frame (see Hosting/Inputs.cs); a tap gives the touch and the mouse events together, as a
// phone's player does.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, A, D, F, G, R, W, Z, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static Vector3 mouse;
		static bool mouseMoved;
		static List<Touch> touchList = new List<Touch>();
		static Dictionary<int, List<System.Action>> scheduled = new Dictionary<int, List<System.Action>>();

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear();
			mouseHeld = new bool[3]; mouseDown = new bool[3]; mouseUp = new bool[3];
			mouse = Vector3.zero;
			touchList.Clear();
			scheduled.Clear();
			multiTouchEnabled = false;
		}

		/// <summary>Runs an input change at the start of a later frame (1 is the next one).</summary>
		internal static void Schedule(int framesAhead, System.Action change)
		{
			int frame = Time.frameCount + framesAhead;
			if (!scheduled.ContainsKey(frame))
				scheduled[frame] = new List<System.Action>();
			scheduled[frame].Add(change);
		}

		internal static int LastScheduledFrame { get { return scheduled.Count == 0 ? Time.frameCount : scheduled.Keys.Max(); } }

		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = new bool[3];
			mouseUp = new bool[3];
			mouseMoved = false;
			// Ended touches go; the others stand still until something moves them.
			touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; t.deltaTime = Time.deltaTime; return t; }).ToList();
			List<System.Action> changes;
			if (scheduled.TryGetValue(Time.frameCount, out changes))
			{
				scheduled.Remove(Time.frameCount);
				foreach (System.Action c in changes)
					c();
			}
		}

		internal static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key))
				down.Add(key);
			else if (!pressed && held.Remove(key))
				up.Add(key);
		}

		/// <summary>Mouse position in screen pixels with y up, as Unity gives it.</summary>
		internal static void SetMouse(Vector2 position, bool? pressed)
		{
			if ((Vector2)mouse != position)
				mouseMoved = true;
			mouse = new Vector3(position.x, position.y, 0);
			if (pressed == true && !mouseHeld[0])
				mouseHeld[0] = mouseDown[0] = true;
			else if (pressed == false && mouseHeld[0])
			{
				mouseHeld[0] = false;
				mouseUp[0] = true;
			}
		}

		internal static void SetTouch(int finger, Vector2 position, TouchPhase phase)
		{
			int i = touchList.FindIndex(t => t.fingerId == finger);
			Touch touch = i >= 0 ? touchList[i] : new Touch { fingerId = finger, position = position };
			touch.deltaPosition = position - touch.position;
			touch.position = position;
			touch.phase = phase;
			touch.deltaTime = Time.deltaTime;
			if (i >= 0)
				touchList[i] = touch;
			else
				touchList.Add(touch);
		}

		/// <summary>The IMGUI events of this frame: the mouse's, then Layout and Repaint; positions in GUI pixels, y down.</summary>
		internal static IEnumerable<Event> GuiEvents()
		{
			Vector2 p = new Vector2(mouse.x, Screen.height - mouse.y);
			if (mouseDown[0])
				yield return new Event(EventType.MouseDown, p);
			else if (mouseHeld[0] && mouseMoved)
				yield return new Event(EventType.MouseDrag, p);
			if (mouseUp[0])
				yield return new Event(EventType.MouseUp, p);
			yield return new Event(EventType.Layout, p);
			yield return new Event(EventType.Repaint, p);
		}
	}
}
