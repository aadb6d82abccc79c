// Stand-in for prime31's ResultLogger helper: prints a service's answer (dictionaries and lists spelled out).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ResultLogger
{
	public static void logObject(object result)
	{
		Debug.Log(Describe(result));
	}

	static string Describe(object o)
	{
		if (o == null)
		{
			return "null";
		}
		if (o is string)
		{
			return (string)o;
		}
		IDictionary dict = o as IDictionary;
		if (dict != null)
		{
			List<string> parts = new List<string>();
			foreach (DictionaryEntry e in dict)
			{
				parts.Add(e.Key + ": " + Describe(e.Value));
			}
			return "{" + string.Join(", ", parts) + "}";
		}
		IEnumerable list = o as IEnumerable;
		if (list != null)
		{
			List<string> parts = new List<string>();
			foreach (object item in list)
			{
				parts.Add(Describe(item));
			}
			return "[" + string.Join(", ", parts) + "]";
		}
		return o.ToString();
	}
}
