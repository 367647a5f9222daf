/*
 * Records swap moves between special gems and their direct neighbours whenever an entity with a
 * BoardContext and a SuperGem or CompanionGem gains BoardContext or GridPosition. Execute gathers
 * the up to four neighbours that are positioned, not flagged for destruction and carry a super
 * gem, companion gem or colour. GetSupergemMove is asked for a combination move with each, and one
 * move is kept per cell pair. The batch is then appended to the pool's existing moves and replaces
 * the stored list.
 */
using System.Collections.Generic;
using Entitas;

public class PossibleSupergemMoveWatcherSystem : ISetPool, IMultiReactiveSystem, IEnsureComponents,
    IExcludeComponents
{
    Pool _core;

    #region IReactiveSystem implementation

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new TriggerOnEvent[]
            {
                CoreMatcher.BoardContext.OnEntityAdded(),
                CoreMatcher.GridPosition.OnEntityAdded()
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
            return Matcher.AllOf(CoreMatcher.BoardContext).AnyOf(CoreMatcher.SuperGem, CoreMatcher.CompanionGem);
        }
    }

    #endregion

    public void SetPool(Pool pool)
    {
        _core = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var possibleMoves = SagaPool.possibleMoveLists.Get();

        foreach (var entity in entities)
        {
            var neighbours = GetAdjecentGems(entity);
            for (int i = 0, il = neighbours.Count; i < il; i++)
            {
                var other = neighbours[i];

                var move = GetSupergemMove(entity, other);

                // Null results for pairs that cannot combine are ignored by AddUniqueMove.
                AddUniqueMove(possibleMoves, move);
            }
        }

        SubmitPossibleMoves(possibleMoves);

        SagaPool.possibleMoveLists.Push(possibleMoves);
    }

    void AddUniqueMove(List<PossibleMove> existingMoves, PossibleMove newMove)
    {
        if (newMove == null)
            return;

        bool addMove = true;

        for (int i = 0, il = existingMoves.Count; i < il; i++)
        {
            var exisingMove = existingMoves[i];
            // Moves joining the same two cells in either order count as one, so a pair reached
            // from both its gems is kept once.
            if (exisingMove.from == newMove.from && exisingMove.to == newMove.to ||
                exisingMove.from == newMove.to && exisingMove.to == newMove.from)
            {
                addMove = false;
                break;
            }
        }

        if (addMove)
        {
            existingMoves.Add(newMove);
        }
    }

    void SubmitPossibleMoves(List<PossibleMove> possibleMoves)
    {
        // Earlier moves are appended as they are; the duplicate check covers only this batch.
        if (_core.hasPossibleMoves)
        {
            possibleMoves.AddRange(_core.possibleMoves.moves);
        }

        _core.ReplacePossibleMoves(possibleMoves.ToArray());
    }

    #region Possible moves

    PossibleMove GetSupergemMove(Entity e, Entity other)
    {
        if (!CanBeMoved(e) || !CanBeMoved(other))
            return null;

        // Three pairings yield a move: a colour remover with a coloured neighbour, two companion
        // gems, or two super gems; anything else returns null. The triggering entity is always the
        // swapped entity.
        if (e.isColorRemover && other.hasColorId)
        {
            IntVector2 from;
            IntVector2 to;

            GetMoveOrder(e, other, out from, out to);

            return new PossibleMove(
                from,
                to,
                new Entity[] { e, other },
                e,
                other
            );
        }
        else if (other.hasCompanionGem && e.hasCompanionGem)

        {
            IntVector2 from;
            IntVector2 to;

            GetMoveOrder(e, other, out from, out to);

            return new PossibleMove(
                from,
                to,
                new Entity[] { e, other },
                e,
                other
            );
        }
        else if (e.hasSuperGem && other.hasSuperGem)
        {
            IntVector2 from;
            IntVector2 to;

            GetMoveOrder(e, other, out from, out to);

            return new PossibleMove(
                from,
                to,
                new Entity[] { e, other },
                e,
                other
            );
        }

        return null;
    }

    /// <summary>
    /// The position with smaller x, or with equal x the smaller y, becomes from; (4,2) and (3,2)
    /// give from (3,2) to (4,2) in either argument order, so a pair gets the same endpoints from
    /// both gems.
    /// </summary>
    void GetMoveOrder(Entity e1, Entity e2, out IntVector2 from, out IntVector2 to)
    {
        var pos = e1.gridPosition.position;
        var otherPos = e2.gridPosition.position;

        if (pos.x < otherPos.x)
        {
            from = pos;
            to = otherPos;
        }
        else if (pos.x > otherPos.x)
        {
            from = otherPos;
            to = pos;
        }
        else if (pos.y < otherPos.y)
        {
            from = pos;
            to = otherPos;
        }
        else
        {
            from = otherPos;
            to = pos;
        }
    }

    List<Entity> GetAdjecentGems(Entity e)
    {
        var list = SagaPool.entityLists.Get();
        var gridPos = e.gridPosition.position;

        Entity[] boardEntities = new Entity[4];
        boardEntities[0] = e.boardContext.neighbours[(int)OtherGemRelation.FromAbove];
        boardEntities[1] = e.boardContext.neighbours[(int)OtherGemRelation.FromBelow];
        boardEntities[2] = e.boardContext.neighbours[(int)OtherGemRelation.FromLeft];
        boardEntities[3] = e.boardContext.neighbours[(int)OtherGemRelation.FromRight];

        for (int i = 0; i < boardEntities.Length; i++)
        {
            Entity other = boardEntities[i];

            if (other == null)
                continue;

            var neighbour = other;

            if (neighbour.hasGridPosition && !neighbour.flagDestroy)
            {
                // Plain coloured neighbours are kept too, so a colour remover can pair with them.
                bool isPossibleCombination = neighbour.hasSuperGem || neighbour.hasCompanionGem ||
                    neighbour.hasColorId;

                if (isPossibleCombination)
                    list.Add(neighbour);
            }
        }

        return list;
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
