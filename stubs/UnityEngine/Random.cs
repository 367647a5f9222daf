// Stand-in for Unity's UnityEngine.Random: a seeded generator (seed 0, again after EngineLoop.Reset), so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _random = new System.Random(0);

		internal static void Reset() { _random = new System.Random(0); }

		public static float value { get { return (float)_random.NextDouble(); } }

		// Both ends included for floats; the upper end excluded for ints, as in Unity.
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }

		public static int Range(int min, int max) { return max > min ? _random.Next(min, max) : min; }
	}
}
