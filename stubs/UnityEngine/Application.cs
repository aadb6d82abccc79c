// Stand-in for the Unity engine's Application, RuntimePlatform, SystemLanguage and SystemInfo (no engine here): the Android build on the stand-in phone.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		English = 10
	}

	public static class Application
	{
		static string s_PersistentDataPath = "";

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		// The setter is the stand-in's: the host gives the data folder, and PlayerPrefs are read from it.
		public static string persistentDataPath
		{
			get { return s_PersistentDataPath; }
			set
			{
				s_PersistentDataPath = Path.GetFullPath(value);
				Directory.CreateDirectory(s_PersistentDataPath);
				PlayerPrefs.Load(Path.Combine(s_PersistentDataPath, "PlayerPrefs.txt"));
			}
		}

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.QueueLoad(name);
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "Stand-in Android phone"; }
		}
	}
}
