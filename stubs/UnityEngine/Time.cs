// Stand-in for the Unity engine's Time (no engine here): a fixed step of 1/30 s per frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.Step; }
		}

		public static float time
		{
			get { return (float)Engine.s_Time; }
		}
	}
}
