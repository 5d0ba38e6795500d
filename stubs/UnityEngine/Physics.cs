// Stand-in for the Unity engine: Rigidbody and the trigger colliders. No real physics engine:
// gathered forces change the velocity, velocity moves a body, angular velocity turns it, drag
// slows it, and overlapping colliders send OnTriggerEnter once until they part.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct RaycastHit { }

	/// <summary>
	/// No gravity acts on bodies in this stub, unlike Unity, where a Rigidbody falls by default;
	/// angular velocity also never slows, since there is no angular drag.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag, mass = 1f;
		private Vector3 pushed, twisted;

		// Forces and torques gather until the physics step applies them.
		public void AddForce(Vector3 force, ForceMode mode) { pushed += Change(force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode) { twisted += Change(torque, mode); }

		private Vector3 Change(Vector3 v, ForceMode mode)
		{
			// Torque in Force and Impulse modes is divided by mass here, while Unity divides by
			// the body's inertia tensor.
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) v /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) v *= Time.deltaTime;
			return v;
		}

		public void Sleep() { velocity = angularVelocity = pushed = twisted = Vector3.zero; }

		internal void Step()
		{
			velocity += pushed;
			angularVelocity += twisted;
			pushed = twisted = Vector3.zero;
			velocity *= Mathf.Clamp01(1f - drag * Time.deltaTime);
			transform.position += velocity * Time.deltaTime;
			float turn = angularVelocity.magnitude * Time.deltaTime * Mathf.Rad2Deg;
			if (turn > 0f) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		internal Vector3 Center { get { return transform.position; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z))); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal Vector3 HalfSize
		{
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2f; return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)); }
		}
	}

	internal static class Physics
	{
		private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		internal static void Step()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					if (c is Rigidbody body) body.Step();
					if (c is Collider col) colliders.Add(col);
				}
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed || !Overlap(p.Item1, p.Item2));
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Any two colliders on different objects trigger here, with no isTrigger flag
					// or Rigidbody needed as in Unity, and no OnTriggerStay or OnTriggerExit
					// follows.
					if (a.gameObject != b.gameObject && !touching.Contains((a, b)) && Overlap(a, b))
					{
						touching.Add((a, b));
						entered.Add((a, b));
					}
				}
			foreach ((Collider a, Collider b) in entered)
			{
				Enter(a, b);
				Enter(b, a);
			}
		}

		private static void Enter(Collider self, Collider other)
		{
			if (self.gameObject.dying || other.gameObject.dying) return;
			foreach (Component c in self.gameObject.components.ToArray()) Engine.Send(c, "OnTriggerEnter", other);
		}

		private static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return (sa.Center - sb.Center).magnitude < sa.WorldRadius + sb.WorldRadius;
			if (a is BoxCollider ba && b is BoxCollider bb)
			{
				// Boxes are treated as aligned with the world axes and ignore rotation, unlike
				// Unity's oriented box colliders.
				Vector3 d = ba.Center - bb.Center, h = ba.HalfSize + bb.HalfSize;
				return System.Math.Abs(d.x) < h.x && System.Math.Abs(d.y) < h.y && System.Math.Abs(d.z) < h.z;
			}
			SphereCollider s = a as SphereCollider ?? (SphereCollider)b;
			BoxCollider box = a as BoxCollider ?? (BoxCollider)b;
			Vector3 c = s.Center, bc = box.Center, hs = box.HalfSize;
			Vector3 near = new Vector3(Mathf.Clamp(c.x, bc.x - hs.x, bc.x + hs.x), Mathf.Clamp(c.y, bc.y - hs.y, bc.y + hs.y), Mathf.Clamp(c.z, bc.z - hs.z, bc.z + hs.z));
			return (c - near).magnitude < s.WorldRadius;
		}
	}
}
