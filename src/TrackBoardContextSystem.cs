/*
 * Keeps each board cell's board-context neighbour table up to date in both directions. When an
 * entity gains a grid position or a board context, or becomes caged, matchable-disabled or
 * swappable-disabled, Execute collects the board-context entities in twelve surrounding cells. It
 * writes the reverse link into each found neighbour's table, and replaces the entity's own table
 * when it holds a BoardContext. Entities being destroyed are skipped. A cell counts only through
 * an entity there that has BoardContext and isn't flagged for destruction.
 */
using Entitas;
using System.Collections.Generic;
using Entitas.CodeGenerator;

public class TrackBoardContextSystem : ISetPool, IMultiReactiveSystem,IEnsureComponents, IExcludeComponents, IClearReactiveSystem
{
    private Pool _core;
    
    public TriggerOnEvent[] triggers { get {
            return  new[] {
                CoreMatcher.GridPosition.OnEntityAdded(),
                CoreMatcher.MatchableDisabled.OnEntityAdded(),
                CoreMatcher.SwappableDisabled.OnEntityAdded(),
                CoreMatcher.BoardContext.OnEntityAdded(),
                CoreMatcher.Caged.OnEntityAdded()
            };
        }
    }


    public IMatcher ensureComponents { get { return CoreMatcher.GridPosition; }}

    public IMatcher excludeComponents { get { return CoreMatcher.Destroy; } }

    public void SetPool(Pool pool)
    {
        _core = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (Entity e in entities)
        {
            Entity[] neighbours = GetNeighbours(_core, e);

            bool neighbourAdded = false;
            // 12 matches the array size from GetNeighbours. A null slot means there is no live
            // board-context entity at that cell, and it gets no reverse link.
            for (int i = 0; i < 12; i++)
            {
                Entity neighbour = neighbours[i];

                if (neighbour == null)
                    continue;

                // The cast relies on OtherGemRelation's values following the same index order as
                // the offsets in GetNeighbours.
                neighbourAdded |= UpdateAdjecency(e, neighbour, (OtherGemRelation)i);
            }

            // Only an entity that holds BoardContext stores a table; other entities just push
            // their cell's board-context entity into the neighbours' tables.
            if (e.hasBoardContext)
            {
                e.ReplaceBoardContext(neighbours);
            }
        }
    }

    private bool UpdateAdjecency(Entity entity, Entity neighbour, OtherGemRelation relation)
    {
        // adjacencies is the neighbour's own array, so the writes below change it in place. The
        // neighbour is known to have BoardContext because GetBoardContextFromPosition returns only
        // such entities.
        var adjacencies = neighbour.boardContext.neighbours;

        var neighbourAdded = false;

        // An entity without BoardContext is represented by the board-context entity at its
        // position. If there is none, null is written, which clears the neighbour's link.
        Entity boardContext = entity.hasBoardContext ? entity : GetBoardContextFromPosition(entity.gridPosition.position);

        // Each case writes into the mirrored slot: if the entity sees the neighbour via FromAbove,
        // the neighbour sees the entity via FromBelow. Diagonals flip both axes, and the two-step
        // cases flip their direction.
        switch (relation)
        {
            case OtherGemRelation.FromAbove:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromBelow], boardContext);
                adjacencies[(int)OtherGemRelation.FromBelow] = boardContext;
                break;
            
