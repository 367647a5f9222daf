/*
 * Each time the moves count is set, raises the pool-wide out-of-moves flag when none remain; it
 * never clears it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;

public class OutOfMovesSystem : ISetPool, IReactiveSystem {
	Pool _pool;

	public TriggerOnEvent trigger {
		get {
			return CoreMatcher.MovesCount.OnEntityAdded();
		}
	}

	public void SetPool (Pool pool)
	{
		_pool = pool;
	}

	public void Execute (List<Entity> entities)
	{
		if (_pool.HasNoMovesLeft())
		{
			_pool.isOutOfMoves = true;
		}
	}
}
