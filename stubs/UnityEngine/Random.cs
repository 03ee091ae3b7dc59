// Stand-in for UnityEngine (Unity engine): Random. A fixed seed, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		const int Seed = 12345;
		static System.Random rng = new System.Random(Seed);

		// With the world's reset (Runner.Reset), so each run draws the same numbers.
		internal static void Reset() { rng = new System.Random(Seed); }

		// min inclusive, max inclusive (float)
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		// min inclusive, max exclusive; max itself when max <= min
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = rng.NextDouble() * 2.0 * System.Math.PI, r = System.Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
			}
		}
	}
}
