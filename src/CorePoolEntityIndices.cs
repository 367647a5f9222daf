/*
 * The core pool's entity index: the entities on each board cell, keyed by their GridPosition.
 */
using System.Collections.Generic;
using Entitas;

public static class CorePoolEntityIndices
{
    public const string Position = "Position";

    public static void AddCorePoolEntityIndices(this Pool pool)
    {
        // On a replace or remove the index is given the old component, so the entity leaves its old cell.
        pool.AddEntityIndex(Position, new EntityIndex<IntVector2>(
            pool.GetGroup(CoreMatcher.GridPosition),
            (entity, component) => component != null ? ((GridPositionComponent)component).position : entity.gridPosition.position));
    }

    /// <summary>
    /// A copy of the entities on that cell: callers remove from it and change components while looping.
    /// </summary>
    public static HashSet<Entity> GetEntitiesWithPosition(this Pool pool, IntVector2 position)
    {
        var index = (EntityIndex<IntVector2>)pool.GetEntityIndex(Position);
        return new HashSet<Entity>(index.GetEntities(position));
    }
}
