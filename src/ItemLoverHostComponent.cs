/*
 * Tags item-lover hosts and adds a pool lookup for the host at a board cell.
 */
using Entitas;
using static LocalPosition;

[Core]
public class ItemLoverHostComponent : IComponent
{
}

public static class ItemLoverHostComponentExtension
{
    public static Entity GetItemLoverHost(this Pool pool, IntVector2 itemLoverPos)
    {
        // Only hosts are gathered, and the grid spans the whole board. The result is null when no
        // host sits at that cell.
        Entity[] entitiesOnTop = pool.GetEntities(Matcher
                                                  .AllOf(CoreMatcher.ItemLoverHost, CoreMatcher.GridPosition));
        FlatGrid hostGrid = Grid.CreateGridForEntireBoard(entitiesOnTop, pool.level.instance)
                                .GetTopGrid(CoreMatcher.ItemLoverHost);

        LocalPosition? localPos = hostGrid.grid.GlobalToLocal(itemLoverPos);
        if (localPos.HasValue)
        {
            return hostGrid[localPos.Value];
        }

        return null;
    }
}