            case OtherGemRelation.FromBelow:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromAbove], boardContext);
                adjacencies[(int)OtherGemRelation.FromAbove] = boardContext;
                break;
            
            case OtherGemRelation.FromLeft:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromRight], boardContext);
                adjacencies[(int)OtherGemRelation.FromRight] = boardContext;
                break;
            
            case OtherGemRelation.FromRight:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromLeft], boardContext);
                adjacencies[(int)OtherGemRelation.FromLeft] = boardContext;
                break;
            
            case OtherGemRelation.FromLeftAbove:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromRightBelow], boardContext);
                adjacencies[(int)OtherGemRelation.FromRightBelow] = boardContext;
                break;
            
            case OtherGemRelation.FromRightAbove:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromLeftBelow], boardContext);
                adjacencies[(int)OtherGemRelation.FromLeftBelow] = boardContext;
                break;
            
            case OtherGemRelation.FromLeftBelow:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromRightAbove], boardContext);
                adjacencies[(int)OtherGemRelation.FromRightAbove] = boardContext;
                break;
            
            case OtherGemRelation.FromRightBelow:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromLeftAbove], boardContext);
                adjacencies[(int)OtherGemRelation.FromLeftAbove] = boardContext;
                break;
            
            case OtherGemRelation.FromAboveAbove:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromBelowBelow], boardContext);
                adjacencies[(int)OtherGemRelation.FromBelowBelow] = boardContext;
                break;
            
            case OtherGemRelation.FromBelowBelow:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromAboveAbove], boardContext);
                adjacencies[(int)OtherGemRelation.FromAboveAbove] = boardContext;
                break;

            case OtherGemRelation.FromRightRight:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromLeftLeft], boardContext);
                adjacencies[(int)OtherGemRelation.FromLeftLeft] = boardContext;
                break;
            
            case OtherGemRelation.FromLeftLeft:
                neighbourAdded = !ReferenceEquals(adjacencies[(int)OtherGemRelation.FromRightRight], boardContext);
                adjacencies[(int)OtherGemRelation.FromRightRight] = boardContext;
                break;
        }

        // The neighbour's component is replaced only when the slot's reference actually changed,
        // so neighbours whose slot already held this entity are left untouched.
        if (neighbourAdded)
        {
            neighbour.ReplaceBoardContext(adjacencies);
        }

        return neighbourAdded;
    }

    private Entity GetBoardContextFromPosition(IntVector2 position)
    {
        // Returns the first live board-context entity at the cell, or null.
        foreach (var entityWithPosition in _core.GetEntitiesWithPosition(position))
        {
            if (entityWithPosition.hasBoardContext && !entityWithPosition.flagDestroy)
            {
                return entityWithPosition;
            }
        }
        return null;
    }

    private Entity[] GetNeighbours(Pool pool, Entity e)
    {
        IntVector2 ownPosition = e.gridPosition.position;

        // Indices 0–3 are the direct neighbours, 4–7 the diagonals, and 8–11 the cells two steps
        // away along an axis. Opposite offsets sit in the pairs (0,1), (2,3), (4,7), (5,6), (8,9)
        // and (10,11).
        var neighbours = new Entity[12];
        var neighboursPosition = new IntVector2[12];
        //0-down, 1-up, 2-left, 3-right, 4-downleft, 5-downright,6-upleft, 7-upright
        //8-downdown, 9-upup, 10-leftleft, 11-rightright

        neighboursPosition[0] = ownPosition + IntVector2.up;
        neighboursPosition[1] = ownPosition + IntVector2.down;
        neighboursPosition[2] = ownPosition + IntVector2.left;
        neighboursPosition[3] = ownPosition + IntVector2.right;
        neighboursPosition[4] = ownPosition + IntVector2.left + IntVector2.up;
        neighboursPosition[5] = ownPosition + IntVector2.right + IntVector2.up;
        neighboursPosition[6] = ownPosition + IntVector2.left + IntVector2.down;
        neighboursPosition[7] = ownPosition + IntVector2.right + IntVector2.down;
        neighboursPosition[8] = ownPosition + IntVector2.up + IntVector2.up;
        neighboursPosition[9] = ownPosition + IntVector2.down + IntVector2.down;
        neighboursPosition[10] = ownPosition + IntVector2.left + IntVector2.left;
        neighboursPosition[11] = ownPosition + IntVector2.right + IntVector2.right;

        for (var i = 0; i < 12; i++)
        {
            var searchPosition = neighboursPosition[i];
            pool.GetEntitiesWithPosition(searchPosition);
            neighbours[i] = GetBoardContextFromPosition(searchPosition);
        }
        return neighbours;
    }
}
