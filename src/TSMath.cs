/*
 * Holds stateless 2D and 3D math helpers covering tolerance tests, quarter-turn rotations, segment
 * intersection, angle-to-vector conversions, frame-rate-scaled lerps, range remapping, projection
 * and launch-angle solving. Most methods stand alone. DegreesToVector calls RadiansToVector,
 * VectorToDegrees goes through VectorToRadians to GetSignedAngleBetween, and DEGREE_LERP joins
 * DT_LERP with DEGREE_NORMALIZE. SMALL_FLOAT is the shared tolerance, and the lerp helpers treat a
 * 1/60 second frame as one step of alpha.
 */
using UnityEngine;

public static class TSMath
{	
	// general floating point error margin used for numeric stability checks
	public const float SMALL_FLOAT = 0.0001f;
	/// <summary>
	/// SMALL_FLOAT squared, for comparisons against squared lengths.
	/// </summary>
	public const float SMALL_FLOAT_SQ = SMALL_FLOAT * SMALL_FLOAT;

	public static bool IsEqual( Vector3 v1, Vector3 v2, float delta = SMALL_FLOAT )
	{
		// Checks each axis on its own rather than the distance between points, and a difference
		// exactly equal to delta still counts as equal.
		if( Mathf.Abs( v2.x - v1.x ) > delta )
			return false;
			
		if( Mathf.Abs( v2.y - v1.y ) > delta )
			return false;
			
		if( Mathf.Abs( v2.z - v1.z ) > delta )
			return false;
			
		return true;
	}
	
	public static Vector2 ROTATE_RIGHT( Vector2 v )
	{
		// Turns a quarter clockwise with y up, so (1,0) becomes (0,-1); ROTATE_LEFT turns (1,0)
		// into (0,1).
		return new Vector2( v.y, -v.x );
	}

	public static Vector2 ROTATE_LEFT( Vector2 v )
	{
		return new Vector2( -v.y, v.x );
	}

	public static bool CoinFlip()
	{
		// The int overload excludes the upper bound, so i is 0 or 1 and each result has even odds.
		int i = Random.Range( 0, 2 );
		return i == 0 ? true : false;
	}

	public static bool IsNearlyZero( Vector2 V )
    {
        if( Mathf.Abs( V.x ) < SMALL_FLOAT && Mathf.Abs( V.y ) < SMALL_FLOAT )
            return true;

        return false;
    }

    public static bool IsNearlyZero( Vector3 V )
    {
        if( Mathf.Abs( V.x ) < SMALL_FLOAT && Mathf.Abs( V.y ) < SMALL_FLOAT && Mathf.Abs( V.z ) < SMALL_FLOAT )
            return true;

        return false;
    }
	
