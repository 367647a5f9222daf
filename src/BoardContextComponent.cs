/*
 * Stores a 12-slot neighbour array per entity, and can reset every such array in the pool to a
 * fresh empty one.
 */
using Entitas;

[Core]
public class BoardContextComponent : IComponent
{
    public Entity[] neighbours;
}

public static class BoardContextExtensions
{
    public static void InvalidateBoardContexts(this Pool pool)
    {
        foreach (var entity in pool.GetGroup(CoreMatcher.BoardContext).GetEntities())
        {
            entity.ReplaceBoardContext(new Entity[12]);
        }
    }
}
