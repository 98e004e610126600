// Stand-in for the Unity player loop: the live objects of the scene, the messages Unity sends them each
// frame (Awake, Start, Update, OnGUI, OnTrigger*, OnDestroy, OnApplicationQuit), Invoke, deferred Destroy,
// scene loads and quitting. A host program (host/) or a test drives it frame by frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Hosting
{
	public static class Runtime
	{
		/// <summary>The folder of the layouts: Scenes/, Resources/, scenes.txt and layers.txt.</summary>
		public static string LayoutFolder;
		/// <summary>Seconds of game time in one frame at timeScale 1.</summary>
		public static float FrameStep = 1f / 30f;
		/// <summary>Where Debug.Log, scene loads and the stand-ins' records are printed.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Exceptions thrown by the scripts' callbacks; the loop goes on after each, as Unity's does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		static List<GameObject> live = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		static bool quitRequested;

		public static bool HasQuit { get; private set; }
		public static string LoadedLevelName { get; private set; }
		internal static int loadedLevel;

		public static IEnumerable<GameObject> LiveObjects { get { return live.Where(g => !g.destroyed).ToList(); } }

		public static IEnumerable<Component> ComponentsOf(GameObject g) { return g.components.Where(c => !c.destroyed).ToList(); }

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		/// <summary>Starts a run: a clean engine, the saved PlayerPrefs, the screen size, and scene 0.</summary>
		public static void Start(int screenWidth, int screenHeight)
		{
			Reset();
			SetScreen(screenWidth, screenHeight);
			PlayerPrefs.Load();
			LoadScene(Scenes.Name(0));
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Forgets every object, message and setting of a previous run.</summary>
		public static void Reset()
		{
			live.Clear();
			behaviours.Clear();
			invokes.Clear();
			destroys.Clear();
			Errors.Clear();
			pendingLevel = null;
			quitRequested = false;
			HasQuit = false;
			LoadedLevelName = null;
			loadedLevel = 0;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Physics.Reset();
			Resources.Reset();
			// The generator starts from the same fixed seed on every run, whereas Unity seeds it
			// differently at each start.
			Random.seed = 0;
		}

		public static void Print(string line) { Output(line); }

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Errors.Add(e);
			string where = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + where);
		}

		internal static void AddLive(GameObject g)
		{
			g.live = true;
			live.Add(g);
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
				AddBehaviour(b);
		}

		internal static void AddBehaviour(MonoBehaviour b) { behaviours.Add(b); }

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.started && b.enabled && b.gameObject.active;
		}

		static MethodInfo Message(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
				messages[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message on a script if it has one; an exception is reported and kept.</summary>
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Message(b.GetType(), name, args.Length);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, args);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		internal static void SendToObject(GameObject g, string name, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed && b.awoken)
					Send(b, name, args);
		}

		/// <summary>Awake for each script of an active object that has not had it; Animations that play automatically start.</summary>
		internal static void Awaken(GameObject root, bool recursive)
		{
			IEnumerable<GameObject> objs = recursive ? root.transform.Hierarchy().Select(t => t.gameObject).ToList() : new List<GameObject> { root };
			foreach (GameObject g in objs)
			{
				if (!g.active || !g.live || g.destroyed)
					continue;
				foreach (Component c in g.components.ToList())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.awoken && !b.destroyed)
					{
						b.awoken = true;
						// Only Awake is sent; Unity sends OnEnable right after Awake to each
						// enabled script.
						Send(b, "Awake");
					}
					Animation a = c as Animation;
					if (a != null)
						a.PlayAutomatically();
				}
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<MonoBehaviour> pending = behaviours.Where(b => b.awoken && !b.started && !b.destroyed && b.enabled && b.gameObject.active).ToList();
				if (pending.Count == 0)
					return;
				foreach (MonoBehaviour b in pending)
				{
					if (b.started || b.destroyed)
						continue;
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			if (HasQuit)
				return;
			Time.BeginFrame(FrameStep);
			Input.BeginFrame();
			RunStarts();
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b))
					Send(b, "Update");
			RunInvokes();
			foreach (Animation a in LiveComponents<Animation>())
				a.Advance(Time.deltaTime);
			// Objects made during Update start before the physics step sends them anything, as in Unity.
			RunStarts();
			// Trigger messages come after Update and the animation step here; in Unity the physics
			// step and its OnTrigger messages come before Update.
			Physics.UpdateTriggers();
			RunStarts();
			foreach (Event e in Input.GuiEvents())
			{
				GUI.BeginEvent(e);
				foreach (MonoBehaviour b in behaviours.ToList())
					if (Runs(b))
					{
						GUI.BeginScript();
						Send(b, "OnGUI");
					}
			}
			EndFrame();
		}

		internal static IEnumerable<T> LiveComponents<T>() where T : Component
		{
			return live.Where(g => !g.destroyed && g.active).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();
		}

		static void EndFrame()
		{
			List<KeyValuePair<Object, float>> due = destroys.Where(d => d.Value <= Time.time).ToList();
			destroys.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due)
				DestroyNow(d.Key);
			live.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject g in live.Where(g => g.transform.parent == null && !g.kept).ToList())
					DestroyNow(g);
				live.RemoveAll(g => g.destroyed);
				behaviours.RemoveAll(b => b.destroyed);
				LoadScene(level);
			}
			if (quitRequested)
			{
				// Only OnApplicationQuit is sent and no object is destroyed; when Unity quits, it
				// goes on to send OnDisable and OnDestroy to the scripts.
				foreach (MonoBehaviour b in behaviours.ToList())
					if (!b.destroyed && b.awoken)
						Send(b, "OnApplicationQuit");
				PlayerPrefs.Save();
				HasQuit = true;
				Print("Application quit");
			}
		}

		static void LoadScene(string name)
		{
			List<GameObject> roots = Layouts.LoadScene(name);
			LoadedLevelName = name;
			loadedLevel = Scenes.Index(name);
			Print("Scene loaded: " + name);
			foreach (GameObject g in roots)
				Awaken(g, true);
		}

		internal static void LoadLevel(string name)
		{
			if (Scenes.Index(name) < 0)
			{
				Print("Level '" + name + "' (-1) couldn't be loaded because it is not in the build settings.");
				return;
			}
			pendingLevel = name;
		}

		internal static void Quit() { quitRequested = true; }

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj))
				return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject g = obj as GameObject;
			if (g != null)
			{
				foreach (Transform t in g.transform.Hierarchy().ToList())
				{
					foreach (Component c in t.gameObject.components.ToList())
						DestroyComponent(c);
					t.gameObject.destroyed = true;
				}
				g.transform.SetParent(null);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// A Transform is silently kept; Unity also keeps it but logs an error saying the
				// GameObject must be destroyed instead.
				if (comp is Transform)
					return;
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			// Only OnDestroy is sent; before OnDestroy, Unity first sends OnDisable to an enabled
			// script on an active object.
			if (b != null && b.awoken && !b.destroyed)
				Send(b, "OnDestroy");
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == c);
		}

		/// <summary>Keeps the object's root across scene loads.</summary>
		internal static void Keep(Object target)
		{
			GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (g == null)
				return;
			Transform t = g.transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.kept = true;
		}

		internal static void Invoke(MonoBehaviour b, string method, float time)
		{
			invokes.Add(new Invocation { target = b, method = method, due = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			invokes.RemoveAll(i => i.target == b && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour b, string method)
		{
			return invokes.Any(i => i.target == b && i.method == method);
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList();
			foreach (Invocation i in due)
			{
				if (!invokes.Remove(i) || i.target.destroyed)
					continue;
				MethodInfo m = null;
				for (Type t = i.target.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(i.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null)
				{
					Print("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
					continue;
				}
				try
				{
					m.Invoke(i.target, null);
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
		}
	}

	/// <summary>The scenes in build order, from scenes.txt in the layout folder.</summary>
	internal static class Scenes
	{
		static List<string> All()
		{
			return File.ReadAllLines(Path.Combine(Runtime.LayoutFolder, "scenes.txt")).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
		}

		public static string Name(int index)
		{
			List<string> all = All();
			return index >= 0 && index < all.Count ? all[index] : null;
		}

		public static int Index(string name) { return All().IndexOf(name); }
	}
}
