// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject): objects live in the stand-in's scene (see Hosting/Runtime.cs), which
// sends them Unity's messages; a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName;

		public virtual string name
		{
			get { return objName; }
			set { objName = value; }
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Returns only the name, so a nameless object gives null. Unity gives the name followed by
		/// the type in brackets, for example "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) { Runtime.Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) { Runtime.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target) { Runtime.Keep(target); }

		/// <summary>The live objects of the scene of that type, on active game objects.</summary>
		public static Object[] FindSceneObjectsOfType(Type type)
		{
			if (type == typeof(GameObject))
				return Runtime.LiveObjects.Where(g => g.active).ToArray();
			return Runtime.LiveObjects.Where(g => g.active).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live;
		internal bool kept;
		bool isActive = true;
		Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool live)
		{
			this.name = name;
			ownTransform = (Transform)AddComponent(typeof(Transform));
			if (live)
				Runtime.AddLive(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>The object's own flag, as in Unity 3: a child keeps its own flag when its parent changes.</summary>
		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value)
					return;
				isActive = value;
				if (value && live)
					Runtime.Awaken(this, false);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in transform.Hierarchy().Select(t => t.gameObject).ToList())
				g.isActive = state;
			if (state && live)
				Runtime.Awaken(this, true);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component
		{
			T c = (T)AddComponent(typeof(T));
			if (live)
				Runtime.Awaken(this, false);
			return c;
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (live && c is MonoBehaviour)
				Runtime.AddBehaviour((MonoBehaviour)c);
			return c;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Runtime.LiveObjects.Where(g => g.active && g.transform.parent == null && g.name == parts[0]))
				{
					Transform t = root.transform.Find(parts[1]);
					if (t != null && t.gameObject.active)
						return t.gameObject;
				}
				return null;
			}
			return Runtime.LiveObjects.FirstOrDefault(g => g.active && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Runtime.LiveObjects.FirstOrDefault(g => g.active && g.tag == tag);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }
		public Animation animation { get { return owner.animation; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		/// <summary>Called on the copy made by Instantiate, after the serialized fields are copied.</summary>
		internal virtual void CopiedFrom(Component original) { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Only the flag changes here. Unity also sends OnEnable or OnDisable to a
			// MonoBehaviour whose flag changes while its game object is active.
			set { isEnabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) { Runtime.Invoke(this, methodName, time); }

		public void CancelInvoke() { Runtime.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>Makes an object of the named ScriptableObject class, as Unity does, through its private constructor too.</summary>
		public static ScriptableObject CreateInstance(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
				return null;
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.name = "";
			return o;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		Vector3 scale = Vector3.one;

		public Vector3 localScale { get { return scale; } set { scale = value; } }

		internal Vector3 lossyScale
		{
			get { return parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale); }
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				// Only world position and rotation are kept. localScale stays as it was, so the
				// object's world scale changes with the new parent's, whereas Unity also adjusts
				// localScale to keep the world scale as close as it can.
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform p)
		{
			if (parentT != null)
				parentT.children.Remove(this);
			parentT = p;
			if (p != null)
				p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A descendant by name, or by a path of names joined with '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal IEnumerable<Transform> Hierarchy()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.Hierarchy())
					yield return d;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The argument is dropped and the attribute stores nothing. In Unity, adding a script that
		/// has this attribute also adds the named component if the game object lacks it.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
