// Stand-in for the Unity engine: Mathf, Random, Time, Debug, Gizmos and PropertyAttribute, as src/ calls them.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Maps Unity's static helpers onto System.Math and System.Random, and collects Gizmos lines in
	/// a list.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;

		public static float Abs( float f ) { return System.Math.Abs( f ); }
		public static float Min( float a, float b ) { return System.Math.Min( a, b ); }
		public static float Max( float a, float b ) { return System.Math.Max( a, b ); }
		public static float Sqrt( float f ) { return (float)System.Math.Sqrt( f ); }
		public static float Sin( float f ) { return (float)System.Math.Sin( f ); }
		public static float Cos( float f ) { return (float)System.Math.Cos( f ); }
		public static float Acos( float f ) { return (float)System.Math.Acos( f ); }
		public static float Atan2( float y, float x ) { return (float)System.Math.Atan2( y, x ); }

		// t is clamped to 0..1.
		public static float Lerp( float a, float b, float t )
		{
			return a + ( b - a ) * Max( 0f, Min( 1f, t ) );
		}
	}

	public static class Random
	{
		private static readonly System.Random s_Random = new System.Random();

		// max is excluded.
		public static int Range( int min, int max )
		{
			return s_Random.Next( min, max );
		}
	}

	public static class Time
	{
		// Set by Engine.Frame.
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void LogWarning( object message )
		{
			System.Console.WriteLine( "Warning: " + message );
		}
	}

	public static class Gizmos
	{
		// Every line drawn, in order, for a caller to read back.
		public static readonly List<(Vector3 from, Vector3 to)> Lines = new List<(Vector3 from, Vector3 to)>();

		public static void DrawLine( Vector3 from, Vector3 to )
		{
			// Only records the line, unlike Unity, which draws it in the Scene view.
			Lines.Add( ( from, to ) );
		}
	}

	public abstract class PropertyAttribute : System.Attribute
	{
	}
}
