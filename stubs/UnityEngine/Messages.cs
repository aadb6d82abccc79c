// Stand-in for the Unity engine's message dispatch (no engine here): calls a script's method by name, whatever its access, and reports what it throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static bool Has(Type type, string message)
		{
			return Find(type, message) != null;
		}

		static MethodInfo Find(Type type, string message)
		{
			if (s_Methods.TryGetValue((type, message), out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == message && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
					{
						if (found == null || m.GetParameters().Length < found.GetParameters().Length)
						{
							found = m;
						}
					}
				}
				if (found != null)
				{
					break;
				}
			}
			s_Methods[(type, message)] = found;
			return found;
		}

		internal static void Send(Component c, string message, object argument = null)
		{
			if (!(c is MonoBehaviour script))
			{
				return;
			}
			MethodInfo m = Find(c.GetType(), message);
			if (m == null)
			{
				return;
			}
			object[] arguments = null;
			ParameterInfo[] parameters = m.GetParameters();
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				if (argument != null && !type.IsInstanceOfType(argument))
				{
					return;
				}
				arguments = new object[] { argument ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
			}
			object result;
			try
			{
				result = m.Invoke(c, arguments);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return;
			}
			if (result is IEnumerator routine)
			{
				script.StartCoroutine(routine);
			}
		}

		internal static void Report(Exception e)
		{
			IEnumerable<string> frames = (e.StackTrace ?? "").Split('\n').Where(line => !line.Contains("System.Reflection.") && !line.Contains("InvokeStub_"));
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", frames).TrimEnd());
		}
	}
}
