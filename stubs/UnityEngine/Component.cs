// Stand-in for the Unity engine's Component (no engine here): a part of a GameObject, with the engine's bookkeeping of its messages.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal int m_Serial;
		internal bool m_Awoken;
		internal bool m_Pending;
		internal bool m_EnableSent;
		internal bool m_Started;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public Renderer renderer
		{
			get { return m_GameObject.renderer; }
		}

		public Collider collider
		{
			get { return m_GameObject.collider; }
		}

		/// <summary>
		/// Read-only here; Unity's Component.tag can also be set.
		/// </summary>
		public string tag
		{
			get { return m_GameObject.tag; }
		}

		public override string name
		{
			get { return m_GameObject is null ? base.name : m_GameObject.name; }
			set
			{
				if (m_GameObject is null)
				{
					base.name = value;
				}
				else
				{
					m_GameObject.name = value;
				}
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_GameObject.GetComponent(type);
		}

		internal virtual bool IsEnabled
		{
			get { return true; }
		}

		// Engine-side reactions of built-in components (no scripts' messages).
		internal virtual void EngineEnabled()
		{
		}

		internal virtual void EngineDisabled()
		{
		}

		internal virtual void EngineCloned()
		{
		}

		internal Component CloneShell()
		{
			Component copy = (Component)MemberwiseClone();
			copy.m_GameObject = null;
			copy.m_Destroyed = false;
			copy.m_Dying = false;
			copy.m_Asset = false;
			copy.m_Awoken = false;
			copy.m_Pending = false;
			copy.m_EnableSent = false;
			copy.m_Started = false;
			copy.EngineCloned();
			return copy;
		}
	}
}
