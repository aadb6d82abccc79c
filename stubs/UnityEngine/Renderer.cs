// Stand-in for the Unity engine's Renderer and MeshRenderer (no engine here): nothing is drawn; it keeps its material and knows whether the camera would see it.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		Material m_Material;
		bool m_OwnMaterial;

		// The first use makes this renderer's own copy of the shared material, as the engine does.
		public Material material
		{
			get
			{
				if (!m_OwnMaterial)
				{
					Material shared = m_Material;
					m_Material = shared is null ? new Material() : new Material(shared);
					if (shared is not null)
					{
						m_Material.name = shared.name + " (Instance)";
					}
					m_OwnMaterial = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_OwnMaterial = true;
			}
		}

		// On an active object, enabled, and its position inside the main camera's view.
		public bool isVisible
		{
			get
			{
				if (!enabled || m_Destroyed || !m_GameObject.activeInHierarchy)
				{
					return false;
				}
				Camera cam = Camera.main;
				if (cam == null)
				{
					return false;
				}
				Vector3 p = cam.WorldToScreenPoint(transform.position);
				return p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
			}
		}

		internal override void EngineCloned()
		{
			m_OwnMaterial = false;
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
