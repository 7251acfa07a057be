// Stand-in for Unity's physics: world-axis boxes (rotation ignored), raycasts, and the contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Behaviour {
		public bool isTrigger;

		internal abstract Vector3 halfSize { get; }
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 halfSize { get { Vector3 s = Vector3.Scale(transform.lossyScale, size); return new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2); } }
	}

	/// <summary>
	/// This stub moves nothing: it has no gravity or velocity, and isKinematic, mass and drag are
	/// only stored, unlike Unity's Rigidbody.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic;
		public float mass = 1;
		public float drag;
	}

	public class Collision {
		public Collider collider { get; internal set; }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject o in Engine.Objects)
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is Collider collider && collider.enabled)
							all.Add(collider);
			return all;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		// The nearest box the ray enters; a box the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			direction = direction * (1 / direction.magnitude);
			foreach (Collider c in Colliders())
			{
				Vector3 centre = c.transform.position, half = c.halfSize;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = Axis(origin, axis), d = Axis(direction, axis), low = Axis(centre, axis) - Axis(half, axis), high = Axis(centre, axis) + Axis(half, axis);
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < low || o > high)
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (low - o) / d, t2 = (high - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > 0 && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, ha = a.halfSize, hb = b.halfSize;
			return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y && Math.Abs(d.z) < ha.z + hb.z;
		}

		// Once a frame: enter, stay and exit messages for pairs where at least one object has a Rigidbody.
		internal static void Contacts()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !Overlap(a, b))
						continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					// Non-trigger pairs get only OnCollisionEnter here; this stub sends no
					// OnCollisionStay or OnCollisionExit, which Unity does send.
					if (!touching.Contains((a, b)))
					{
						if (trigger)
							Both(a, b, "OnTriggerEnter", b, a);
						else
							Both(a, b, "OnCollisionEnter", new Collision { collider = b }, new Collision { collider = a });
					}
					else if (trigger)
						Both(a, b, "OnTriggerStay", b, a);
				}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
					Both(a, b, "OnTriggerExit", b, a);
			touching = now;
		}

		static void Both(Collider a, Collider b, string message, object toA, object toB)
		{
			Engine.Message(a.gameObject, message, toA);
			Engine.Message(b.gameObject, message, toB);
		}

		internal static void Clear()
		{
			touching.Clear();
		}
	}
}
