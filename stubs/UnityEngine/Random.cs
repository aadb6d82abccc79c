// Stand-in for the Unity engine's Random (no engine here): a seeded, repeatable generator.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Generator = new System.Random(0);

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Generator = new System.Random(value);
			}
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)s_Generator.NextDouble() * (max - min);
		}
	}
}
