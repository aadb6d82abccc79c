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

		// The box's centre follows the transform; its size is scaled; rotation is ignored.
		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
			min = c - half;
			max = c + half;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}
