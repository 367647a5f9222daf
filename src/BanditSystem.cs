/*
 * When a bandit gets Destroy, frees the other entities on its cell by removing their swappable,
 * trickleable and collectable disabled components.
 */
using System.Collections.Generic;
using Entitas;

public class BanditSystem : Entitas.ISetPool, Entitas.IReactiveSystem, Entitas.IReactiveExecuteSystem, Entitas.IEnsureComponents
{
    Entitas.Pool _pool;

    #region ensureComponents
    /// <summary>
    /// Only Destroy events on entities that are still bandits with a grid position reach Execute;
    /// other destroyed entities are dropped.
    /// </summary>
    public Entitas.IMatcher ensureComponents {
        get {
            return Matcher.AllOf(CoreMatcher.Bandit, CoreMatcher.GridPosition);
        }
    }
    #endregion
    #region Trigger
    public Entitas.TriggerOnEvent trigger {
        get {
            return CoreMatcher.Destroy
         .OnEntityAdded();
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
        foreach (var entity in entities) {
            var entitiesOnPosition = _pool.GetEntitiesWithPosition(entity.gridPosition.position);

            // The bandit itself is taken out of the list so the loop below only touches the
            // entities it was sitting on.
            entitiesOnPosition.Remove(entity);
            // Nothing changes for an entity whose flagDestroy is false.
            if (entity.flagDestroy)
            {

                var otherEntities = entitiesOnPosition.GetEnumerator();
                while(otherEntities.MoveNext()) {
                    var otherEntity = otherEntities.Current;
                    // Each removal is guarded because an entity may carry any subset of the three
                    // components.
                    if (otherEntity.hasSwappableDisabled) {
                        otherEntity.RemoveSwappableDisabled();
                    }
                    if (otherEntity.hasTrickleableDisabled) {
                        otherEntity.RemoveTrickleableDisabled();
                    }
                    if (otherEntity.hasCollectableDisabled) {
                        otherEntity.RemoveCollectableDisabled();
                    }
                }
			}
		}
	}
	#endregion
}
