/*
 * Sets the pool-wide oil stun flag whenever an oil entity is damaged, and GrowOilSystem skips
 * growth while that flag is set.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;

public class AddOilStunSystem : ISetPool, IReactiveSystem {
	Pool _corePool;

	public TriggerOnEvent trigger {
		get {
			return Matcher.AllOf(CoreMatcher.Damaged, CoreMatcher.Oil)
				.OnEntityAdded();
		}
	}

	public void SetPool (Pool pool)
	{
		_corePool = pool;
	}

	public void Execute (List<Entity> entities)
	{
		_corePool.isOilStun = true;
	}
}
