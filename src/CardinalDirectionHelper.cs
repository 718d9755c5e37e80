/*
 * Maps each CardinalDirection to its 2D unit vector, with DOWN and LEFT made by negating up and
 * right; any other value gives Vector2.zero.
 */
using UnityEngine;

public enum CardinalDirection
{
	UP,
	DOWN,
	RIGHT,
	LEFT
}

public class CardinalDirectionHelper
{
	public static Vector2 GetDir(CardinalDirection dir)
	{
		switch (dir)
		{
		case CardinalDirection.UP:
			return Vector2.up;
		case CardinalDirection.DOWN:
			return -Vector2.up;
		case CardinalDirection.RIGHT:
			return Vector2.right;
		case CardinalDirection.LEFT:
			return -Vector2.right;
		default:
			return Vector2.zero;
		}
	}
}
