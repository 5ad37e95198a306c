// Stand-in for the Unity engine: Quaternion, rotations with real arithmetic (Unity's Z, X, Y Euler order).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion( 0f, 0f, 0f, 1f ); } }

		public Vector3 eulerAngles
		{
			get { return ToEuler( this ); }
			set { this = Euler( value ); }
		}

		public static Quaternion Euler( float x, float y, float z ) { return Euler( new Vector3( x, y, z ) ); }
		public static Quaternion Euler( Vector3 euler )
		{
			// Unity applies Z first, then X, then Y: q = qy * qx * qz.
			return AngleAxis( euler.y, Vector3.up ) * AngleAxis( euler.x, Vector3.right ) * AngleAxis( euler.z, Vector3.forward );
		}

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			axis = axis.normalized;
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin( half );
			return new Quaternion( axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos( half ) );
		}

		public static Quaternion LookRotation( Vector3 forward ) { return LookRotation( forward, Vector3.up ); }
		public static Quaternion LookRotation( Vector3 forward, Vector3 upwards )
		{
			forward = forward.normalized;
			// A zero forward gives identity here without any message, where Unity also returns
			// identity but logs that the look rotation viewing vector is zero.
			if( forward.sqrMagnitude < 1E-10f ) return identity;
			Vector3 right = Vector3.Cross( upwards, forward ).normalized;
			if( right.sqrMagnitude < 1E-10f ) right = Vector3.Cross( Vector3.forward == forward ? Vector3.up : Vector3.forward, forward ).normalized;
			Vector3 up = Vector3.Cross( forward, right );
			return FromAxes( right, up, forward );
		}

		static Quaternion FromAxes( Vector3 r, Vector3 u, Vector3 f )
		{
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if( trace > 0f )
			{
				float s = (float)Math.Sqrt( trace + 1f ) * 2f;
				q = new Quaternion( ( m21 - m12 ) / s, ( m02 - m20 ) / s, ( m10 - m01 ) / s, 0.25f * s );
			}
			else if( m00 > m11 && m00 > m22 )
			{
				float s = (float)Math.Sqrt( 1f + m00 - m11 - m22 ) * 2f;
				q = new Quaternion( 0.25f * s, ( m01 + m10 ) / s, ( m02 + m20 ) / s, ( m21 - m12 ) / s );
			}
			else if( m11 > m22 )
			{
				float s = (float)Math.Sqrt( 1f + m11 - m00 - m22 ) * 2f;
				q = new Quaternion( ( m01 + m10 ) / s, 0.25f * s, ( m12 + m21 ) / s, ( m02 - m20 ) / s );
			}
			else
			{
				float s = (float)Math.Sqrt( 1f + m22 - m00 - m11 ) * 2f;
				q = new Quaternion( ( m02 + m20 ) / s, ( m12 + m21 ) / s, 0.25f * s, ( m10 - m01 ) / s );
			}
			return q;
		}

		static Vector3 ToEuler( Quaternion q )
		{
			// Inverse of Euler(): rotation matrix terms, then x = asin(-m12), y = atan2(m02, m22), z = atan2(m10, m11).
			float m12 = 2f * ( q.y * q.z - q.w * q.x );
			float sx = Mathf.Clamp( -m12, -1f, 1f );
			float ex, ey, ez;
			ex = (float)Math.Asin( sx );
			if( Math.Abs( sx ) < 0.9999f )
			{
				float m02 = 2f * ( q.x * q.z + q.w * q.y );
				float m22 = 1f - 2f * ( q.x * q.x + q.y * q.y );
				float m10 = 2f * ( q.x * q.y + q.w * q.z );
				float m11 = 1f - 2f * ( q.x * q.x + q.z * q.z );
				ey = (float)Math.Atan2( m02, m22 );
				ez = (float)Math.Atan2( m10, m11 );
			}
			else
			{
				float m01 = 2f * ( q.x * q.y - q.w * q.z );
				float m00 = 1f - 2f * ( q.y * q.y + q.z * q.z );
				ey = 0f;
				ez = (float)Math.Atan2( -m01, m00 );
			}
			return new Vector3( Wrap( ex * Mathf.Rad2Deg ), Wrap( ey * Mathf.Rad2Deg ), Wrap( ez * Mathf.Rad2Deg ) );
		}

		static float Wrap( float a ) { a = a % 360f; if( a < 0f ) a += 360f; return a + 0f; }

		public static Quaternion Inverse( Quaternion q )
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if( n <= 0f ) return identity;
			return new Quaternion( -q.x / n, -q.y / n, -q.z / n, q.w / n );
		}

		public static float Dot( Quaternion a, Quaternion b ) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion Slerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01( t );
			float cos = Dot( a, b );
			if( cos < 0f ) { b = new Quaternion( -b.x, -b.y, -b.z, -b.w ); cos = -cos; }
			float k0, k1;
			if( cos > 0.9995f ) { k0 = 1f - t; k1 = t; }
			else
			{
				float theta = (float)Math.Acos( cos );
				float sin = (float)Math.Sin( theta );
				k0 = (float)Math.Sin( ( 1f - t ) * theta ) / sin;
				k1 = (float)Math.Sin( t * theta ) / sin;
			}
			return Normalize( new Quaternion( a.x * k0 + b.x * k1, a.y * k0 + b.y * k1, a.z * k0 + b.z * k1, a.w * k0 + b.w * k1 ) );
		}

		static Quaternion Normalize( Quaternion q )
		{
			float n = (float)Math.Sqrt( Dot( q, q ) );
			if( n < 1E-10f ) return identity;
			return new Quaternion( q.x / n, q.y / n, q.z / n, q.w / n );
		}

		public static Quaternion operator *( Quaternion lhs, Quaternion rhs )
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z );
		}

		public static Vector3 operator *( Quaternion rotation, Vector3 point )
		{
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				( 1f - ( yy + zz ) ) * point.x + ( xy - wz ) * point.y + ( xz + wy ) * point.z,
				( xy + wz ) * point.x + ( 1f - ( xx + zz ) ) * point.y + ( yz - wx ) * point.z,
				( xz - wy ) * point.x + ( yz + wx ) * point.y + ( 1f - ( xx + yy ) ) * point.z );
		}

		public static bool operator ==( Quaternion lhs, Quaternion rhs ) { return Dot( lhs, rhs ) > 0.999999f; }
		public static bool operator !=( Quaternion lhs, Quaternion rhs ) { return !( lhs == rhs ); }

		public override bool Equals( object other )
		{
			if( !( other is Quaternion ) ) return false;
			Quaternion q = (Quaternion)other;
			return x.Equals( q.x ) && y.Equals( q.y ) && z.Equals( q.z ) && w.Equals( q.w );
		}
		public override int GetHashCode() { return x.GetHashCode() ^ ( y.GetHashCode() << 2 ) ^ ( z.GetHashCode() >> 2 ) ^ ( w.GetHashCode() >> 1 ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w ); }
	}
}
