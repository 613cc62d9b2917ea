// Stand-in for UnityEngine's physics (Unity is not rebuilt; nothing is simulated): colliders are boxes that follow
// their transform; CharacterController.Move moves its transform and lands on the top of a collider under it;
// Physics.Raycast tests the ray against the live colliders' bounds; a Rigidbody that is not kinematic falls and
// moves by its velocity each physics step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Below = 4 }

	public class Collider : Component
	{
		bool m_enabled = true;
		public bool isTrigger;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public virtual Bounds bounds { get { return Box(transform, Vector3.zero, Vector3.one); } }

		// World bounds of a box given in the transform's local space.
		internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
		{
			Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++) {
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				b.Encapsulate(t.TransformPoint(center + Vector3.Scale(size, corner)));
			}
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return Box(transform, center, size); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float height = 2f;
		public float radius = 0.5f;
		[NonSerialized] bool m_grounded;

		public bool isGrounded { get { return m_grounded; } }
		public override Bounds bounds { get { return Box(transform, center, new Vector3(radius * 2f, height, radius * 2f)); } }

		// Moves by motion; a downward move stops on the highest collider top it passes under the controller's bottom.
		public CollisionFlags Move(Vector3 motion)
		{
			Bounds start = bounds;
			Vector3 target = transform.position + motion;
			m_grounded = false;
			if (motion.y < 0f) {
				float bottom = start.min.y, lowest = bottom + motion.y, ground = float.NegativeInfinity;
				Vector3 c = start.center + motion, e = start.extents;
				foreach (Collider other in Physics.Live()) {
					if (other == this || other.isTrigger || other.transform.IsChildOf(transform)) continue;
					Bounds b = other.bounds;
					float top = b.max.y;
					if (top > bottom + 0.01f || top < lowest || top <= ground) continue;
					if (c.x + e.x < b.min.x || c.x - e.x > b.max.x || c.z + e.z < b.min.z || c.z - e.z > b.max.z) continue;
					ground = top;
				}
				if (ground > float.NegativeInfinity) {
					target.y += ground - lowest;
					m_grounded = true;
				}
			}
			transform.position = target;
			return m_grounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 velocity;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
		}
		public void Sleep() {}
		public void WakeUp() {}
	}

	public struct RaycastHit
	{
		internal Collider m_collider;
		internal float m_distance;

		public Collider collider { get { return m_collider; } }
	}

	public static class Physics
	{
		internal static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Host.FindAll(typeof(Collider), false)) if (((Collider)o).enabled) list.Add((Collider)o);
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, distance);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		// The nearest collider hit, leaving out the "Ignore Raycast" layer and colliders the ray starts inside.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Collider c in Live()) {
				Bounds b = c.bounds;
				float d;
				if (c.gameObject.layer == 2 || b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > distance) continue;
				if (hit && d >= hitInfo.m_distance) continue;
				hit = true;
				hitInfo = new RaycastHit { m_collider = c, m_distance = d };
			}
			return hit;
		}
	}
}
