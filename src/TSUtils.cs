using UnityEngine;

public static class TSUtils
{
	// debug rendering shit
	public static void DrawGizmo_JumpArc( Vector2 start, Vector2 target, Vector2 velocity, Vector2 gravity, float iterationTime = 0.033f, int iterations = 75, float stopRadius = 16.0f, bool bDrawDashed = true )
	{
		float stopRadiusSq = stopRadius * stopRadius;
		
		Vector2 endPos = start;
		Vector2 velocityStep = gravity * iterationTime;
		int count = 0;
		for( int i = 0; i < iterations; i++ )
		{
			// update the velocity
			velocity += velocityStep;	
			
			// calculate the end point and render a line
			endPos  = start + velocity*iterationTime;
			
			if( bDrawDashed )
			{
				if( count == 0 )
				{
					Gizmos.DrawLine( start, endPos );
				}
				
				// In dashed mode every other segment is skipped.
				count = (count+1)%2;
			}
			else
			{
				Gizmos.DrawLine( start, endPos );
			}
			
			// update start so the lines are sequential instead of using one starting position for each line
			start = endPos;
			
			// early out if we're within the stop radius
			float sqrMag = (endPos - target).sqrMagnitude;
			// Stops drawing once the arc comes within stopRadius of the target, or after the set
			// number of iterations.
			if( sqrMag < stopRadiusSq )
			{
				return;
			}	
		}			
	}
}
