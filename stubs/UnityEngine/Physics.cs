// Stand-in for the Unity engine's physics (no engine here): boxes tested by their world bounds, ray casts, and trigger and collision enter events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_Origin; }
			set { m_Origin = value; }
		}

		public Vector3 direction
		{
			get { return m_Direction; }
			set { m_Direction = value.normalized; }
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }

		public Transform transform
		{
			// Always the collider's transform here; Unity gives the transform of the hit
			// collider's Rigidbody when it has one.
			get { return collider == null ? null : collider.transform; }
		}
	}

	public class Collision
	{
		internal Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Physics
	{
		static HashSet<(int, int)> s_Touching = new HashSet<(int, int)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			RaycastHit[] hits = RaycastAll(ray);
			hitInfo = hits.Length > 0 ? hits[0] : default;
			return hits.Length > 0;
		}

		// A ray that starts inside a box does not hit it, as in the engine.
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in LiveColliders())
			{
				c.GetBox(out Vector3 min, out Vector3 max);
				if (Enter(ray.origin, ray.direction, min, max, out float distance))
				{
					RaycastHit hit = new RaycastHit();
					hit.collider = c;
					hit.distance = distance;
					hit.point = ray.origin + ray.direction * distance;
					hits.Add(hit);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float distance)
		{
			double near = double.NegativeInfinity;
			double far = double.PositiveInfinity;
			distance = 0f;
			for (int axis = 0; axis < 3; axis++)
			{
				double o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
				double d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
				double lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
				double hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1e-9)
				{
					if (o < lo || o > hi)
					{
						return false;
					}
					continue;
				}
				double t1 = (lo - o) / d;
				double t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0.0)
			{
				return false;
			}
			distance = (float)near;
			return true;
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> live = new List<Collider>();
			foreach (Component c in Engine.s_Components)
			{
				if (c is Collider collider && !c.m_Destroyed && collider.enabled && c.m_GameObject.activeInHierarchy)
				{
					live.Add(collider);
				}
			}
			return live;
		}

		// After FixedUpdate: pairs that begin to overlap, one of them with a Rigidbody, are told once.
		internal static void Simulate()
		{
			List<Collider> colliders = LiveColliders();
			int n = colliders.Count;
			Vector3[] mins = new Vector3[n];
			Vector3[] maxs = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				colliders[i].GetBox(out mins[i], out maxs[i]);
				bodies[i] = colliders[i].AttachedBody();
			}
			HashSet<(int, int)> touching = new HashSet<(int, int)>();
			List<(Collider, Collider, bool)> began = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					Rigidbody a = bodies[i];
					Rigidbody b = bodies[j];
					if ((a is null && b is null) || ReferenceEquals(a, b))
					{
						continue;
					}
					bool trigger = colliders[i].isTrigger || colliders[j].isTrigger;
					if (!trigger && !((a is not null && !a.isKinematic) || (b is not null && !b.isKinematic)))
					{
						continue;
					}
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y || mins[i].z > maxs[j].z || mins[j].z > maxs[i].z)
					{
						continue;
					}
					(int, int) key = (colliders[i].m_Serial, colliders[j].m_Serial);
					touching.Add(key);
					if (!s_Touching.Contains(key))
					{
						began.Add((colliders[i], colliders[j], trigger));
					}
				}
			}
			s_Touching = touching;
			foreach ((Collider a, Collider b, bool trigger) in began)
			{
				if (trigger)
				{
					Tell(a, "OnTriggerEnter", b);
					Tell(b, "OnTriggerEnter", a);
				}
				else
				{
					Tell(a, "OnCollisionEnter", new Collision(b));
					Tell(b, "OnCollisionEnter", new Collision(a));
				}
			}
		}

		static void Tell(Collider target, string message, object argument)
		{
			foreach (Component c in target.m_GameObject.m_Components.ToArray())
			{
				if (c.m_Awoken && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
				{
					Messages.Send(c, message, argument);
				}
			}
		}

		internal static void Clear()
		{
			s_Touching = new HashSet<(int, int)>();
		}
	}
}
