// Stand-in for the Unity engine: Vector3, a 3D vector with real arithmetic.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public const float kEpsilon = 1E-05f;
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }
		public static Vector3 one { get { return new Vector3( 1f, 1f, 1f ); } }
		public static Vector3 forward { get { return new Vector3( 0f, 0f, 1f ); } }
		public static Vector3 up { get { return new Vector3( 0f, 1f, 0f ); } }
		public static Vector3 down { get { return new Vector3( 0f, -1f, 0f ); } }
		public static Vector3 right { get { return new Vector3( 1f, 0f, 0f ); } }

		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize( this ); } }

		public void Set( float new_x, float new_y, float new_z ) { x = new_x; y = new_y; z = new_z; }
		public void Normalize() { this = Normalize( this ); }

		public static Vector3 Normalize( Vector3 value )
		{
			float m = Magnitude( value );
			if( m > kEpsilon ) return value / m;
			return zero;
		}
		public static float Magnitude( Vector3 a ) { return (float)Math.Sqrt( a.x * a.x + a.y * a.y + a.z * a.z ); }
		public static float SqrMagnitude( Vector3 a ) { return a.x * a.x + a.y * a.y + a.z * a.z; }
		public static float Distance( Vector3 a, Vector3 b ) { return Magnitude( a - b ); }
		public static float Dot( Vector3 lhs, Vector3 rhs ) { return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z; }
		public static Vector3 Cross( Vector3 lhs, Vector3 rhs )
		{
			return new Vector3( lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x );
		}

		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 lhs, Vector3 rhs ) { return SqrMagnitude( lhs - rhs ) < 9.99999944E-11f; }
		public static bool operator !=( Vector3 lhs, Vector3 rhs ) { return !( lhs == rhs ); }

		public override bool Equals( object other )
		{
			if( !( other is Vector3 ) ) return false;
			Vector3 v = (Vector3)other;
			return x.Equals( v.x ) && y.Equals( v.y ) && z.Equals( v.z );
		}
		public override int GetHashCode() { return x.GetHashCode() ^ ( y.GetHashCode() << 2 ) ^ ( z.GetHashCode() >> 2 ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}
}
