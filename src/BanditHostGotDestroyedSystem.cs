/*
 * When a bandit-occupied entity is destroyed, takes whatever the BanditHidden top grid holds at
 * that cell, stuns it for one move, and clears its hidden flag unless an entity on the cell is
 * being brought down.
 */
using System.Linq;
using Entitas;

public class BanditHostGotDestroyedSystem : Entitas.ISetPool, Entitas.IReactiveSystem, Entitas.IReactiveExecuteSystem, Entitas.IEnsureComponents
{
	private Entitas.Pool _pool;

	#region Trigger
	public Entitas.TriggerOnEvent trigger {
		get {
			return Matcher.AllOf(CoreMatcher.OccupiedByBandit, CoreMatcher.Destroy)
		.OnEntityAdded();
		}
	}
	#endregion
	#region EnsureComponents
	public Entitas.IMatcher ensureComponents {
		get {
			return Matcher.AllOf(CoreMatcher.OccupiedByBandit, CoreMatcher.Destroy, CoreMatcher.GridPosition);
		}
	}
	#endregion
	#region ISetPool
	public void SetPool(Entitas.Pool pool) {
		_pool = pool;
	}
	#endregion
	#region IReactiveExecuteSystem
	public void Execute(System.Collections.Generic.List<Entitas.Entity> entities) {
		// The grid is built once per call from all positioned entities, skipping destroyed ones,
		// so every destroyed entity is looked up against the same snapshot.
		var grid = Grid.CreateGridForActiveArea(_pool.GetEntities(CoreMatcher.GridPosition), _pool.level.instance, _pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
			.GetTopGrid(CoreMatcher.BanditHidden);

		foreach (var entity in entities)
		{
			var pos = grid.grid.GlobalToLocal(entity.gridPosition.position);
			// GlobalToLocal returns null for positions outside the active area; those entities are
			// skipped.
			if (pos != null) {
				var host = grid[pos.Value];
				if (host != null) {
					var otherEntitiesOnHostPosition = _pool.GetEntitiesWithPosition(entity.gridPosition.position);

					// Any BringDown entity on the cell keeps the flag set, but the stun below is
					// applied either way.
					var hidden = otherEntitiesOnHostPosition.Any(other => other.isBringDown);

					if (!hidden) {
						host.isBanditHidden = false;
					}
					host.AddStunned(1);
				}
			}
		}
	}
	#endregion
}
