/*
 * Keeps a BoardContext, a fresh 12-slot neighbour array, on gems, colour blobs, supergems and
 * swappable pieces that lie inside the active area, and strips it from those outside. SetPool
 * hooks the four groups so pieces added later get a context at once, while Execute rescans every
 * piece whenever an ActiveArea component is added.
 */
using System.Collections.Generic;
using Entitas;

public class CreateBoardContextSystem : ISetPool, IMultiReactiveSystem, IClearReactiveSystem
{
    Pool _core;

    List<Group> _groupsWithBoardContext;

    public TriggerOnEvent[] triggers
    {
        get { return new[] { CoreMatcher.ActiveArea.OnEntityAdded() }; }
    }


    public void SetPool(Pool pool)
    {
        _core = pool;

        var allGems = _core.GetGroup(CoreMatcher.Gem);
        var allColorBlobs = _core.GetGroup(CoreMatcher.ColorBlob);
        var allSuperGems = _core.GetGroup(CoreMatcher.SuperGem);
        // pieces without a colour that can be swapped (bring-downs, movable blockers) are part of possible moves too
        var allSwappables = _core.GetGroup(CoreMatcher.Swappable);

        _groupsWithBoardContext = new List<Group>();
        _groupsWithBoardContext.Add(allGems);
        _groupsWithBoardContext.Add(allColorBlobs);
        _groupsWithBoardContext.Add(allSuperGems);
        _groupsWithBoardContext.Add(allSwappables);

        // These handlers only add contexts; removal for pieces outside the area happens in
        // Execute.
        foreach (var contextGroup in _groupsWithBoardContext)
        {
            contextGroup.OnEntityAdded += (group, entity, index, component) =>
            {
                if (_core.activeArea.IsInActiveArea(entity.gridPosition.position) && !entity.hasBoardContext)
                {
                    entity.AddBoardContext(new Entity[12]);
                }
            };
        }

    }


    public void Execute(List<Entity> entities)
    {
        // The area is read from the triggering entity rather than from the pool, and exactly one
        // such entity is expected.
        var activeArea = entities.SingleEntity().activeArea;

        foreach (var group in _groupsWithBoardContext)
        {
            foreach (var entity in group.GetEntities())
            {
                // An entity that carries ActiveArea itself falls to the else branch, so it never
                // keeps a context.
                if (activeArea.IsInActiveArea(entity.gridPosition.position) && !entity.hasActiveArea)
                {
                    if (!entity.hasBoardContext)
                    {
                        entity.AddBoardContext(new Entity[12]);
                    }
                }
                else
                {
                    if (entity.hasBoardContext)
                    {
                        entity.RemoveBoardContext();
                    }
                }
            }
        }
    }
}
