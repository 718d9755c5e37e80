// Stand-in for the Unity engine: the vector and colour value types that src/ calls.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2( 0, 1 ); } }
		public static Vector2 right { get { return new Vector2( 1, 0 ); } }
		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return Mathf.Sqrt( sqrMagnitude ); } }

		public float SqrMagnitude()
		{
			return sqrMagnitude;
		}

		// A zero vector stays zero.
		public void Normalize()
		{
			// Unity sets any vector shorter than 1e-5 to zero; this stub divides by any length
			// above 0.
			float length = magnitude;
			if( length > 0 )
				this /= length;
			else
				this = zero;
		}

		public static float Dot( Vector2 a, Vector2 b )
		{
			return a.x * b.x + a.y * b.y;
		}

		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator -( Vector2 a ) { return new Vector2( -a.x, -a.y ); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }
		public static Vector2 operator *( float d, Vector2 a ) { return a * d; }
		public static Vector2 operator /( Vector2 a, float d ) { return new Vector2( a.x / d, a.y / d ); }

		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }

		public override string ToString()
		{
			// Unity formats each component to a fixed number of decimals; this stub prints the
			// full float.
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Dot( Vector3 a, Vector3 b )
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 operator +( Vector4 a, Vector4 b ) { return new Vector4( a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w ); }
		public static Vector4 operator -( Vector4 a, Vector4 b ) { return new Vector4( a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w ); }
		public static Vector4 operator *( Vector4 a, float d ) { return new Vector4( a.x * d, a.y * d, a.z * d, a.w * d ); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float r, float g, float b, float a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
