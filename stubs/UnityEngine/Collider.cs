// Stand-in for the Unity engine's Collider, BoxCollider and Rigidbody (no engine here): boxes that the physics stand-in tests, and the body that makes them move.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal abstract void GetBox(out Vector3 min, out Vector3 max);

		internal Rigidbody AttachedBody()
		{
			for (Transform t = transform; t is not null; t = t.m_Parent)
			{
				Rigidbody body = t.m_GameObject.GetComponent<Rigidbody>();
				if (body is not null)
				{
					return body;
				}
			}
			return null;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		// The box's corners follow the transform, scale and rotation included; overlaps and rays use the world box around them.
		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int corner = 0; corner < 8; corner++)
			{
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((corner & 1) - 0.5f, (corner >> 1 & 1) - 0.5f, (corner >> 2) - 0.5f)));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}