	// 2D Line Interaction
	public static bool LineSegmentIntersect( LineSegment L1, LineSegment L2, out Vector2 out_intersect_pt )
	{			
		// Treats each segment as a start point plus a fraction of its delta, and accepts a hit
		// only when both fractions fall in [0,1].
		Vector2 a1 = L1.A;
		Vector2 b1 = L1.B;
		Vector2 a2 = L2.A;
		Vector2 b2 = L2.B;
		
		out_intersect_pt = Vector2.zero;
		
		// Algorithm taken from this link: http://www.geometryalgorithms.com/Archive/algorithm_0104/algorithm_0104B.htm#intersect2D_2Segments()

		// early out: if the min value of one range is greater than the max value of the other, we can early out
        float v1_xdelta = b1.x - a1.x;
        // The second delta is taken as a2 minus b2, reversed from the first, which sets the signs
        // in the range tests and the cross products below.
        float v2_xdelta = a2.x - b2.x;

        float min1_x;
        float max1_x;
        
        if( v1_xdelta < 0 )
        {
            min1_x = b1.x;
            max1_x = a1.x;
        }
        else
        {
            max1_x = b1.x;
            min1_x = a1.x;
        }
        
        // When v2_xdelta is positive, b2.x is the smaller end of segment two. Disjoint x ranges
        // reject the pair before any products are formed, and ranges that only touch still pass.
        if( v2_xdelta > 0 )
        {
            if( max1_x < b2.x || a2.x < min1_x )
                return false;
        }
        else
        {
            if( max1_x < a2.x || b2.x < min1_x )
                return false;
        }
        
        float v1_ydelta = b1.y - a1.y;
        float v2_ydelta = a2.y - b2.y;

        float min1_y;
        float max1_y;
        
        if( v1_ydelta < 0 )
        {
            min1_y = b1.y;
            max1_y = a1.y;
        }
        else
        {
            max1_y = b1.y;
            min1_y = a1.y;
        }
        
        if( v2_ydelta > 0 )
        {
            if( max1_y < b2.y || a2.y < min1_y )
                return false;
        }
        else
        {
            if( max1_y < a2.y || b2.y < min1_y )
                return false;
        }
    
		float v_x1 = a1.x - a2.x;
		float v_y1 = a1.y - a2.y;
	
		// numerator_a over denominator is the fraction along L1. Both are compared with matching
		// signs so no division happens until a hit is certain.
		float numerator_a = v2_ydelta * v_x1 - v2_xdelta * v_y1;
		float denominator = v1_ydelta * v2_xdelta - v1_xdelta * v2_ydelta;
		
		if( denominator > 0 )
		{
			// For a positive denominator the fraction is in [0,1] only when the numerator is
			// between 0 and the denominator. The else branch mirrors this for negative values, so
			// segment ends touching count as hits.
			if( numerator_a < 0 || numerator_a > denominator )
				return false;
		}
		else
		{
			if( numerator_a > 0 || numerator_a < denominator )
				return false;
		}

		float numerator_b = v1_xdelta * v_y1 - v1_ydelta * v_x1;
		if( denominator > 0 )
		{
			if( numerator_b < 0 || numerator_b > denominator )
				return false;
		}
		else
		{
			if( numerator_b > 0 || numerator_b < denominator )
				return false;
		}
		
		// A zero denominator means parallel lines. Only a zero numerator gets this far, so
		// collinear overlaps report no hit.
		if( denominator == 0 )
			return false;
	
		// Example: L1 from (0,0) to (2,2) and L2 from (0,2) to (2,0) give numerator_a -4 and
		// denominator -8, so fraction 0.5 and the point (1,1).
		float interp = numerator_a * v1_xdelta;
		out_intersect_pt.x = a1.x + interp/denominator;

		interp = numerator_a * v1_ydelta;
		out_intersect_pt.y = a1.y + interp/denominator;
		
		return true;
	}

	
	// Degree/radian/Vector2 conversion helpers
	public static float GetSignedAngleBetween( Vector2 A, Vector2 B )
	{
		// compute the determinant
		float det = (A.x * B.y) - (A.y * B.x);
		
		// compute the dot product
		float dot = Vector2.Dot( A, B );
		
		// Returns radians in (-π, π], positive when B lies counterclockwise of A; A (1,0) and B
		// (0,1) give det 1 and dot 0, so π/2.
		return Mathf.Atan2( det, dot );
	}
	
	// get angle between two normalized vectors
	public static float GetUnsignedAngleBetween( Vector2 A, Vector2 B )
	{
		// The dot product of unit vectors is the cosine of their angle, so this yields 0 to π
		// radians with no sign.
		return Mathf.Acos( Vector2.Dot( A, B ) );
	}
	
	// get angle between two normalized Vector3s
	public static float GetUnsignedAngleBetween( Vector3 A, Vector3 B )
	{
		return Mathf.Acos( Vector3.Dot( A, B ) );
	}
	
	// rotate a Vector2 by a given angle in degrees
	public static Vector2 RotateVector( Vector2 vec_to_rotate, float angle_degrees )
	{
		float angle_radians = Mathf.Deg2Rad * angle_degrees;
		
		float cos = Mathf.Cos(angle_radians);
		float sin = Mathf.Sin(angle_radians);
		
		// Standard counterclockwise rotation matrix; (1,0) rotated by 90 degrees gives roughly
		// (0,1).
		return new Vector2( (cos * vec_to_rotate.x) - (sin * vec_to_rotate.y), (sin * vec_to_rotate.x) + (cos * vec_to_rotate.y) );
	}

