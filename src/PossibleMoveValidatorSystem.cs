/*
 * Rechecks every stored possible move whenever an entity gains a GridPosition and removes those
 * that no longer hold. A move survives only if both end cells still hold a swappable entity and
 * some three of its matched entities, at their current positions, span a bounding box whose width
 * plus height is 3. Temporary lists are borrowed from SagaPool and returned after use.
 */
using System.Collections.Generic;
using Entitas;

public class PossibleMoveValidatorSystem : ISetPool, IReactiveSystem
{
    Pool _core;

    public TriggerOnEvent trigger
    {
        get
        {
            return CoreMatcher.GridPosition.OnEntityAdded();
        }
    }

    public void SetPool(Pool pool)
    {
        _core = pool;
    }

    public void Execute(List<Entity> entities)
    {
        if (!_core.hasPossibleMoves)
            return;

        var invalidMoves = SagaPool.possibleMoveLists.Get();

        foreach (var move in _core.possibleMoves.moves)
        {
            var list = SagaPool.entityLists.Get();
            list.AddRange(move.matchedEntities);

            if (!IsValidMove(move))
            {
                invalidMoves.Add(move);
            }

            SagaPool.entityLists.Push(list);
        }

        RemoveInvalidMoves(invalidMoves);

        SagaPool.possibleMoveLists.Push(invalidMoves);
    }

    #region Invalidate

    void RemoveInvalidMoves(List<PossibleMove> invalidMoves)
    {
        var existingMoves = SagaPool.possibleMoveLists.Get();

        if (_core.hasPossibleMoves)
        {
            existingMoves.AddRange(_core.possibleMoves.moves);
        }

        foreach (var move in invalidMoves)
        {
            existingMoves.Remove(move);
        }

        _core.ReplacePossibleMoves(existingMoves.ToArray());

        SagaPool.possibleMoveLists.Push(existingMoves);
    }

    #endregion

    #region Validate

    bool IsValidMove(PossibleMove move)
    {
        if (!CanBeSwapped(move))
            return false;

        // Moves with fewer than three matched entities, such as the two-gem combination swaps, are
        // always reported invalid here.
        if (move.matchedEntities.Length >= 3)
        {
            // Tries every unordered triplet; four matched entities give four triplets.
            var combinations = GetAllTriplets(move.matchedEntities);

            foreach (var combination in combinations)
            {
                if (CanBeMatched(combination))
                {
                    // The triplet list goes back to SagaPool on both exit paths.
                    SagaPool.entityArrayLists.Push(combinations);
                    return true;
                }
            }

            SagaPool.entityArrayLists.Push(combinations);
        }

        return false;
    }

    bool CanBeSwapped(PossibleMove move)
    {
        // A cell qualifies if any entity at that position is swappable, and both cells must
        // qualify.
        var fromEntities = _core.GetEntitiesWithPosition(move.from);
        var toEntities = _core.GetEntitiesWithPosition(move.to);

        bool canBeSwappedFrom = false;
        bool canBeSwappedTo = false;

        foreach (var e in fromEntities)
        {
            canBeSwappedFrom |= e.isSwappable;
        }

        foreach (var e in toEntities)
        {
            canBeSwappedTo |= e.isSwappable;
        }

        return canBeSwappedTo && canBeSwappedFrom;
    }

    List<Entity[]> GetAllTriplets(Entity[] entities)
    {
        var triplets = SagaPool.entityArrayLists.Get();

        for (int i = 0; i < entities.Length - 2; i++)
        {
            for (int j = i + 1; j < entities.Length - 1; j++)
            {
                for (int k = j + 1; k < entities.Length; k++)
                {
                    var triplet = new Entity[3];
                    triplet[0] = entities[i];
                    triplet[1] = entities[j];
                    triplet[2] = entities[k];

                    triplets.Add(triplet);
                }
            }
        }

        return triplets;
    }

    bool CanBeMatched(Entity[] triplet)
    {
        var minX = int.MaxValue;
        var minY = int.MaxValue;
        var maxX = int.MinValue;
        var maxY = int.MinValue;

        for (int i = 0; i < triplet.Length; i++)
        {
            var pos = triplet[i].gridPosition.position;

            if (pos.x > maxX)
                maxX = pos.x;

            if (pos.x < minX)
                minX = pos.x;

            if (pos.y > maxY)
                maxY = pos.y;

            if (pos.y < minY)
                minY = pos.y;
        }

        var dx = maxX - minX;
        var dy = maxY - minY;

        // Spans count steps between the extreme cells, so a straight row of three (dx 2, dy 0)
        // fails, while (0,0),(1,0),(2,1) give 2+1 and (0,0),(1,0),(3,0) give 3+0, and both pass.
        return dx + dy == 3;
    }
    #endregion
}
