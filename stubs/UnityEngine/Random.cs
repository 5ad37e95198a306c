// Stand-in for the Unity engine: Random, a seeded pseudo-random source.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static float value { get { return (float)s_Random.NextDouble(); } }

		// Integer range: min inclusive, max exclusive (min when the range is empty).
		public static int Range( int min, int max ) { return max > min ? s_Random.Next( min, max ) : min; }

		// Float range: both ends inclusive.
		public static float Range( float min, float max ) { return min + (float)s_Random.NextDouble() * ( max - min ); }
	}
}
