/*
 * Moves each entity that receives a Swap to the swap's target cell; this system needs no pool.
 */
using Entitas;

using UnityEngine.Assertions;

using Alsanor.Unity;

public class SwapSystem : IReactiveSystem
{
	public SwapSystem()
	{
	}

	public TriggerOnEvent trigger
	{
		get { return CoreMatcher.Swap.OnEntityAdded(); }
	}

	public void Execute( System.Collections.Generic.List<Entity> entities )
	{
		foreach ( var entity in entities ) {
			IntVector2 to = entity.swap.to;
			entity.ReplaceGridPosition( to );
		}
	}
}
