// Stand-in for the Unity engine's GameObject (no engine here): a named, tagged holder of components in the transform hierarchy, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Kept;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			m_Transform = new Transform();
			Engine.Attach(this, m_Transform);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here, while Unity throws an exception when the tag is not
			// defined in its tag settings.
			set { m_Tag = value; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				GameObject go = this;
				while (true)
				{
					if (go.m_Destroyed || !go.m_ActiveSelf)
					{
						return false;
					}
					Transform parent = go.m_Transform.m_Parent;
					if (parent is null)
					{
						return !go.m_Asset;
					}
					go = parent.m_GameObject;
				}
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		internal bool IsAsset
		{
			get { return m_Transform.RootTransform.m_GameObject.m_Asset; }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			Engine.ChangeActive(this, () => m_ActiveSelf = value);
		}

		public void SetActiveRecursively(bool state)
		{
			Engine.ChangeActive(this, () => SetFlags(m_Transform, state));
		}

		static void SetFlags(Transform t, bool state)
		{
			t.m_GameObject.m_ActiveSelf = state;
			foreach (Transform child in t.m_Children)
			{
				SetFlags(child, state);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
			{
				if (c.GetType().Name == type)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(m_Transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.m_GameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in t.m_GameObject.m_Components)
			{
				if (c is T match)
				{
					found.Add(match);
				}
			}
			foreach (Transform child in t.m_Children)
			{
				Collect(child, found);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			if (typeof(T) == typeof(Transform))
			{
				return (T)(Component)m_Transform;
			}
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Engine.Attach(this, c);
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_Objects)
			{
				// Only the whole name is compared here, while Unity's GameObject.Find treats a
				// name containing '/' as a path down the hierarchy.
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}
}
