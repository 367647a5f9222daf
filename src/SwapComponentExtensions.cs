/*
 * Names a swap's direction by checking up, right, down and left in that order, so a diagonal (1,1)
 * move reads Up; equal cells throw.
 */
using System;

public static class SwapComponentExtensions
{
	public static string GetDirection( this SwapComponent swapComponent )
	{
		if ( swapComponent.to.y > swapComponent.from.y ) {
			return "Up";
		}

		if ( swapComponent.to.x > swapComponent.from.x ) {
			return "Right";
		}

		if ( swapComponent.to.y < swapComponent.from.y ) {
			return "Down";
		}

		if ( swapComponent.to.x < swapComponent.from.x ) {
			return "Left";
		}

		throw new Exception( "Invalid direction" );
	}
}
