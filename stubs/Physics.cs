// Stand-in for the Unity engine: colliders (box, sphere, capsule, by their world bounds), raycasts,
// rigidbodies (gravity, velocity, drag, forces, constraints; a falling body stops on a collider that
// has no rigidbody, and friction brings it to rest there) and the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>
	/// Holds no friction or bounce values here, unlike Unity; a resting body always uses the fixed
	/// Friction constant, whatever sharedMaterial is.
	/// </summary>
	public class PhysicMaterial : Object { }

	/// <summary>
	/// Exposes only the collider here; Unity's RaycastHit also gives the point, normal and
	/// distance.
	/// </summary>
	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
	}

	public struct ContactPoint
	{
		internal Vector3 m_Normal;

		/// <summary>Points from the other collider towards the one that receives the message.</summary>
		public Vector3 normal { get { return m_Normal; } }
	}

	public class Collision
	{
		internal Collider m_Collider;
		internal ContactPoint[] m_Contacts;

		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public ContactPoint[] contacts { get { return m_Contacts; } }
	}

	public class Collider : Component
	{
		private bool m_Enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		/// <summary>The rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		/// <summary>World axis-aligned bounds; empty when the collider is disabled.</summary>
		public Bounds bounds
		{
			get { return m_Enabled ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero); }
		}

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!m_Enabled || gameObject.isAsset) return false;
			// Tests against the world axis-aligned box, so a sphere or capsule is hit at its box,
			// whereas Unity tests the real shape.
			float d = WorldBounds().IntersectRay(ray);
			if (d < 0 || d > distance) return false;
			hitInfo = new RaycastHit { m_Collider = this, m_Distance = d };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }

		internal override Bounds WorldBounds() { return transform.BoxBounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>The axis of the capsule: 0 x, 1 y, 2 z.</summary>
		public int direction = 1;

		internal override Bounds WorldBounds()
		{
			Vector3 size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
			size[direction] = Math.Max(height, radius * 2f);
			return transform.BoxBounds(center, size);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		/// <summary>Slows the body each step by this share of its velocity a second.</summary>
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				// The velocity changes at once here, scaled by Time.deltaTime, even on a kinematic
				// body; Unity applies forces in its next fixed step and ignores them on kinematic
				// bodies.
				case ForceMode.Force: velocity += force * (Time.deltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }

		/// <summary>Pushes away from the position, weaker towards the radius, nothing beyond it.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance > explosionRadius) return;
			Vector3 direction = distance > 1e-5f ? away / distance : Vector3.up;
			// upwardsModifier is ignored here; Unity shifts the explosion point down by it.
			AddForce(direction * explosionForce * (1f - distance / explosionRadius), mode);
		}

		/// <summary>
		/// No angular drag is applied, so a spin never slows; Unity rigidbodies have an angular
		/// drag of 0.05 by default.
		/// </summary>
		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			transform.position += velocity * dt;
			velocity *= Math.Max(0f, 1f - drag * dt);
			Vector3 spin = angularVelocity;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) spin.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) spin.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) spin.z = 0;
			if (spin.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(spin.magnitude * dt * Mathf.Rad2Deg, spin) * transform.rotation;
		}
	}

	public sealed class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		private const int IgnoreRaycastLayer = 2;
		private const float Touching = 1e-3f;
		/// <summary>The friction of Unity's default physic material.</summary>
		private const float Friction = 0.6f;

		private static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Host.FindAll(typeof(Collider)))
			{
				if (((Collider)o).enabled) list.Add((Collider)o);
			}
			return list;
		}

		/// <summary>The nearest collider that the ray hits.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in Colliders())
			{
				RaycastHit hit;
				if (c.gameObject.layer == IgnoreRaycastLayer || !c.Raycast(ray, out hit, float.PositiveInfinity)) continue;
				if (!any || hit.m_Distance < hitInfo.m_Distance) hitInfo = hit;
				any = true;
			}
			return any;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				Vector3 closest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				// Measured against the collider's box, not its shape, unlike Unity.
				if ((closest - position).sqrMagnitude <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}

		private class Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		private static Dictionary<long, Pair> touching = new Dictionary<long, Pair>();

		/// <summary>Moves the bodies, stops them on colliders without a rigidbody and sends the messages.</summary>
		internal static void Step()
		{
			// One step per call, by Time.deltaTime; Unity steps physics by a fixed time step,
			// possibly several times a frame.
			float dt = Time.deltaTime;
			List<Collider> all = Colliders();
			Rigidbody[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
			foreach (Object o in Host.FindAll(typeof(Rigidbody)))
			{
				Rigidbody body = (Rigidbody)o;
				body.Integrate(dt);
				// Only colliders without a rigidbody stop a body; two rigidbodies pass through
				// each other here, whereas Unity pushes them apart.
				if (!body.isKinematic) Land(body, all, bodies);
			}

			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			for (int i = 0; i < all.Count; i++)
			{
				Rigidbody bodyA = bodies[i];
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody bodyB = bodies[j];
					if (bodyA == null && bodyB == null || bodyA == bodyB) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && (bodyA == null || bodyA.isKinematic) && (bodyB == null || bodyB.isKinematic)) continue;
					if (!Overlap(a.bounds, b.bounds, Touching)) continue;
					now[Key(a, b)] = new Pair { a = a, b = b, trigger = trigger };
				}
			}

			foreach (KeyValuePair<long, Pair> p in now)
			{
				Send(p.Value, touching.ContainsKey(p.Key) ? "Stay" : "Enter");
			}
			foreach (KeyValuePair<long, Pair> p in touching)
			{
				Pair pair = p.Value;
				if (now.ContainsKey(p.Key) || pair.a.destroyed || pair.b.destroyed || !pair.a.enabled || !pair.b.enabled) continue;
				Send(pair, "Exit");
			}
			touching = now;
		}

		private static long Key(Collider a, Collider b) { return ((long)a.id << 32) | (uint)b.id; }

		private static bool Overlap(Bounds a, Bounds b, float margin)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x + margin && amax.x >= bmin.x - margin && amin.y <= bmax.y + margin && amax.y >= bmin.y - margin
				&& amin.z <= bmax.z + margin && amax.z >= bmin.z - margin;
		}

		/// <summary>A body's solid collider that sinks into a solid collider without a rigidbody is pushed out and stopped, along the axes its constraints leave free; on top of it, friction slows it along the surface.</summary>
		private static void Land(Rigidbody body, List<Collider> all, Rigidbody[] bodies)
		{
			for (int i = 0; i < all.Count; i++)
			{
				Collider own = all[i];
				if (own.isTrigger || bodies[i] != body) continue;
				for (int j = 0; j < all.Count; j++)
				{
					Collider other = all[j];
					if (other.isTrigger || bodies[j] != null) continue;
					Bounds a = own.bounds, b = other.bounds;
					if (!Overlap(a, b, 0f)) continue;
					// Separates along x or y only, never z, unlike Unity's solver.
					Vector3 push = Separation(a, b);
					if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) push.x = 0;
					if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) push.y = 0;
					body.transform.position += push;
					if (push.x != 0 && push.x * body.velocity.x < 0) body.velocity.x = 0;
					if (push.y != 0 && push.y * body.velocity.y < 0) body.velocity.y = 0;
					if (push.y > 0 && body.useGravity) Slow(body, Friction * -gravity.y * Time.deltaTime);
				}
			}
		}

		/// <summary>Takes that much off the speed along the surface that the body rests on, down to a stop.</summary>
		private static void Slow(Rigidbody body, float speed)
		{
			Vector3 along = new Vector3(body.velocity.x, 0, body.velocity.z);
			along = along.magnitude <= speed ? Vector3.zero : along - along.normalized * speed;
			body.velocity = new Vector3(along.x, body.velocity.y, along.z);
		}

		/// <summary>The shortest move in x or y that takes a out of b.</summary>
		private static Vector3 Separation(Bounds a, Bounds b)
		{
			float left = b.min.x - a.max.x, right = b.max.x - a.min.x, down = b.min.y - a.max.y, up = b.max.y - a.min.y;
			float x = -left < right ? left : right;
			float y = -down < up ? down : up;
			return Math.Abs(x) < Math.Abs(y) ? new Vector3(x, 0, 0) : new Vector3(0, y, 0);
		}

		private static void Send(Pair p, string phase)
		{
			if (p.trigger)
			{
				Deliver(p.a, "OnTrigger" + phase, p.b);
				Deliver(p.b, "OnTrigger" + phase, p.a);
				return;
			}
			Vector3 normal = Separation(p.a.bounds, p.b.bounds).normalized;
			if (normal == Vector3.zero) normal = (p.a.bounds.center - p.b.bounds.center).normalized;
			Deliver(p.a, "OnCollision" + phase, Contact(p.b, normal));
			Deliver(p.b, "OnCollision" + phase, Contact(p.a, -normal));
		}

		private static Collision Contact(Collider other, Vector3 normal)
		{
			ContactPoint point = new ContactPoint { m_Normal = normal };
			return new Collision { m_Collider = other, m_Contacts = new ContactPoint[] { point } };
		}

		/// <summary>To the collider's object, and to its rigidbody's object when that is another one.</summary>
		private static void Deliver(Collider to, string message, object argument)
		{
			if (to.destroyed) return;
			Host.SendToObject(to.gameObject, message, argument);
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) Host.SendToObject(body.gameObject, message, argument);
		}
	}
}
