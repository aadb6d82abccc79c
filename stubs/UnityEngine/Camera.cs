// Stand-in for the Unity engine's Camera (no engine here): orthographic, looking along its +z, mapping screen points to the world and back.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float NearClip = 0.3f;

		public bool orthographic = true;
		public float orthographicSize = 320f;

		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.s_Components)
				{
					if (c is Camera cam && !c.m_Destroyed && cam.m_Enabled && c.m_GameObject.tag == "MainCamera" && c.m_GameObject.activeInHierarchy)
					{
						return cam;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel
		{
			get { return orthographicSize * 2f / Screen.height; }
		}

		/// <summary>
		/// The orthographic flag is never read, so this mapping stays orthographic even when it is
		/// false, whereas Unity projects through the perspective frustum then.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float u = UnitsPerPixel;
			Vector3 local = new Vector3((position.x - Screen.width / 2f) * u, (position.y - Screen.height / 2f) * u, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float u = UnitsPerPixel;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / u + Screen.width / 2f, local.y / u + Screen.height / 2f, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClip));
			return new Ray(origin, transform.rotation * new Vector3(0f, 0f, 1f));
		}
	}
}
