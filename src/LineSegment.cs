/*
 * Holds a 2D segment from A to B and finds the point on it nearest to a given point.
 */
using UnityEngine;


public struct LineSegment
{
	public Vector2 A;
	public Vector2 B;
	
	public LineSegment( Vector2 start, Vector2 end )
	{
		A = start;
		B = end;
	}
	
	public LineSegment( float start_x, float start_y, float end_x, float end_y )
	{
		A = new Vector2( start_x, start_y );
		B = new Vector2( end_x, end_y );
	}						   
	
	// calc closest point on line segment
	public Vector2 GetClosestPoint( Vector2 C )
	{
		// Code modified from the Gem here...
		// http://www.geometrictools.com/Documentation/DistancePointToSegment2.pdf
		Vector2	D = C - A;
		Vector2 d1 = B  - A;
		// This is the projection of C−A onto B−A as a share of its length; A(0,0), B(10,0), C(4,5)
		// gives 40/100 = 0.4, so (4,0).
		float fRatio = Vector2.Dot( D, d1) / Vector2.Dot( d1, d1 );

		// (clamp)
		if( fRatio <= 0.0f ) 		return A;
		if( fRatio >= 1.0f ) 		return B;

		Vector2 ClosestPoint = A + d1 * fRatio;
		
		return ClosestPoint;
	}
}
