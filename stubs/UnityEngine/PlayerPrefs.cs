// Stand-in for the Unity engine's PlayerPrefs (no engine here): a real store in PlayerPrefs.txt under persistentDataPath, one "key<TAB>type<TAB>value" line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, (string Type, string Value)> s_Entries = new Dictionary<string, (string, string)>();
		static string s_File;

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return s_Entries.TryGetValue(key, out var e) && e.Type == "int" ? int.Parse(e.Value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return s_Entries.TryGetValue(key, out var e) && e.Type == "float" ? float.Parse(e.Value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void DeleteKey(string key)
		{
			if (s_Entries.Remove(key))
			{
				Save();
			}
		}

		public static void Save()
		{
			if (s_File == null)
			{
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (string key in s_Entries.Keys.OrderBy(k => k, StringComparer.Ordinal))
			{
				text.Append(Escape(key)).Append('\t').Append(s_Entries[key].Type).Append('\t').Append(Escape(s_Entries[key].Value)).Append('\n');
			}
			File.WriteAllText(s_File, text.ToString());
		}

		/// <summary>
		/// Each set or delete writes the whole file at once here, while Unity keeps changes in
		/// memory until Save or a normal quit.
		/// </summary>
		static void Set(string key, string type, string value)
		{
			s_Entries[key] = (type, value);
			Save();
		}

		// Reads the store kept in file (none yet: empty).
		internal static void Load(string file)
		{
			s_File = file;
			s_Entries.Clear();
			if (!File.Exists(file))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && (parts[1] == "int" || parts[1] == "float"))
				{
					s_Entries[Unescape(parts[0])] = (parts[1], Unescape(parts[2]));
				}
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					text.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
				{
					text.Append(s[i]);
				}
			}
			return text.ToString();
		}
	}
}
