// Stand-in for the Unity engine's Screen and SleepTimeout (no engine here): the stand-in screen's size, 960 x 640 unless the host says otherwise.
namespace UnityEngine
{
	public static class Screen
	{
		static int s_Width = 960;
		static int s_Height = 640;

		public static int width
		{
			get { return s_Width; }
			set { s_Width = value; }
		}

		public static int height
		{
			get { return s_Height; }
			set { s_Height = value; }
		}

		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
