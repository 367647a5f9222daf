/*
 * Clears the oil stun flag whenever the moves count is set, so a stun from damaged oil lasts until
 * that update.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;

public class RemoveOilStunSystem : ISetPool, IReactiveSystem {
	Pool _corePool;

	public TriggerOnEvent trigger {
		get {
			return Matcher.AllOf(CoreMatcher.MovesCount)
				.OnEntityAdded();
		}
	}

	public void SetPool (Pool pool)
	{
		_corePool = pool;
	}

	public void Execute (List<Entity> entities)
	{
		_corePool.isOilStun = false;
	}
}
