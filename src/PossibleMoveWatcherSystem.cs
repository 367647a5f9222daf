/*
 * Finds match-three moves around each entity that gains a BoardContext and records them as
 * PartialPossibleMove entities. For each such entity it keeps the table patterns whose cells, read
 * through the entity's neighbour links, are all matchable and share one colour. It then checks
 * that the pattern's start and end cells can be moved. If every pattern cell is present, not
 * flagged for destruction, positioned and inside the active area, a partial move is created for
 * the merger system to combine.
 */
using System.Collections.Generic;
using Entitas;

public class PossibleMoveWatcherSystem : ISetPool, IMultiReactiveSystem, IEnsureComponents, IExcludeComponents
{
    PossibleMovePattern[] _possibleMovePatterns;

    Pool _core;

    #region IReactiveSystem implementation

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new TriggerOnEvent[]
            {
                CoreMatcher.BoardContext.OnEntityAdded()
            };
        }
    }

    public IMatcher excludeComponents
    {
        get
        {
            return CoreMatcher.Destroy;
        }
    }

    public IMatcher ensureComponents
    {
        get
        {
            return CoreMatcher.BoardContext;
        }
    }

    #endregion


    public void SetPool(Pool pool)
    {
        _core = pool;
        // The pattern table is built once and reused for every execution.
        _possibleMovePatterns = PossibleMovePatterns.CreatePatternTable();
    }

    public void Execute(List<Entity> entities)
    {
        for (int i = 0, il = entities.Count; i < il; ++i)
        {
            var boardContextEntity = entities[i];

            // check if one of the move patterns is used by this gem
            var possibleMovePatterns = GetMatchingMovePatterns(boardContextEntity);

            for (int pnum = 0, pl = possibleMovePatterns.Count; pnum < pl; pnum++)
            {
                var pattern = possibleMovePatterns[pnum];

                var relativeEntityFrom = GetByNeighbourIndex(boardContextEntity, pattern.moveInitialPosition);
                var relativeEntityTo = GetByNeighbourIndex(boardContextEntity, pattern.moveFinalPosition);

                // Both swap cells must hold a positioned, swappable, uncaged entity with neither
                // swapping nor matching disabled.
                if (CanBeMoved(relativeEntityFrom) && CanBeMoved(relativeEntityTo))
                {
                    var posFrom = relativeEntityFrom.gridPosition.position;
                    var posTo = relativeEntityTo.gridPosition.position;
                    var matchedEntities = GetPossibleMatchEntities(pattern, boardContextEntity);

                    // A null result means some pattern cell failed its checks, so no partial move
                    // is created.
                    if (matchedEntities != null)
                        _core.CreateEntity().AddPartialPossibleMove(
                            posFrom,
                            posTo,
                            relativeEntityFrom,
                            relativeEntityTo,
                            matchedEntities
                        );
                }
            }

            // The list borrowed in GetMatchingMovePatterns is returned here.
            SagaPool.possibleMovePatternLists.Push(possibleMovePatterns);
        }
    }

    #region Get possible moves

    Entity[] GetPossibleMatchEntities(PossibleMovePattern p, Entity e)
    {
        var list = SagaPool.entityLists.Get();
        for (int i = 0, il = p.pattern.Length; i < il; ++i)
        {
            var neighbor = GetByNeighbourIndex(e, p.pattern[i]);

            // The first failing cell aborts the pattern, and the list goes back to SagaPool before
            // null is returned.
            if (neighbor != null &&
                !neighbor.flagDestroy &&
                neighbor.hasGridPosition && 
                _core.activeArea.IsInActiveArea(neighbor.gridPosition.position))
            {
                list.Add(neighbor);
            }
            else
            {
                SagaPool.entityLists.Push(list);
                return null;
            }
        }

        var entities = list.ToArray();
        SagaPool.entityLists.Push(list);

        return entities;
    }

    Entity GetByNeighbourIndex(Entity e, OtherGemRelation relation)
    {
        if (relation == OtherGemRelation.Self)
        {
            return e;
        }

        // Any other relation is used directly as an index into the neighbour array, so the enum
        // values must match that array's layout; entries may be null.
        return e.boardContext.neighbours[(int)relation];
    }

    #endregion

    #region Validation

    List<PossibleMovePattern> GetMatchingMovePatterns(Entity e)
    {
        var matchingPatterns = SagaPool.possibleMovePatternLists.Get();

        var colorId = -1;

        for (int i = 0, il = _possibleMovePatterns.Length; i < il; ++i)
        {
            var moves = _possibleMovePatterns[i];

            // The flag stays true only if every pattern cell is matchable and has the first cell's
            // colour; colours 4, 4, 2 reject the pattern at its third cell.
            var anyInvalid = true;
            for (int pi = 0, pil = moves.pattern.Length; pi < pil; ++pi)
            {
                var rel = moves.pattern[pi];
                var relativeEntity = GetByNeighbourIndex(e, rel);

                if (CanBeMatched(relativeEntity))
                {
                    if (pi == 0)
                    {
                        colorId = relativeEntity.colorId.value;
                    }
                    else if (relativeEntity.colorId.value != colorId)
                    {
                        anyInvalid = false;
                        break;
                    }
                }
                else
                {
                    anyInvalid = false;
                    break;
                }
            }

            if (anyInvalid)
            {
                matchingPatterns.Add(moves);
            }
        }

        return matchingPatterns;
    }

    bool CanBeMatched(Entity e)
    {
        return e != null && e.hasColorId && !e.hasMatchableDisabled;
    }

    bool CanBeMoved(Entity e)
    {
        return e != null
            && e.hasGridPosition
            && e.isSwappable
            && !e.hasCaged
            && !e.hasSwappableDisabled
            && !e.hasMatchableDisabled;
    }

    #endregion
}
