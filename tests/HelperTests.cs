/*
 * Checks the scripts' math helpers with worked numbers: the three interpolators, segment and
 * polygon geometry, angle and range helpers, jump angles with their drawn arc, and the cardinal
 * directions. The arc test reads the static Gizmos.Lines, so it clears that list first. The
 * assembly attribute turns off parallel runs for ComponentTests too, which share the static scene.
 */
using UnityEngine;
using Xunit;

// The stand-in keeps one static scene, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class HelperTests
{
	/// <summary>
	/// Decimal places to which xUnit rounds both floats before comparing them.
	/// </summary>
	const int Precision = 4;

	// A clockwise square, the winding that Contains expects.
	static Poly2D Square( float min, float max )
	{
		Poly2D poly = new Poly2D();
		poly.AddVert( new Vector2( min, min ) );
		poly.AddVert( new Vector2( min, max ) );
		poly.AddVert( new Vector2( max, max ) );
		poly.AddVert( new Vector2( max, min ) );
		return poly;
	}

	[Fact]
	public void InterpolatorsEaseByTheirType()
	{
		INTERP[] types = { INTERP.Linear, INTERP.Cosine, INTERP.SmoothStep, INTERP.Acceleration, INTERP.Deceleration };
		// The fractions at t = 0.25 follow the usual curves: linear t; cosine (1 − cos πt) / 2 ≈
		// 0.1464; smoothstep 3t² − 2t³ = 0.15625; acceleration t² = 0.0625; deceleration 1 − (1 −
		// t)² = 0.4375.
		float[] at_quarter = { 0.25f, 0.1464466f, 0.15625f, 0.0625f, 0.4375f };
		for( int i = 0; i < types.Length; i++ )
		{
			SmoothInterpolator1D one = new SmoothInterpolator1D();
			one.Setup( 0, 10, 1, types[i] );
			SmoothInterpolator2D two = new SmoothInterpolator2D();
			two.Setup( Vector2.zero, new Vector2( 10, 20 ), 1, types[i] );
			ColorInterpolator color = new ColorInterpolator();
			color.Setup( new Color( 0, 0, 0, 0 ), new Color( 1, 1, 1, 1 ), 1, types[i] );
			// | and & make every Interpolate call run whatever the others return, so all three
			// stay at the same elapsed time. Done is expected only past the 1 s duration, here at
			// 1.25 s.
			Assert.False( one.Interpolate( 0.25f ) | two.Interpolate( 0.25f ) | color.Interpolate( 0.25f ) );
			Assert.Equal( 10 * at_quarter[i], one.GetValue(), Precision );
			Assert.Equal( 20 * at_quarter[i], two.GetValue().y, Precision );
			Assert.Equal( at_quarter[i], color.GetValue().b, Precision );
			Assert.True( one.Interpolate( 1 ) & two.Interpolate( 1 ) & color.Interpolate( 1 ) );
			Assert.Equal( 10f, one.GetValue() );
			Assert.Equal( 1f, color.GetValue().a );
		}
	}

	[Fact]
	public void DelayHoldsTheStartWithoutCarryingOver()
	{
		SmoothInterpolator1D interp = new SmoothInterpolator1D();
		interp.Setup( 0, 10, 1 );
		interp.DelayTime = 0.5f;
		Assert.False( interp.Interpolate( 0.25f ) );
		Assert.False( interp.Interpolate( 0.25f ) );
		Assert.False( interp.HasStarted );
		// The two 0.25 s steps are spent on the 0.5 s delay. The third step gives 2.5 = 10 × 0.25,
		// so none of the delay carries into the run.
		interp.Interpolate( 0.25f );
		Assert.Equal( 2.5f, interp.GetValue() );
	}

	[Fact]
	public void SetupFromACurrentValueResumesPartWay()
	{
		SmoothInterpolator1D one = new SmoothInterpolator1D();
		// 5 is halfway from 0 to 10, so the run resumes 1 s into its 2 s. Another 0.5 s gives 1.5
		// / 2 = 0.75 of the way, which is 7.5.
		one.Setup( 0, 5, 10, 2 );
		one.Interpolate( 0.5f );
		Assert.Equal( 7.5f, one.GetValue() );
		SmoothInterpolator2D two = new SmoothInterpolator2D();
		two.Setup( Vector2.zero, new Vector2( 5, 0 ), new Vector2( 10, 0 ), 2 );
		two.Interpolate( 0.5f );
		Assert.Equal( 7.5f, two.GetValue().x );
		one.Setup( 5, 5, 5, 1 );
		Assert.True( one.Interpolate( 0.1f ) );
		Assert.Equal( 5f, one.GetValue() );
		two.Setup( Vector2.up, Vector2.up, Vector2.up, 1 );
		Assert.True( two.Interpolate( 0.1f ) );
		Assert.Equal( Vector2.up, two.GetValue() );
	}

	[Fact]
	public void MoveToEndAndNewColourTargets()
	{
		SmoothInterpolator2D two = new SmoothInterpolator2D();
		two.Setup( Vector2.zero, new Vector2( 10, 0 ), 1 );
		two.MoveToEnd();
		Assert.Equal( new Vector2( 10, 0 ), two.GetValue() );
		Assert.True( two.Interpolate( 0 ) );
		ColorInterpolator color = new ColorInterpolator();
		color.Setup( new Color( 0, 0, 0, 0 ), new Color( 0, 0, 0, 0 ), 1 );
		// At 0.5 s of 1 s, blue is 0.5. After the new target and 0.25 s more it is 0.75, so the
		// elapsed time carries over.
		color.Target = new Vector4( 0, 0, 1, 1 );
		color.Interpolate( 0.5f );
		Assert.Equal( 0.5f, color.GetValue().b );
		Assert.Equal( 0.5f, color.GetValue().a );
		color.Target = new Vector4( 1, 1, 1, 1 );
		color.Interpolate( 0.25f );
		Assert.Equal( 0.75f, color.GetValue().b );
		two.Setup( Vector2.zero, new Vector2( 10, 0 ), 1 );
		two.Interpolate( 0.5f );
		// At 0.5 s toward (10,0) the target moves to (10,10). Another 0.25 s gives 0.75 × (10,10)
		// = (7.5,7.5): the start and the time are kept and only the end moves, with no restart
		// from (5,0).
		two.Target = new Vector2( 10, 10 );
		two.Interpolate( 0.25f );
		Assert.Equal( new Vector2( 7.5f, 7.5f ), two.GetValue() );
	}

	[Fact]
	public void ClosestPointIsOnTheSegment()
	{
		LineSegment segment = new LineSegment( 0, 0, 10, 0 );
		Assert.Equal( new Vector2( 4, 0 ), segment.GetClosestPoint( new Vector2( 4, 3 ) ) );
		Assert.Equal( new Vector2( 0, 0 ), segment.GetClosestPoint( new Vector2( -5, 1 ) ) );
		Assert.Equal( new Vector2( 10, 0 ), segment.GetClosestPoint( new Vector2( 15, 1 ) ) );
	}

	[Fact]
	public void PolyAreaContainsAndGrow()
	{
		Poly2D square = Square( 0, 4 );
		Assert.Equal( 16f, square.Area, Precision );
		Assert.True( square.Contains( new Vector2( 1, 1 ) ) );
		Assert.True( square.Contains( new Vector2( 4, 2 ) ) );
		Assert.False( square.Contains( new Vector2( 5, 1 ) ) );
		Assert.True( square.Contains( Square( 1, 3 ) ) );
		Assert.False( square.Contains( Square( 1, 5 ) ) );
		Poly2D triangle = new Poly2D();
		triangle.AddVert( new Vector2( 0, 0 ) );
		triangle.AddVert( new Vector2( 0, 4 ) );
		triangle.AddVert( new Vector2( 4, 0 ) );
		Assert.False( triangle.Contains( new Vector2( 3, 3 ) ) );
		square.Grow( Mathf.Sqrt( 2 ) );
		// 36 = 6 × 6, so each side moved out by 1, as moving each corner √2 along its diagonal
		// would; the square now spans −1 to 5.
		Assert.Equal( 36f, square.Area, Precision );
		Assert.True( square.Contains( new Vector2( -0.5f, 4.5f ) ) );
		Poly2D flat_fan = new Poly2D();
		flat_fan.AddVert( new Vector2( 0, 0 ) );
		flat_fan.AddVert( new Vector2( 3, 3 ) );
		flat_fan.AddVert( new Vector2( 3.5f, 3.5f ) );
		flat_fan.AddVert( new Vector2( 4, 0 ) );
		// (3,3) lies on the line from (0,0) to (3.5,3.5), so the shape is the triangle (0,0),
		// (3.5,3.5), (4,0), of area ½ × 4 × 3.5 = 7. The collinear vertex must neither add nor
		// lose area.
		Assert.Equal( 7f, flat_fan.Area, Precision );
	}

	[Fact]
	public void PolyConvexity()
	{
		Assert.True( Square( 0, 4 ).IsConvex() );
		Poly2D dart = Square( 0, 4 );
		dart.Verts.Insert( 2, new Vector2( 2, 2 ) );
		Assert.False( dart.IsConvex() );
		Poly2D line = new Poly2D();
		line.AddVert( new Vector2( 0, 0 ) );
		line.AddVert( new Vector2( 1, 1 ) );
		line.AddVert( new Vector2( 2, 2 ) );
		Assert.False( line.IsConvex() );
	}

	[Fact]
	public void PolyCollisionKeepsTheNearestHit()
	{
		Poly2D square = Square( 0, 4 );
		Vector2 hit;
		// The segment from (6,2) to (−2,2) crosses both sides. The hit kept is the one nearest its
		// first point, (4,2), and the reversed segment gives (0,2).
		Assert.True( square.CollidesWith( new LineSegment( 6, 2, -2, 2 ), out hit ) );
		Assert.Equal( new Vector2( 4, 2 ), hit );
		Assert.True( square.CollidesWith( new LineSegment( -2, 2, 6, 2 ), out hit ) );
		Assert.Equal( new Vector2( 0, 2 ), hit );
		Assert.False( square.CollidesWith( new LineSegment( 1, 5, 3, 6 ), out hit ) );
	}

	[Fact]
	public void SegmentsIntersectOnlyWhenTheyCross()
	{
		Vector2 hit;
		Assert.True( TSMath.LineSegmentIntersect( new LineSegment( 0, 0, 4, 2 ), new LineSegment( 0, 2, 4, 0 ), out hit ) );
		Assert.Equal( new Vector2( 2, 1 ), hit );
		// The lines y = x and y = 2 − x meet at (1,1), but the second segment only spans x from 2
		// to 3, so there is no hit. Collinear overlapping segments give none either.
		Assert.False( TSMath.LineSegmentIntersect( new LineSegment( 0, 0, 1, 1 ), new LineSegment( 2, 0, 3, -1 ), out hit ) );
		Assert.False( TSMath.LineSegmentIntersect( new LineSegment( 0, 0, 2, 2 ), new LineSegment( 1, 1, 3, 3 ), out hit ) );
	}

	[Fact]
	public void JumpAnglesForReachableAndUnreachableTargets()
	{
		float angle_A = 0, angle_B = 0;
		// With speed 10 and gravity 10, a range of 5 = 10² sin 2θ / 10 gives sin 2θ = 0.5, so θ is
		// 75° or 15°, the high angle first. At speed 1 the greatest range, 1² / 10 = 0.1, falls
		// short of 100.
		Assert.True( TSMath.CalculateJumpAngle( ref angle_A, ref angle_B, 10, 10, Vector2.zero, new Vector2( 5, 0 ) ) );
		Assert.Equal( 75f, angle_A, Precision );
		Assert.Equal( 15f, angle_B, Precision );
		Assert.False( TSMath.CalculateJumpAngle( ref angle_A, ref angle_B, 1, 10, Vector2.zero, new Vector2( 100, 0 ) ) );
	}

	[Fact]
	public void AngleHelpers()
	{
		Assert.Equal( 0f, TSMath.VectorToDegrees( Vector2.up ), Precision );
		Assert.Equal( 90f, TSMath.VectorToDegrees( new Vector2( -1, 0 ) ), Precision );
		// The delta takes the short way across ±180, 20 rather than 340. 530 and 190 wrap to 170
		// and −170.
		Assert.Equal( 20f, TSMath.GET_DEGREE_DELTA( 170, -170 ) );
		Assert.Equal( 20f, TSMath.GET_DEGREE_DELTA( 530, 190 ) );
		// With these arguments each step covers a quarter of the 20° short gap: 170 moves to 175,
		// −170 moves to −175, and 10 toward 30 gives 15.
		Assert.Equal( 175f, TSMath.DEGREE_LERP( 170, -170, 0.25f, 1 / 60f ), Precision );
		Assert.Equal( -175f, TSMath.DEGREE_LERP( -170, 170, 0.25f, 1 / 60f ), Precision );
		Assert.Equal( 15f, TSMath.DEGREE_LERP( 10, 30, 0.25f, 1 / 60f ), Precision );
		Assert.Equal( 100f, TSMath.LinearNormalize( -1, 0, 1, 100, 200 ) );
		Assert.Equal( 200f, TSMath.LinearNormalize( 2, 0, 1, 100, 200 ) );
		Assert.Equal( 150f, TSMath.LinearNormalize( 0.5f, 0, 1, 100, 200 ) );
	}

	[Fact]
	public void JumpArcIsDashedAndStopsAtTheTarget()
	{
		float angle_A = 0, angle_B = 0;
		TSMath.CalculateJumpAngle( ref angle_A, ref angle_B, 10, 20, Vector2.zero, new Vector2( 4, 0 ) );
		// Gizmos.Lines is static, so lines left by earlier draws are cleared before counting.
		Gizmos.Lines.Clear();
		TSUtils.DrawGizmo_JumpArc( Vector2.zero, new Vector2( 4, 0 ), TSMath.DegreesToVector2( angle_B ) * 10, new Vector2( 0, -20 ), 0.01f, 75, 0.2f );
		Assert.InRange( Gizmos.Lines.Count, 2, 37 );
		// An end that differs from the next start shows gaps between the lines, a dashed arc. The
		// last end must land within 0.3 of the target.
		Assert.NotEqual( Gizmos.Lines[0].to, Gizmos.Lines[1].from );
		Vector2 last = Gizmos.Lines[Gizmos.Lines.Count - 1].to;
		Assert.InRange( ( last - new Vector2( 4, 0 ) ).magnitude, 0, 0.3f );
	}

	[Fact]
	public void CardinalDirectionsMapToUnitVectors()
	{
		Assert.Equal( Vector2.up, CardinalDirectionHelper.GetDir( CardinalDirection.UP ) );
		Assert.Equal( new Vector2( 0, -1 ), CardinalDirectionHelper.GetDir( CardinalDirection.DOWN ) );
		Assert.Equal( Vector2.right, CardinalDirectionHelper.GetDir( CardinalDirection.RIGHT ) );
		Assert.Equal( new Vector2( -1, 0 ), CardinalDirectionHelper.GetDir( CardinalDirection.LEFT ) );
	}
}