	// utility methods to convert radians and degrees to Vector2
	public static Vector2 RadiansToVector( float radians )
	{
		// Both parts are negated, so 0 radians gives (-1,0), pointing opposite to
		// RadiansToVector2.
		return new Vector2( -Mathf.Cos( radians ), -Mathf.Sin( radians ) );
	}
	
	public static Vector2 DegreesToVector( float degrees )
	{
		return RadiansToVector( degrees * Mathf.Deg2Rad );
	}
	
	// angle to unit Vector2
	public static Vector2 RadiansToVector2( float radians )
	{
		// 0 radians gives (1,0) and π/2 gives (0,1).
		return new Vector2( Mathf.Cos ( radians), Mathf.Sin ( radians ) );
	}
	
	public static Vector2 DegreesToVector2( float degrees )
	{
		return RadiansToVector2( degrees * Mathf.Deg2Rad );
	}
	
	// convert normalized 2D vector to radians
	public static float VectorToRadians( Vector2 V )
	{
// return radians
		return GetSignedAngleBetween( Vector2.up, V );
	}
	
	public static float VectorToDegrees( Vector2 V )
	{
		// Angles are measured from Vector2.up, so (1,0) gives det -1 and dot 0, which makes -90
		// degrees: clockwise from up is negative.
		return VectorToRadians( V ) * Mathf.Rad2Deg;
	}
	
	private const float kSixtyFPSDelta = 1.0f/60.0f;
	public static float MakeFrameRateIndependent( float alpha, bool useTk2DUITime = false )
	{
        // Scales alpha by how many 60 fps frames the last frame spanned, then clamps it to [0,1];
        // alpha 0.1 at a 1/30 second frame becomes 0.2.
        float new_alpha = (Mathf.Max (0.0f, Mathf.Min (1.0f, alpha * (Time.deltaTime / kSixtyFPSDelta))) );
        
        return new_alpha;
	}
	
	public static float DT_LERP( float current, float target, float alpha, float delta_time )
	{
		float new_alpha = (Mathf.Max (0.0f, Mathf.Min (1.0f, alpha * (delta_time / kSixtyFPSDelta))) );
		
		// Example: current 0, target 10, alpha 0.1 and delta_time 1/30 give alpha 0.2, so the
		// result is 2.
		float new_value = Mathf.Lerp( current, target, new_alpha );
		return new_value;
	}

    public static float DEGREE_NORMALIZE( float angle )
    {
        // Brings the angle into [-180,180] by whole turns, so 190 becomes -170 and 540 becomes
        // 180, while ±180 stay as they are. The loop count grows with the size of the input.
        while( angle > 180 )
        {
            angle -= 360;
        }
        
        while( angle < -180 )
        {
            angle += 360;
        }

        return angle;
    }
    
    // lerp rotation, assume range -180 to 180
    public static float DEGREE_LERP( float a, float b, float alpha, float delta_time )
    {
        float angle_delta = Mathf.Abs( a - b );
        // A gap of 180 or more means the short way crosses ±180, so 360 is added to the smaller
        // angle and the result is normalized back.
        if( angle_delta >= 180 )
        {
            if( a < b )
            {
                a += 360;
                float alpha_push = DT_LERP( a, b, alpha, delta_time );
                float norm = DEGREE_NORMALIZE( alpha_push );
                return norm;
            }
            else
            {
                // Example: a 170 and b -170 make b 190, so the lerp runs across 180 rather than
                // through 0; alpha 0.5 at 60 fps gives 180.
                b += 360;
                float alpha_push = DT_LERP( a, b, alpha, delta_time );
                float norm = DEGREE_NORMALIZE( alpha_push );
                return norm;
            }
        }
        else
        {
            return DT_LERP( a, b, alpha, delta_time );
        }
    }
    
