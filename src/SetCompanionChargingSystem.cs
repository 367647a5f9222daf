/*
 * Reacts when active companion gems are added or removed. While the component is present, it
 * queues an animation that sets charging on for every companion whose type has a positive attack
 * count.
 */
using System.Collections.Generic;
using Entitas;

public class SetCompanionChargingSystem : ISetPool, IReactiveSystem {
	Pool _pool;

	public SetCompanionChargingSystem() {
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.ActiveCompanionGems.OnEntityAddedOrRemoved(); } }

	public void SetPool(Pool pool) {
		_pool = pool;
	}

	public void Execute(List<Entity> entities) {
		Entity[] companions = _pool.GetEntities(CoreMatcher.Companion);
		// After a removal the component is gone, so that trigger queues nothing.
		if (_pool.hasActiveCompanionGems) {
			var chargingCompanions = new List<CompanionType>();
			var attackCounts = _pool.activeCompanionGems.attackCountPerType;
			foreach (var companion in companions) {
				CompanionType type = companion.companion.type;
				if (attackCounts.ContainsKey(type) && attackCounts[type] > 0) {
					chargingCompanions.Add(type);
				}
			}
			_pool.QueueAnimation(new SetCompanionChargeStateAnimation(true, chargingCompanions.ToArray(), _pool));
		}
	}
}
