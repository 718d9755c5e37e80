using UnityEngine;
using Xunit;

// The stand-in keeps one static scene, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class HelperTests
{
	[Fact]
	public void CardinalDirectionsMapToUnitVectors()
	{
		Assert.Equal( Vector2.up, CardinalDirectionHelper.GetDir( CardinalDirection.UP ) );
		Assert.Equal( new Vector2( 0, -1 ), CardinalDirectionHelper.GetDir( CardinalDirection.DOWN ) );
		Assert.Equal( Vector2.right, CardinalDirectionHelper.GetDir( CardinalDirection.RIGHT ) );
		Assert.Equal( new Vector2( -1, 0 ), CardinalDirectionHelper.GetDir( CardinalDirection.LEFT ) );
	}
}
