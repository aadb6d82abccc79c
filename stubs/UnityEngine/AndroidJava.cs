// Stand-in for the Unity engine's AndroidJavaObject, AndroidJavaClass and JavaVM (no engine here): each call is logged, nothing more.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly string m_Name;

		internal AndroidJavaObject(string name)
		{
			m_Name = name;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("[JNI] " + m_Name + "." + methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(Show)) + ")");
		}

		/// <summary>
		/// This only logs. Unlike Unity, which reads the Java field, it returns default except for
		/// AndroidJavaObject, which gets a new object named after the field.
		/// </summary>
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("[JNI] " + m_Name + "." + fieldName);
			if (typeof(FieldType) == typeof(AndroidJavaObject))
			{
				return (FieldType)(object)new AndroidJavaObject(m_Name + "." + fieldName);
			}
			return default(FieldType);
		}

		static string Show(object arg)
		{
			if (arg is string s)
			{
				return "\"" + s + "\"";
			}
			return arg == null ? "null" : Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return m_Name;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class JavaVM
	{
		public static int AttachCurrentThread()
		{
			Debug.Log("[JNI] AttachCurrentThread");
			return 0;
		}
	}
}
