/*
 * When swaps are added and the pool holds no shaped matches, gives each swapped entity an undo
 * swap with the endpoints reversed, so undo.from equals swap.to.
 */
using Entitas;

using UnityEngine.Assertions;

using Alsanor.Unity;

public class CheckUndoSwapSystem : ISetPool, IReactiveSystem
{
	private Pool _pool;

	public CheckUndoSwapSystem()
	{
	}

	public TriggerOnEvent trigger
	{
		get { return CoreMatcher.Swap.OnEntityAdded(); }
	}

	public void SetPool( Pool pool )
	{
		_pool = pool;
	}

	public void Execute( System.Collections.Generic.List<Entity> entities )
	{
		var hasShapedMatch = _pool.hasShapedMatches;

		if ( !hasShapedMatch ) {
			foreach ( var entity in entities ) {
				IntVector2 originalFrom = entity.swap.from;
				IntVector2 originalTo = entity.swap.to;
				entity.AddUndoSwap( originalTo, originalFrom );
			}
		}
	}
}
