// Stand-in for Unity's Time, Screen, Application, Random, Debug, PlayerPrefs, Resources and LayerMask:
// the frame clock of the stand-in's player loop, the host's screen size, scene loads by name or build
// index, Unity's random rules, and PlayerPrefs kept in memory and in a plain key-value file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void BeginFrame(float step)
		{
			frameCount++;
			deltaTime = step * scale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			scale = 1;
			deltaTime = 0;
			time = 0;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Runtime.loadedLevel; } }

		public static void LoadLevel(string name) { Runtime.LoadLevel(name); }

		public static void LoadLevel(int index) { Runtime.LoadLevel(Scenes.Name(index) ?? "#" + index); }

		public static void Quit() { Runtime.Quit(); }
	}

	/// <summary>Unity's Random: Range(int, int) leaves out max and gives min when the two are equal; seed restarts the sequence.</summary>
	public static class Random
	{
		static uint s0, s1, s2, s3;
		static int lastSeed;

		public static int seed
		{
			get { return lastSeed; }
			set
			{
				lastSeed = value;
				// Four words of state from the seed, as Unity's xorshift128 does.
				s0 = (uint)value;
				s1 = s0 * 1812433253u + 1;
				s2 = s1 * 1812433253u + 1;
				s3 = s2 * 1812433253u + 1;
			}
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		static float value { get { return (Next() & 0x7FFFFF) / (float)0x7FFFFF; } }

		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			if (max > min)
				return min + (int)(Next() % (uint)(max - min));
			return max + 1 + (int)(Next() % (uint)(min - max));
		}

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 p;
				do
					p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (p.sqrMagnitude > 1f);
				return p;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Runtime.Print("Log: " + message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class LayerMask
	{
		static Dictionary<int, string> names;

		/// <summary>The layer's name from layers.txt in the layout folder ("index name" a line), or "" for a layer with none.</summary>
		public static string LayerToName(int layer)
		{
			string n;
			return Names().TryGetValue(layer, out n) ? n : "";
		}

		internal static int NameToLayer(string name)
		{
			foreach (KeyValuePair<int, string> p in Names())
				if (p.Value == name)
					return p.Key;
			return -1;
		}

		static Dictionary<int, string> Names()
		{
			if (names == null)
			{
				names = new Dictionary<int, string> { { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" } };
				foreach (string line in File.ReadAllLines(Path.Combine(Runtime.LayoutFolder, "layers.txt")))
				{
					string[] p = line.Trim().Split(new[] { ' ' }, 2);
					if (p.Length == 2)
						names[int.Parse(p[0])] = p[1].Trim();
				}
			}
			return names;
		}

		internal static void Reset() { names = null; }
	}

	/// <summary>PlayerPrefs held in memory; read from and written to a plain file at the path of the setting Path.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The file the prefs are read from at the start and written to when the run quits.</summary>
		public static string Path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) { prefs[key] = value ?? ""; }

		/// <summary>Every key with its value, for the host and the tests to read.</summary>
		public static IDictionary<string, object> All { get { return prefs; } }

		internal static void Load()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(Path))
				return;
			foreach (string line in File.ReadAllLines(Path))
			{
				string[] p = line.Split(new[] { '\t' }, 3);
				if (p.Length < 3)
					continue;
				string value = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
				prefs[p[0]] = p[1] == "int" ? (object)int.Parse(value, CultureInfo.InvariantCulture) : value;
			}
		}

		internal static void Save()
		{
			File.WriteAllLines(Path, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
		}
	}

	/// <summary>
	/// Resources.Load: a name with a layout file under Resources/ in the layout folder gives that prefab, one
	/// with a .ttf file there a blank font; any other name is art, a blank Texture2D of that name. One name
	/// gives the same object each time.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Object Load(string path, Type type)
		{
			bool clip = type == typeof(AudioClip);
			string key = (clip ? "clip:" : "") + path;
			Object o;
			if (!loaded.TryGetValue(key, out o))
			{
				string leaf = path.Substring(path.LastIndexOf('/') + 1);
				if (clip)
					o = new AudioClip { name = leaf };
				else if (File.Exists(Path.Combine(Runtime.LayoutFolder, "Resources", path + ".ttf")))
					o = new Font { name = leaf };
				else
					o = (Object)Layouts.LoadPrefab(path, prefab => loaded[key] = prefab) ?? new Texture2D { name = leaf };
				loaded[key] = o;
			}
			return o;
		}

		internal static void Reset()
		{
			loaded.Clear();
			LayerMask.Reset();
		}
	}
}
