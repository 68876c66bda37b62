// Stand-in for UnityEngine's physics, kept plain: every collider is an axis-aligned box;
// OnTriggerEnter/Stay/Exit where a trigger overlaps another collider of a moving body
// (CharacterController or Rigidbody); CharacterController.Move stopped by solid colliders;
// Rigidbody gravity and AddForce until it rests on a solid collider; Physics.Raycast on the boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Models colliders as axis-aligned boxes. Colliders with no moving body sit in an x-z grid of
	/// 2-unit cells, which Index brings up to date from the dirty set. Step moves each Rigidbody
	/// that is not kinematic through MoveBody, one axis at a time, and then compares trigger
	/// overlaps with the pairs of the last step. Raycast tests the boxes that Near returns.
	/// </summary>
	public class Collider : Component
	{
		static int nextId;
		internal int id = ++nextId;
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
		public Vector3 center;
		internal Vector3 min, max;
		Transform body;
		int bodyStamp = -1, boundsStamp = -1;
		Vector3 boundsHalf, boundsCenter;
		internal int mark, boundsVersion, indexedVersion = -1;
		internal readonly List<long> cells = new List<long>();

		internal override void OnAttach() { Physics.dirty.Add(this); }
		internal override Component CloneComponent() { Collider c = (Collider)base.CloneComponent(); c.id = ++nextId; return c; }
		internal virtual Vector3 HalfSize { get { return Vector3.zero; } }
		internal bool Live { get { return on && !destroyed && !go.asset && go.activeInHierarchy; } }

		internal void Bounds(Vector3 offset, out Vector3 lo, out Vector3 hi)
		{
			Vector3 c = transform.TransformPoint(center) + offset, s = transform.lossyScale, h = HalfSize;
			h = new Vector3(Math.Abs(s.x) * h.x, Math.Abs(s.y) * h.y, Math.Abs(s.z) * h.z);
			Quaternion r = this is CharacterController ? Quaternion.identity : transform.rotation; // an upright capsule turns in place
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
			Vector3 e = new Vector3(
				Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
				Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
				Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
			lo = c - e;
			hi = c + e;
		}

		/// <summary>The world box, kept until the transform or the collider's size changes.</summary>
		internal void Refresh()
		{
			transform.World();
			Vector3 h = HalfSize;
			if (boundsStamp == transform.world && h.x == boundsHalf.x && h.y == boundsHalf.y && h.z == boundsHalf.z
				&& center.x == boundsCenter.x && center.y == boundsCenter.y && center.z == boundsCenter.z) return;
			Bounds(Vector3.zero, out min, out max);
			boundsVersion++;
			boundsStamp = transform.world;
			boundsHalf = h;
			boundsCenter = center;
		}

		/// <summary>The moving body (CharacterController or Rigidbody) this collider belongs to, if any.</summary>
		internal Transform Body
		{
			get
			{
				if (bodyStamp == Transform.hierarchy) return body;
				body = null;
				for (Transform t = transform; t != null && body == null; t = t.parent)
				{
					if (t.gameObject.GetComponent<Rigidbody>() != null || t.gameObject.GetComponent<CharacterController>() != null) body = t;
				}
				bodyStamp = Transform.hierarchy;
				return body;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize { get { return size * 0.5f; } }
	}

	/// <summary>
	/// A sphere here blocks and is hit by rays as the cube around it, unlike Unity, which uses the
	/// round shape.
	/// </summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 HalfSize { get { return new Vector3(radius, radius, radius); } }
	}

	/// <summary>
	/// A capsule here is the box around it, unlike Unity, which rounds its ends.
	/// </summary>
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		internal override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(height * 0.5f, radius), radius); } }
	}

	/// <summary>
	/// Move returns nothing here, unlike Unity's CharacterController.Move, which returns
	/// CollisionFlags; nor does it climb by a step offset.
	/// </summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		internal override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(height * 0.5f, radius), radius); } }

		/// <summary>Moves by the motion, axis by axis, stopping where a solid collider would be entered.</summary>
		public void Move(Vector3 motion) { Physics.MoveBody(transform, ref motion); }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// Velocity changes at once here; Unity applies the force in the next physics step, so
		/// velocity read right after the call differs.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange) velocity += force;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else velocity += force * (Time.fixedDeltaTime / mass);
		}
		/// <summary>
		/// Here torque divided by mass goes straight into angularVelocity, and nothing in this stub
		/// turns the body by it; Unity scales torque by the inertia tensor and the time step and
		/// rotates the body.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque / mass; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		// Colliders that were added, moved or destroyed since the grid was last brought up to date.
		internal static readonly HashSet<Collider> dirty = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
		static readonly HashSet<Collider> bodySet = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		// The colliders that are not part of a moving body, by cells of the x-z plane.
		static readonly Dictionary<long, HashSet<Collider>> grid = new Dictionary<long, HashSet<Collider>>();
		static readonly List<Collider> bodies = new List<Collider>();
		static int query;
		const float Cell = 2f;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Clear() { dirty.Clear(); bodySet.Clear(); touching.Clear(); grid.Clear(); bodies.Clear(); }

		/// <summary>Marks the colliders of a transform and its children for the grid.</summary>
		internal static void Moved(Transform t)
		{
			foreach (Component c in t.gameObject.components)
			{
				if (c is Collider) dirty.Add((Collider)c);
			}
			foreach (Transform child in t.children) Moved(child);
		}

		static void Unindex(Collider c)
		{
			HashSet<Collider> cell;
			foreach (long k in c.cells) if (grid.TryGetValue(k, out cell)) cell.Remove(c);
			c.cells.Clear();
			c.indexedVersion = -1;
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}

		static long Key(int x, int z) { return (long)x << 32 | (uint)z; }

		// Brings the grid up to date: only colliders that were added, moved or destroyed are placed again.
		static void Index()
		{
			foreach (Collider c in dirty)
			{
				if (c.destroyed || c.go.asset || c.Body != null)
				{
					Unindex(c);
					if (!c.destroyed && !c.go.asset) bodySet.Add(c); else bodySet.Remove(c);
					continue;
				}
				bodySet.Remove(c);
				c.Refresh();
				if (c.indexedVersion == c.boundsVersion) continue;
				Unindex(c);
				for (int x = (int)Math.Floor(c.min.x / Cell); x <= (int)Math.Floor(c.max.x / Cell); x++)
				{
					for (int z = (int)Math.Floor(c.min.z / Cell); z <= (int)Math.Floor(c.max.z / Cell); z++)
					{
						HashSet<Collider> cell;
						if (!grid.TryGetValue(Key(x, z), out cell)) grid[Key(x, z)] = cell = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
						cell.Add(c);
						c.cells.Add(Key(x, z));
					}
				}
				c.indexedVersion = c.boundsVersion;
			}
			dirty.Clear();
			bodies.Clear();
			foreach (Collider c in bodySet)
			{
				if (c.Live) bodies.Add(c);
			}
		}

		/// <summary>The live colliders whose boxes may meet the given box: those of the grid near it, and every body.</summary>
		static List<Collider> Near(Vector3 lo, Vector3 hi)
		{
			List<Collider> found = new List<Collider>();
			query++;
			for (int x = (int)Math.Floor(lo.x / Cell); x <= (int)Math.Floor(hi.x / Cell); x++)
			{
				for (int z = (int)Math.Floor(lo.z / Cell); z <= (int)Math.Floor(hi.z / Cell); z++)
				{
					HashSet<Collider> cell;
					if (!grid.TryGetValue(Key(x, z), out cell)) continue;
					foreach (Collider c in cell)
					{
						if (c.mark != query && c.Live) { c.mark = query; found.Add(c); }
					}
				}
			}
			foreach (Collider c in bodies)
			{
				if (c.mark != query && c.Live) { c.mark = query; found.Add(c); }
			}
			return found;
		}

		/// <summary>Moves a body by the motion, one axis at a time; an axis is dropped where it would enter a solid collider.</summary>
		internal static bool[] MoveBody(Transform body, ref Vector3 motion)
		{
			List<Collider> own = new List<Collider>();
			foreach (Collider c in body.gameObject.GetComponents<Collider>())
			{
				if (c.Live && !c.isTrigger) own.Add(c);
			}
			foreach (Collider c in bodies)
			{
				if (c.Live && !c.isTrigger && !ReferenceEquals(c.gameObject, body.gameObject) && ReferenceEquals(c.Body, body)) own.Add(c);
			}
			bool[] blocked = new bool[3];
			for (int axis = 0; axis < 3; axis++)
			{
				Vector3 step = axis == 0 ? new Vector3(motion.x, 0, 0) : axis == 1 ? new Vector3(0, motion.y, 0) : new Vector3(0, 0, motion.z);
				if (step == Vector3.zero) continue;
				foreach (Collider o in own)
				{
					Vector3 lo, hi, nlo, nhi;
					o.Bounds(Vector3.zero, out lo, out hi);
					o.Bounds(step, out nlo, out nhi);
					foreach (Collider s in Near(nlo - Vector3.one, nhi + Vector3.one))
					{
						if (s.isTrigger || ReferenceEquals(s.Body, body)) continue;
						s.Refresh();
						if (Overlap(nlo, nhi, s.min, s.max) && !Overlap(lo, hi, s.min, s.max)) { blocked[axis] = true; break; }
					}
					if (blocked[axis]) break;
				}
				if (!blocked[axis]) body.position = body.position + step;
				else if (step.magnitude > 0.01f)
				{
					// Blocked: come as close as a smaller step allows.
					Vector3 half = step * 0.5f;
					MoveBody(body, ref half);
				}
			}
			return blocked;
		}

		/// <summary>
		/// Only trigger messages are sent; Unity also sends OnCollisionEnter, Stay and Exit when
		/// solid colliders touch.
		/// </summary>
		internal static void Step()
		{
			Index();
			HashSet<Rigidbody> moved = new HashSet<Rigidbody>();
			foreach (Collider c in bodies.ToArray())
			{
				Rigidbody rb = c.Body.gameObject.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic || !moved.Add(rb)) continue;
				if (rb.useGravity) rb.velocity += gravity * Time.fixedDeltaTime;
				Vector3 motion = rb.velocity * Time.fixedDeltaTime;
				bool[] blocked = MoveBody(rb.transform, ref motion);
				if (blocked[0]) rb.velocity.x = 0;
				// A body that lands on a solid collider keeps 90% of its horizontal speed each
				// step, a fixed damping in place of Unity's friction from physic materials.
				if (blocked[1]) { rb.velocity.y = 0; rb.velocity.x *= 0.9f; rb.velocity.z *= 0.9f; }
				if (blocked[2]) rb.velocity.z = 0;
			}
			Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			foreach (Collider d in bodies)
			{
				if (!d.Live) continue;
				d.Refresh();
				foreach (Collider c in Near(d.min, d.max))
				{
					if (ReferenceEquals(c.Body, d.Body) || !c.isTrigger && !d.isTrigger) continue;
					if (c.Body != null && c.id < d.id) continue;
					c.Refresh();
					if (!Overlap(d.min, d.max, c.min, c.max)) continue;
					Collider a = c.id < d.id ? c : d, b = c.id < d.id ? d : c;
					now[(long)a.id << 32 | (uint)b.id] = new KeyValuePair<Collider, Collider>(a, b);
				}
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in now)
			{
				Send(touching.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter", p.Value.Key, p.Value.Value);
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in touching)
			{
				if (!now.ContainsKey(p.Key) && p.Value.Key.Live && p.Value.Value.Live) Send("OnTriggerExit", p.Value.Key, p.Value.Value);
			}
			touching.Clear();
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in now) touching[p.Key] = p.Value;
		}

		static void Send(string message, Collider a, Collider b)
		{
			foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>())
			{
				if (m.awoken) Engine.Call(m, message, b);
			}
			foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>())
			{
				if (m.awoken) Engine.Call(m, message, a);
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized, end = origin + d * maxDistance;
			float best = maxDistance;
			Vector3 lo = new Vector3(Math.Min(origin.x, end.x), 0, Math.Min(origin.z, end.z)), hi = new Vector3(Math.Max(origin.x, end.x), 0, Math.Max(origin.z, end.z));
			foreach (Collider c in Near(lo, hi))
			{
				c.Refresh();
				float enter = 0, exit = float.MaxValue;
				bool inside = true, miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
					float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float l = i == 0 ? c.min.x : i == 1 ? c.min.y : c.min.z, h = i == 0 ? c.max.x : i == 1 ? c.max.y : c.max.z;
					if (o < l || o > h) inside = false;
					if (Math.Abs(v) < 1e-7f) { if (o < l || o > h) miss = true; continue; }
					float t1 = (l - o) / v, t2 = (h - o) / v;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				// As in Unity, a ray that starts inside a collider does not hit it.
				if (miss || inside || enter > exit || enter > best) continue;
				best = enter;
				hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + d * enter };
			}
			return hitInfo.collider != null;
		}
	}
}
