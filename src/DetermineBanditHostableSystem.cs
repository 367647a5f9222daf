/*
 * Recomputes the BanditHostable flag of grid cells whenever any of several occupancy components is
 * added to or removed from an entity. Initialize runs the same computation once over every entity
 * with a GridPosition. Afterwards, the multi-trigger feeds changed entities into Execute, keeping
 * only those that still have a GridPosition. Each cell is judged from its own flags and from other
 * entities sharing its position.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class DetermineBanditHostableSystem : ISetPool, IInitializeSystem, IMultiReactiveSystem, IReactiveExecuteSystem, IEnsureComponents
{

    Pool _pool;

    public void SetPool (Pool pool)
    {

        _pool = pool;
    }

    public void Initialize ()
    {
        // Covers every positioned entity, not only changed ones; ToList matches the List parameter
        // of Execute.
        Execute (_pool.GetEntities (CoreMatcher.GridPosition).ToList ());
    }

    #region IMultiReactiveSystem implementation

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new TriggerOnEvent[]
            {
                CoreMatcher.GridPosition.OnEntityAddedOrRemoved (),
                CoreMatcher.OccupiedByBandit.OnEntityAddedOrRemoved (),
                CoreMatcher.Blocker.OnEntityAddedOrRemoved (),
                CoreMatcher.BringDown.OnEntityAddedOrRemoved (),
                CoreMatcher.Cage.OnEntityAddedOrRemoved (),
                CoreMatcher.ItemLover.OnEntityAddedOrRemoved (),
                CoreMatcher.ColorBlob.OnEntityAddedOrRemoved (),
                CoreMatcher.SuperGemEater.OnEntityAddedOrRemoved (),
                CoreMatcher.HostState.OnEntityAddedOrRemoved ()
            };

        }
    }

    #endregion


    #region IEnsureComponents implementation

    public IMatcher ensureComponents
    {
        // Entities that lost GridPosition are filtered out, so Execute can read the position
        // safely.
        get { return CoreMatcher.GridPosition; }
    }

    #endregion


    #region IReactiveExecuteSystem implementation

    public void Execute (List<Entity> entities)
    {

        foreach (var cell in entities) {
            // Every entity at this cell's position, consulted by the cage test.
            var entitiesInGrid = _pool.GetEntitiesWithPosition (cell.gridPosition.position);

            // Free means not a blocker (unless caged) and not a bring-down, item lover or color
            // blob.
            var isFreeCell = (!cell.isBlocker || cell.hasCaged) && !cell.isBringDown && !cell.isItemLover && !cell.isColorBlob;
            // A cage counts as free when some entity at this position is a blocker or super gem
            // eater whose caged ids contain this cell's id.
            var isCageFree = !cell.isCage || entitiesInGrid.Any (other => other.isBlocker && other.hasCaged && other.caged.entityIds.Contains (cell.id.value)) || entitiesInGrid.Any (other => other.hasSuperGemEater && other.hasCaged && other.caged.entityIds.Contains (cell.id.value));

            // A cell occupied by a bandit is never hostable. Otherwise a cell is hostable if it
            // fails either test, or if it is a super gem eater without a host state. Example: an
            // item lover makes isFreeCell false, so the cell becomes hostable.
            cell.isBanditHostable = !cell.isOccupiedByBandit && (!(isFreeCell && isCageFree) || (cell.hasSuperGemEater && !cell.hasHostState));


        }
    }

    #endregion
}