    // get the difference between two angles
    public static float GET_DEGREE_DELTA( float a, float b )
    {
        // check range...
        a = DEGREE_NORMALIZE( a );
        // Both angles are normalized first so the gap test below sees them in one range.
        b = DEGREE_NORMALIZE( b );
        
        // calculate
        float angle_delta = Mathf.Abs( a - b );
        
        // Example: 170 and -170 have a raw gap of 340, and lifting -170 to 190 gives the true gap
        // of 20.
        if( angle_delta >= 180 )
        {
            if( a < b )
            {
                a += 360;
            }
            else
            {
                b += 360;
            }
        }
        
        angle_delta = Mathf.Abs( a - b );
        return angle_delta;
    }
    
    public static Vector2 Vector3_To_Vector2( Vector3 vec )
    {
        // The cast drops z.
        return (Vector2)vec;
    }
    
    public static Vector3 Vector2_To_Vector3( Vector2 vec )
    {
        // The cast sets z to 0.
        return (Vector3)vec;
    }

	// simple 1D linear normalization function
	public static float LinearNormalize( float input_value, float input_range_min, float input_range_max, float target_range_min, float target_range_max )
	{
		if( input_range_min > input_range_max )
		{
			// Only warns and goes on, so the clamps below still decide the result.
			Debug.LogWarning( "  LinearNormalize has invalid args" + input_range_min + " / " + input_range_max );
		}

		// clamp x
		if( input_value <= input_range_min )
		{
			// Inputs at or beyond either end return that end of the target range. The division is
			// therefore reached only when min < input < max, so its width is positive.
			return target_range_min;
		}
		else if( input_value >= input_range_max )
		{
			return target_range_max;
		}

		// calc normalized 0 - 1 value
		float normalized_pct = ( input_value - input_range_min ) / ( input_range_max - input_range_min );

		// calc final value
		float computed_y = target_range_min + normalized_pct * ( target_range_max - target_range_min );
		// Example: 5 in [0,10] mapped to [100,200] gives 0.5, so 150; a descending target range
		// maps in reverse.
		return computed_y;
	}
	
	// project 'a' onto 'b' normalized
	public static Vector2 Project( Vector2 a, Vector2 b )
	{
		// Dividing by b·b lets b have any length; a (3,4) onto b (2,0) gives 6/4·(2,0) = (3,0).
		return Vector2.Dot( a, b ) / Vector2.Dot( b, b ) * b;
	}
	
	// project 'a' onto 'b' normalized
	public static float ScalarProjection( Vector2 a, Vector2 b )
	{
		// Gives the signed length of a along b; a (3,4) and b (2,0) give 6/2 = 3.
		return Vector2.Dot( a, b ) / b.magnitude;
	}
	
	// returns true if the target is reachable, false otherwise
	public static bool CalculateJumpAngle( ref float angle_A, ref float angle_B, float jump_speed, float gravity, Vector2 start, Vector2 end )
	{
		float diff_x = end.x - start.x;
		float diff_y = end.y - start.y;
		
		// r = (v2 +- x (v4 - g(gd2 + 2hv2))0.5)/(gd)
		// det = (v4 - g(gd2 + 2hv2))
		float det_inner = jump_speed*jump_speed*jump_speed*jump_speed - gravity*(gravity*(diff_x*diff_x) + 2*diff_y*(jump_speed*jump_speed));
		// A negative discriminant makes Sqrt return NaN, which is how an out-of-range target is
		// detected; the ref angles then stay unchanged.
		float det = Mathf.Sqrt( det_inner );
		
		if( float.IsNaN( det ) )
		{	
			// target is out of range for this jump speed
			return false;
		}

		// Using the plus root gives angle_A, and using the minus root gives angle_B. Example:
		// speed 10, gravity 10, diff_x 10 and diff_y 0 make det 0, so both angles are
		// atan2(100,100) = 45 degrees.
		angle_A = Mathf.Atan2( (jump_speed*jump_speed + det), gravity*diff_x );
		angle_B = Mathf.Atan2( (jump_speed*jump_speed - det), gravity*diff_x );
		
		// convert to degrees
		angle_A *= Mathf.Rad2Deg;
		angle_B *= Mathf.Rad2Deg;
		
		return true;
	}
}
