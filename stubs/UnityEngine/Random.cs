// Stand-in for the Unity engine: Random, a seeded pseudo-random source.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static int seed
		{
			set { s_Random = new System.Random( value ); }
		}

		public static float value { get { return (float)s_Random.NextDouble(); } }

		// Integer range: min inclusive, max exclusive (min when the range is empty).
		public static int Range( int min, int max ) { return max > min ? s_Random.Next( min, max ) : min; }

		// Float range: both ends inclusive.
		public static float Range( float min, float max ) { return min + (float)s_Random.NextDouble() * ( max - min ); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				while( true )
				{
					Vector3 v = new Vector3( Range( -1f, 1f ), Range( -1f, 1f ), Range( -1f, 1f ) );
					if( v.sqrMagnitude <= 1f ) return v;
				}
			}
		}
	}
}
