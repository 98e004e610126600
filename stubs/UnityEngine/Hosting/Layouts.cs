// Part of the engine stand-in: in place of Unity's scene and prefab files, plain JSON layouts that hold only
// what the scripts look up (names, tags, layers, positions, children, components with their inspector
// values, collider sizes, animation clips). Scenes/<name>.json is a list of root objects; Resources/<path>.json
// is one prefab. Also Unity's serializer rules for copying objects (Instantiate) and for the fields it
// never leaves null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.Hosting
{
	internal static class Layouts
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static JsonDocument Parse(string file)
		{
			return JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
		}

		internal static List<GameObject> LoadScene(string name)
		{
			List<GameObject> roots = new List<GameObject>();
			string file = Path.Combine(Runtime.LayoutFolder, "Scenes", name + ".json");
			using (JsonDocument doc = Parse(file))
				foreach (JsonElement e in doc.RootElement.EnumerateArray())
				{
					GameObject g = Build(e, null);
					foreach (Transform t in g.transform.Hierarchy().ToList())
						Runtime.AddLive(t.gameObject);
					roots.Add(g);
				}
			return roots;
		}

		/// <summary>The prefab of a Resources path, not in the scene; null when no layout has that name.</summary>
		internal static GameObject LoadPrefab(string path, Action<GameObject> loaded)
		{
			string file = Path.Combine(Runtime.LayoutFolder, "Resources", path + ".json");
			if (!File.Exists(file))
				return null;
			using (JsonDocument doc = Parse(file))
				return Build(doc.RootElement, loaded);
		}

		class Pending
		{
			public object target;
			public JsonElement spec;
		}

		static GameObject Build(JsonElement e, Action<GameObject> built)
		{
			List<Pending> pending = new List<Pending>();
			GameObject root = Create(e, null, pending);
			if (built != null)
				built(root);
			foreach (Pending p in pending)
			{
				foreach (JsonProperty prop in p.spec.EnumerateObject().Where(x => x.Name != "type"))
					Assign(p.target, prop.Name, prop.Value, root);
				if (p.target is MonoBehaviour)
					Serialization.FillDefaults(p.target, 0);
			}
			return root;
		}

		static GameObject Create(JsonElement e, Transform parent, List<Pending> pending)
		{
			JsonElement v;
			GameObject g = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", false);
			if (parent != null)
				g.transform.SetParent(parent);
			if (e.TryGetProperty("tag", out v))
				g.tag = v.GetString();
			if (e.TryGetProperty("layer", out v))
			{
				g.layer = LayerMask.NameToLayer(v.GetString());
				if (g.layer < 0)
					Runtime.Print("Layout: no layer named " + v.GetString());
			}
			if (e.TryGetProperty("active", out v))
				g.active = v.GetBoolean();
			if (e.TryGetProperty("position", out v))
				g.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("rotation", out v))
				g.transform.localRotation = (Quaternion)Convert(v, typeof(Quaternion), null);
			if (e.TryGetProperty("scale", out v))
				g.transform.localScale = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					Type type = ComponentType(typeName);
					if (type == null)
					{
						Runtime.Print("Layout: no component type " + typeName);
						continue;
					}
					pending.Add(new Pending { target = g.AddComponent(type), spec = c });
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray())
					Create(c, g.transform, pending);
			return g;
		}

		static Type ComponentType(string name)
		{
			Type t = typeof(Object).Assembly.GetType("UnityEngine." + name);
			if (t == null)
			{
				try { t = Assembly.Load("Assembly-CSharp").GetType(name); } catch (FileNotFoundException) { }
			}
			return t != null && typeof(Component).IsAssignableFrom(t) ? t : null;
		}

		static void Assign(object target, string name, JsonElement value, GameObject root)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(target, Convert(value, f.FieldType, root));
					return;
				}
				PropertyInfo p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (p != null && p.GetSetMethod(true) != null)
				{
					p.SetValue(target, Convert(value, p.PropertyType, root));
					return;
				}
			}
			Runtime.Print("Layout: no member " + name + " on " + target.GetType().Name);
		}

		static float F(JsonElement e, int i) { return i < e.GetArrayLength() ? (float)e[i].GetDouble() : 0f; }

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null)
				return null;
			if (t == typeof(string))
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool))
				return v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive)
				return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2))
				return new Vector2(F(v, 0), F(v, 1));
			if (t == typeof(Vector3))
				return new Vector3(F(v, 0), F(v, 1), F(v, 2));
			if (t == typeof(Quaternion))
				return Quaternion.Euler(F(v, 0), F(v, 1), F(v, 2));
			if (t == typeof(Color))
				return new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1f);
			if (t == typeof(Rect))
				return new Rect(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
			if (typeof(Object).IsAssignableFrom(t))
				return Resolve(v.GetString(), t, root);
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Convert(v[i], t.GetElementType(), root), i);
				return a;
			}
			if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in v.EnumerateArray())
					l.Add(Convert(x, t.GetGenericArguments()[0], root));
				return l;
			}
			object o = Activator.CreateInstance(t, true);
			foreach (JsonProperty p in v.EnumerateObject())
				Assign(o, p.Name, p.Value, root);
			return o;
		}

		/// <summary>"#a/b" is an object of this layout by its path from the root ("#" the root); any other name is a Resources path.</summary>
		static Object Resolve(string s, Type t, GameObject root)
		{
			Object o;
			if (s.StartsWith("#"))
			{
				Transform found = s.Length == 1 ? root.transform : root.transform.Find(s.Substring(1));
				if (found == null)
					Runtime.Print("Layout: no object " + s + " in " + root.name);
				o = found == null ? null : found.gameObject;
			}
			else
				o = t == typeof(AudioClip) ? Resources.Load<AudioClip>(s) : Resources.Load(s);
			GameObject g = o as GameObject;
			if (g != null && typeof(Component).IsAssignableFrom(t))
				return g.GetComponent(t);
			return t.IsInstanceOfType(o) ? o : null;
		}
	}

	internal static class Serialization
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

		/// <summary>The kinds of value Unity's serializer keeps: no dictionaries, no nested arrays.</summary>
		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
			if (IsEngine(t))
				return t.IsValueType || t == typeof(GUIStyle) || t == typeof(GUIStyleState) || t == typeof(RectOffset);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
		}

		/// <summary>The fields a copy carries: the engine's own state, and the scripts' public serializable fields.</summary>
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsNotSerialized || f.IsInitOnly)
						continue;
					// Only public fields of scripts pass; Unity's serializer also keeps private
					// and protected fields marked [SerializeField], which here are neither copied
					// by Instantiate nor filled with defaults.
					if (IsEngine(t) ? true : f.IsPublic && IsSerializable(f.FieldType))
						yield return f;
				}
		}

		/// <summary>Strings, arrays, lists, GUIStyles and [Serializable] objects in serialized fields are never null, as Unity leaves them.</summary>
		internal static void FillDefaults(object o, int depth)
		{
			if (depth > 7)
				return;
			foreach (FieldInfo f in Fields(o.GetType()).Where(f => !IsEngine(f.DeclaringType)))
			{
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (v == null && !typeof(Object).IsAssignableFrom(t))
				{
					if (t == typeof(string))
						v = "";
					else if (t.IsArray)
						v = Array.CreateInstance(t.GetElementType(), 0);
					else
						v = Activator.CreateInstance(t, true);
					f.SetValue(o, v);
				}
				if (v != null && t.IsClass && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(IList).IsAssignableFrom(t))
					FillDefaults(v, depth + 1);
			}
		}

		/// <summary>A copy of a serialized value; references into the copied hierarchy point at the copies.</summary>
		internal static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			Object uo = v as Object;
			if (uo != null)
			{
				Object c;
				return map.TryGetValue(uo, out c) ? c : v;
			}
			if (v.GetType().IsValueType)
				return v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(Copy(a.GetValue(i), map, depth), i);
				return n;
			}
			IList l = v as IList;
			if (l != null)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l)
					n.Add(Copy(x, map, depth));
				return n;
			}
			if (depth > 7)
				return null;
			object o = Activator.CreateInstance(v.GetType(), true);
			foreach (FieldInfo f in Fields(v.GetType()))
				f.SetValue(o, Copy(f.GetValue(v), map, depth + 1));
			return o;
		}
	}

	/// <summary>Object.Instantiate: a copy of the whole hierarchy with its components and their serialized values.</summary>
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				// Any other Object is copied with a shallow MemberwiseClone, so its arrays, lists
				// and class-typed fields are shared with the original; Unity's Instantiate copies
				// the serialized data of such an object.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> p in map.ToList())
			{
				Component from = p.Key as Component;
				if (from == null)
					continue;
				Component to = (Component)p.Value;
				foreach (FieldInfo f in Serialization.Fields(from.GetType()))
					f.SetValue(to, Serialization.Copy(f.GetValue(from), map, 0));
				to.CopiedFrom(from);
			}
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			foreach (Transform t in root.transform.Hierarchy().ToList())
				Runtime.AddLive(t.gameObject);
			Runtime.Awaken(root, true);
			return original is Component ? map[original] : root;
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject n = new GameObject(g.name, false);
			n.tag = g.tag;
			n.layer = g.layer;
			n.active = g.active;
			map[g] = n;
			map[g.transform] = n.transform;
			foreach (Component c in g.components.Where(c => !(c is Transform) && !c.destroyed))
				map[c] = n.AddComponent(c.GetType());
			foreach (Transform child in g.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(n.transform);
			return n;
		}
	}
}
