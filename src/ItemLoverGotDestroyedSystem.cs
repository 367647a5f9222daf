/*
 * When a positioned item lover is flagged for destruction, this removes the host state from the
 * item-lover host at the same cell. One active-area grid of all positioned entities is built per
 * batch. The top item-lover host is then looked up at each destroyed lover's position.
 */
using System.Collections.Generic;
using Entitas;
using static LocalPosition;

public class ItemLoverGotDestroyedSystem : IReactiveSystem, ISetPool, IEnsureComponents {
    private Pool _pool;

    public TriggerOnEvent trigger
    {
        get
        {
            return Matcher.AllOf(CoreMatcher.ItemLover, CoreMatcher.Destroy).OnEntityAdded();
        }
    }

    public IMatcher ensureComponents
    {
        get
        {
            return Matcher.AllOf(CoreMatcher.ItemLover, CoreMatcher.Destroy, CoreMatcher.GridPosition);
        }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities) {
        Entity[] entitiesOnTop = _pool.GetEntities(CoreMatcher.GridPosition);

        FlatGrid hostGrid = Grid.CreateGridForActiveArea(entitiesOnTop, _pool.level.instance, _pool.activeArea)
                                .GetTopGrid(CoreMatcher.ItemLoverHost);

        foreach(var entity in entities)
        {
            // A position the grid cannot map yields no value and is skipped.
            LocalPosition? localPos = hostGrid.grid.GlobalToLocal(entity.gridPosition.position);
            if (localPos.HasValue)
            {
                Entity host = hostGrid[localPos.Value];
                if(host != null)
                    host.RemoveHostState();
            }
        }
    }
}
