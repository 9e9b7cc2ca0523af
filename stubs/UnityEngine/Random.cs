// Stand-in for the Unity engine (UnityEngine.dll): Random, the engine's pseudo-random numbers (one shared generator
// that the seed restarts).
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		/// <summary>A number in [0, 1], both ends included.</summary>
		public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>An int in [min, max): max is left out (min when they are equal); reversed bounds count down from min.</summary>
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return s_Rng.Next(min, max);
			return min - s_Rng.Next(0, min - max);
		}
	}
}
