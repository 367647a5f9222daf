/*
 * Core component holding a swap's reversed endpoints, plus a direction helper matching the one for
 * swaps.
 */
using Entitas;
using Alsanor.Unity;
using Object = UnityEngine.Object;

[Core]
public class UndoSwapComponent : IComponent
{
	public IntVector2 from;
	public IntVector2 to;
}

public static class UndoSwapComponentExtensions
{
	/// <summary>
	/// Checks up, right, down and left in order, so (0,0) to (1,-1) reads Right; identical
	/// endpoints throw.
	/// </summary>
	public static string GetDirection( this UndoSwapComponent swapComponent )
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

		throw new System.Exception( "Invalid direction" );
	}
}
