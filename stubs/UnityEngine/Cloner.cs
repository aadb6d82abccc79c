// Stand-in for the Unity engine's Instantiate (no engine here): copies a GameObject's hierarchy and components, pointing references inside the copy at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if (original is Component component)
			{
				source = component.gameObject;
			}
			// Unlike Unity's Instantiate, which also copies other Objects such as materials and
			// ScriptableObjects, this throws for anything that is not a GameObject or a component.
			if (source is null)
			{
				throw new ArgumentException("The stand-in can only instantiate GameObjects and components, not " + original.GetType().Name);
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Engine.BeginDefer();
			try
			{
				GameObject copy = Copy(source.transform, null, map);
				copy.name = source.name + "(Clone)";
				if (place)
				{
					copy.transform.m_LocalPosition = position;
					copy.transform.m_LocalRotation = rotation;
				}
				foreach (Object made in map.Values)
				{
					if (made is Component c && !(c is Transform))
					{
						Remap(c, map);
					}
				}
			}
			finally
			{
				Engine.EndDefer();
			}
			return (Object)map[original];
		}

		static GameObject Copy(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject from = source.m_GameObject;
			GameObject to = new GameObject(from.name);
			to.tag = from.tag;
			to.m_ActiveSelf = from.m_ActiveSelf;
			Transform t = to.transform;
			t.SetParentRaw(parent);
			t.m_LocalPosition = source.m_LocalPosition;
			t.m_LocalRotation = source.m_LocalRotation;
			t.m_LocalScale = source.m_LocalScale;
			map[from] = to;
			map[source] = t;
			foreach (Component c in from.m_Components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component made = c.CloneShell();
				Engine.Attach(to, made);
				map[c] = made;
			}
			foreach (Transform child in source.m_Children)
			{
				Copy(child, t, map);
			}
			return to;
		}

		// Every field below Component: references into the copied hierarchy move to the copy; arrays and lists are the copy's own.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (ft.IsValueType || ft == typeof(string))
					{
						continue;
					}
					if (typeof(Delegate).IsAssignableFrom(ft))
					{
						f.SetValue(c, null);
						continue;
					}
					object value = f.GetValue(c);
					if (value == null)
					{
						continue;
					}
					object moved = Move(value, map);
					if (!ReferenceEquals(moved, value))
					{
						f.SetValue(c, moved);
					}
				}
			}
		}

		static object Move(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object counterpart) ? counterpart : value;
			}
			if (value is Array array && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object counterpart))
						{
							copy.SetValue(counterpart, i);
						}
					}
				}
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type, value);
				for (int i = 0; i < copy.Count; i++)
				{
					if (copy[i] is Object e && map.TryGetValue(e, out Object counterpart))
					{
						copy[i] = counterpart;
					}
				}
				return copy;
			}
			// Any other reference, such as an instance of a serializable class, stays shared by
			// the original and the copy, whereas Unity's Instantiate gives the copy its own.
			return value;
		}
	}
}
