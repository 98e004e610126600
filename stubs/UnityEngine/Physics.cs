// Stand-in for Unity's physics as the scripts use it (Collider, BoxCollider, CharacterController,
// ControllerColliderHit, Collision, CollisionFlags, Ray, RaycastHit, Physics): no physics engine, only
// boxes in world space. Rays hit the nearest box; a CharacterController moves until a solid box stops it;
// overlaps with a trigger send OnTriggerEnter, OnTriggerStay and OnTriggerExit each frame, and Enter again
// for the triggers under an object whose animation clip starts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>What a collision reports; no rigidbody exists here, so OnCollisionEnter is never sent.</summary>
	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component
	{
		static int lastId;
		[System.NonSerialized] internal readonly int id = ++lastId;
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The box around the collider in world space, with the object at position.</summary>
		internal virtual void Bounds(Vector3 position, out Vector3 min, out Vector3 max)
		{
			min = max = position;
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.active && gameObject.live && !gameObject.destroyed; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(Vector3 position, out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Quaternion r = t.rotation;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size, new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f));
				Vector3 p = position + r * Vector3.Scale(s, corner);
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}
	}

	/// <summary>An upright capsule, taken as the box around it.</summary>
	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center;
		[System.NonSerialized] bool grounded;

		public bool isGrounded { get { return grounded; } }

		internal override void Bounds(Vector3 position, out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = position + transform.rotation * Vector3.Scale(s, center);
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
			float h = Mathf.Max(height * Mathf.Abs(s.y) / 2f, r);
			min = c - new Vector3(r, h, r);
			max = c + new Vector3(r, h, r);
		}

		/// <summary>Moves along y, then x, then z; a solid box in the way stops that part of the move.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> solids = Physics.Colliders().Where(c => c != this && !c.isTrigger && !Physics.Ignored(this, c) && !Physics.SameBody(this, c)).ToList();
			foreach (int axis in new[] { 1, 0, 2 })
			{
				if (motion[axis] == 0)
					continue;
				Vector3 from = transform.position, to = from;
				to[axis] += motion[axis];
				Vector3 min0, max0, min1, max1;
				Bounds(from, out min0, out max0);
				Bounds(to, out min1, out max1);
				Collider blocker = null;
				foreach (Collider c in solids)
				{
					Vector3 cmin, cmax;
					c.Bounds(c.transform.position, out cmin, out cmax);
					// A box it already stands in does not hold it; one anywhere along the move does.
					if (Physics.Overlap(min0, max0, cmin, cmax) || !Physics.Overlap(Vector3.Min(min0, min1), Vector3.Max(max0, max1), cmin, cmax))
						continue;
					float stop = motion[axis] > 0 ? cmin[axis] - (max0[axis] - from[axis]) - 0.001f : cmax[axis] + (from[axis] - min0[axis]) + 0.001f;
					if (motion[axis] > 0 ? stop < to[axis] : stop > to[axis])
					{
						to[axis] = stop;
						blocker = c;
					}
				}
				transform.position = to;
				if (blocker != null)
				{
					flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					Runtime.SendToObject(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = blocker });
				}
			}
			grounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}
	}

	public static class Physics
	{
		static HashSet<long> ignored = new HashSet<long>();
		static HashSet<long> touching = new HashSet<long>();
		static List<Collider[]> lastPairs = new List<Collider[]>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
			lastPairs.Clear();
		}

		static long Key(Collider a, Collider b)
		{
			return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add(Key(collider1, collider2));
		}

		internal static bool Ignored(Collider a, Collider b) { return ignored.Contains(Key(a, b)); }

		/// <summary>Colliders of one object hierarchy do not meet each other.</summary>
		internal static bool SameBody(Collider a, Collider b)
		{
			Transform ra = a.transform, rb = b.transform;
			while (ra.parent != null) ra = ra.parent;
			while (rb.parent != null) rb = rb.parent;
			return ra == rb;
		}

		internal static IEnumerable<Collider> Colliders() { return Runtime.LiveComponents<Collider>().Where(c => c.Live); }

		internal static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }

		/// <summary>The nearest collider along the ray within the distance; the layer "Ignore Raycast" and a collider the ray starts in are passed through.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			foreach (Collider c in Colliders().Where(c => c.gameObject.layer != 2))
			{
				Vector3 min, max;
				c.Bounds(c.transform.position, out min, out max);
				if (Overlap(origin, origin, min, max))
					continue;
				float tmin = 0, tmax = best;
				bool hit = true;
				for (int a = 0; a < 3 && hit; a++)
				{
					if (Mathf.Abs(direction[a]) < 1e-8f)
					{
						hit = origin[a] >= min[a] && origin[a] <= max[a];
						continue;
					}
					float t1 = (min[a] - origin[a]) / direction[a], t2 = (max[a] - origin[a]) / direction[a];
					tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
					tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
					hit = tmin <= tmax;
				}
				if (hit && tmin <= best)
				{
					best = tmin;
					hitInfo = new RaycastHit { collider = c, point = origin + direction * tmin };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>After Update: Enter, Stay and Exit for each overlapping pair where one is a trigger, sent to both objects.</summary>
		internal static void UpdateTriggers()
		{
			List<Collider> all = Colliders().ToList();
			Dictionary<Collider, Vector3[]> box = new Dictionary<Collider, Vector3[]>();
			foreach (Collider c in all)
			{
				Vector3 min, max;
				c.Bounds(c.transform.position, out min, out max);
				box[c] = new[] { min, max };
			}
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> pairs = new List<Collider[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && !Ignored(a, b) && !SameBody(a, b)
						&& Overlap(box[a][0], box[a][1], box[b][0], box[b][1]))
					{
						now.Add(Key(a, b));
						pairs.Add(new[] { a, b });
					}
				}
			foreach (Collider[] p in pairs)
			{
				string message = touching.Contains(Key(p[0], p[1])) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(p[0], p[1], message);
			}
			foreach (Collider[] p in lastPairs.Where(p => !now.Contains(Key(p[0], p[1]))))
				Send(p[0], p[1], "OnTriggerExit");
			touching = now;
			lastPairs = pairs;
		}

		/// <summary>The overlaps of the trigger colliders under the object are entered again at the next pass.</summary>
		internal static void Reenter(Transform root)
		{
			List<Transform> under = root.Hierarchy().ToList();
			foreach (Collider[] p in lastPairs.Where(p => p.Any(c => c.isTrigger && under.Contains(c.transform))))
				touching.Remove(Key(p[0], p[1]));
		}

		static void Send(Collider a, Collider b, string message)
		{
			if (a.destroyed || b.destroyed || a.gameObject.destroyed || b.gameObject.destroyed)
				return;
			Runtime.SendToObject(a.gameObject, message, b);
			if (!b.destroyed && !a.destroyed)
				Runtime.SendToObject(b.gameObject, message, a);
		}
	}
}
