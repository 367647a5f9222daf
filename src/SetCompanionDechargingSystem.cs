/*
 * On every execute, queues an animation that sets charging off for all companion types in the
 * pool, whether or not they were charging.
 */
using System.Collections.Generic;
using Entitas;

public class SetCompanionDechargingSystem : ISetPool, IExecuteSystem {
	Pool _pool;

	public SetCompanionDechargingSystem() {
	}

	public void SetPool(Pool pool) {
		_pool = pool;
	}

	public void Execute() {
		Entity[] companions = _pool.GetEntities(CoreMatcher.Companion);
		var companionTypes = new List<CompanionType>();
		foreach (var companion in companions) {
			companionTypes.Add(companion.companion.type);
		}
		_pool.QueueAnimation(new SetCompanionChargeStateAnimation(false, companionTypes.ToArray(), _pool));
	}
}
