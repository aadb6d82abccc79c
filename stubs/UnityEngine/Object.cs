// Stand-in for the Unity engine's Object (no engine here): a name, equal to null once destroyed, and Instantiate, Destroy and DontDestroyOnLoad.
namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		internal bool m_Dying;
		internal bool m_Asset;
		string m_Name = "";

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		internal static bool IsNull(Object o)
		{
			return o is null || o.m_Destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, true, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component c)
			{
				go = c.gameObject;
			}
			if (!IsNull(go))
			{
				// In this stub DontDestroyOnLoad on a child keeps its whole root; Unity's works
				// only on root objects and only warns for a child.
				go.transform.RootTransform.gameObject.m_Kept = true;
			}
		}
	}
}
