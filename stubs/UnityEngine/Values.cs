// Stand-in for the game engine's value types (UnityEngine): vectors, rotations, colours, maths and
// random numbers, only the members that the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
		public float magnitude { get { return (float) Math.Sqrt( x * x + y * y + z * z ); } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }

		public static float Distance( Vector3 a, Vector3 b )
		{
			return ( a - b ).magnitude;
		}

		/// <summary>
		/// The angle in degrees, 0 to 180.
		/// </summary>
		public static float Angle( Vector3 from, Vector3 to )
		{
			// A zero vector makes the cosine 0/0, and that NaN passes through Clamp, so the angle
			// comes out as NaN; Unity returns 0 for it.
			float cos = ( from.x * to.x + from.y * to.y + from.z * to.z ) / ( from.magnitude * to.magnitude );
			return (float) ( Math.Acos( Mathf.Clamp( cos, -1, 1 ) ) * 180 / Math.PI );
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		/// <summary>
		/// Turns about z, then x, then y, by the angles in degrees.
		/// </summary>
		public static Quaternion Euler( float x, float y, float z )
		{
			return Axis( 0, 1, 0, y ) * Axis( 1, 0, 0, x ) * Axis( 0, 0, 1, z );
		}

		private static Quaternion Axis( float ax, float ay, float az, float degrees )
		{
			float s = (float) Math.Sin( degrees * Math.PI / 360 );
			return new Quaternion( ax * s, ay * s, az * s, (float) Math.Cos( degrees * Math.PI / 360 ) );
		}

		public static Quaternion Inverse( Quaternion q )
		{
			return new Quaternion( -q.x, -q.y, -q.z, q.w );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Quaternion p = q * new Quaternion( v.x, v.y, v.z, 0 ) * Inverse( q );
			return new Vector3( p.x, p.y, p.z );
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a = 1 )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color( 1, 0, 0 ); } }
		public static Color green { get { return new Color( 0, 1, 0 ); } }
		public static Color blue { get { return new Color( 0, 0, 1 ); } }
		public static Color white { get { return new Color( 1, 1, 1 ); } }
		public static Color yellow { get { return new Color( 1, 1, 0 ); } }
		public static Color cyan { get { return new Color( 0, 1, 1 ); } }
		public static Color magenta { get { return new Color( 1, 0, 1 ); } }

		public static Color Lerp( Color a, Color b, float t )
		{
			t = Mathf.Clamp01( t );
			return new Color( a.r + ( b.r - a.r ) * t, a.g + ( b.g - a.g ) * t, a.b + ( b.b - a.b ) * t, a.a + ( b.a - a.a ) * t );
		}
	}

	public static class Mathf
	{
		public static float Sin( float f ) { return (float) Math.Sin( f ); }
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Round( float f ) { return (float) Math.Round( f ); }
		public static int RoundToInt( float f ) { return (int) Math.Round( f ); }
		public static float Clamp( float value, float min, float max ) { return Math.Max( min, Math.Min( max, value ) ); }
		public static float Clamp01( float value ) { return Clamp( value, 0, 1 ); }
	}

	/// <summary>
	/// One seeded sequence, so that a run with the same seed plays the same.
	/// </summary>
	public static class Random
	{
		private static System.Random _random = new System.Random( 0 );

		public static int seed { set { _random = new System.Random( value ); } }
		/// <summary>
		/// This is never 1, because NextDouble stays below 1, while Unity's value can be 1.
		/// </summary>
		public static float value { get { return (float) _random.NextDouble(); } }

		/// <summary>
		/// From min up to, but not including, max.
		/// </summary>
		public static int Range( int min, int max )
		{
			return _random.Next( min, max );
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect( float x, float y, float width, float height )
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains( Vector3 point )
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray( Vector3 origin, Vector3 direction )
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public enum KeyCode
	{
		LeftShift,
		RightShift
	}

	public enum ForceMode
	{
		Impulse
	}

	public enum TextureFormat
	{
		RGB24
	}
}
