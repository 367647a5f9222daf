/*
 * Removes entries from the pool's possible-moves list when the board changes under them. It reacts
 * to entities gaining Destroy, GridPosition, MatchableDisabled, SwappableDisabled, Caged or
 * ActiveArea. An active-area entity removes moves that have a matched entity without a position or
 * outside the area. A board entity, or one left with no components, removes moves where it is the
 * other swapped entity or a matched entity. The trimmed list then replaces the stored one.
 */
using System.Collections.Generic;
using Entitas;

public class PossibleMoveRemoverSystem : ISetPool, IMultiReactiveSystem
{
    Pool _core;

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new TriggerOnEvent[]
            {
                CoreMatcher.Destroy.OnEntityAdded(),
                CoreMatcher.GridPosition.OnEntityAdded(),
                CoreMatcher.MatchableDisabled.OnEntityAdded(),
                CoreMatcher.SwappableDisabled.OnEntityAdded(),
                CoreMatcher.Caged.OnEntityAdded(),
                CoreMatcher.ActiveArea.OnEntityAdded()
            };
        }
    }

    public void SetPool(Pool pool)
    {
        _core = pool;
    }

    public void Execute(List<Entity> entities)
    {
        // There is nothing to prune before a move list exists.
        if (!_core.hasPossibleMoves)
        {
            return;
        }

        var invalidMoves = SagaPool.possibleMoveLists.Get();
        var existingMoves = SagaPool.possibleMoveLists.Get();

        // Works on a pooled copy so the stored array is replaced only once, at the end.
        existingMoves.AddRange(_core.possibleMoves.moves);

        foreach (var e in entities)
        {
            if (e.hasActiveArea)
            {
                foreach (var move in existingMoves)
                {
                    for (int i = 0; i < move.matchedEntities.Length; i++)
                    {
                        var matchedEntity = move.matchedEntities[i];
                        if (!matchedEntity.hasGridPosition ||
                            !e.activeArea.IsInActiveArea(matchedEntity.gridPosition.position))
                        {
                            invalidMoves.Add(move);
                            break;
                        }
                    }
                }
            }
            else if (e.hasBoardContext)
            {
                foreach (var move in existingMoves)
                {
                    if (e == move.otherSwappedEntity)
                    {
                        invalidMoves.Add(move);
                        continue;
                    }

                    // A move can be listed more than once when the entity appears in it several
                    // times; removing an already removed move finds nothing, so duplicates do no
                    // harm.
                    for (int i = 0; i < move.matchedEntities.Length; ++i)
                    {
                        // compared on instance level because gems
                        // still return same position when destroyed
                        if (e == move.matchedEntities[i])
                        {
                            invalidMoves.Add(move);
                            continue;
                        }
                    }
                }
            }
            else if (e.GetComponents().Length == 0)
            {
                // Entities with no components are handled like board entities; an entity matching
                // none of the three cases changes nothing.
                for (int j = 0; j < existingMoves.Count; ++j)
                {
                    var move = existingMoves[j];
                    if (move.otherSwappedEntity == e)
                    {
                        invalidMoves.Add(move);
                        continue;
                    }

                    for (int i = 0; i < move.matchedEntities.Length; ++i)
                    {
                        var entity = move.matchedEntities[i];

                        // compared on instance level because gems
                        // still return same position when destroyed
                        if (entity == e)
                        {
                            invalidMoves.Add(move);
                            continue;
                        }
                    }
                }
            }
        }

        foreach (var move in invalidMoves)
        {
            existingMoves.Remove(move);
        }

        _core.ReplacePossibleMoves(existingMoves.ToArray());

        SagaPool.possibleMoveLists.Push(invalidMoves);
        SagaPool.possibleMoveLists.Push(existingMoves);
    }
}
