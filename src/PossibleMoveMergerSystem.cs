/*
 * Turns PartialPossibleMove entities into finished entries on the pool's possible-moves list. When
 * such entities are added, Execute merges pairs whose partial moves combine, puts each merged
 * result back as a new partial-move entity and flags the inputs for destruction, repeating until
 * the group is empty or the depth limit is hit. Partials that merge with nothing become finished
 * moves. These are joined with the pool's earlier moves, dropping any earlier move that covers the
 * same two cells. SetPool must run first, since it creates the group and seeds an empty move list.
 */
using Entitas;

public class PossibleMoveMergerSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    Pool _core;
    Group _partialPossibleMoves;

    #region IReactiveSystem implementation

    public TriggerOnEvent trigger
    {
        get
        {
            return CoreMatcher.PartialPossibleMove.OnEntityAdded();
        }
    }

    public IMatcher ensureComponents
    {
        get
        {
            return Matcher.AllOf(CoreMatcher.PartialPossibleMove);
        }
    }

    #endregion

    public void SetPool(Pool pool)
    {
        _core = pool;
        _partialPossibleMoves = _core.GetGroup(Matcher.AllOf(CoreMatcher.PartialPossibleMove).NoneOf(CoreMatcher.Destroy));

        _core.ReplacePossibleMoves(new PossibleMove[0]);
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        // ReplacePossibleMoves receives a copy made by ToArray, so returning the pooled list
        // afterwards leaves the stored moves untouched.
        var possibleMoves = SagaPool.possibleMoveLists.Get();

        MergePartialPossibleMoves(entities.ToArray(), possibleMoves, 0);
        SubmitPossibleMoves(possibleMoves);

        SagaPool.possibleMoveLists.Push(possibleMoves);
    }

    void MergePartialPossibleMoves(Entity[] entities, System.Collections.Generic.List<PossibleMove> completedPossibleMoves, int recCount)
    {
        // Caps recursion at 1001 levels so merges that keep producing new partials cannot recurse
        // without end.
        if (recCount > 1000)
            return;

        for (int i = 0, il = entities.Length; i < il; ++i)
        {
            var e = entities[i];

            if (e.flagDestroy)
                continue;

            bool merged = false;
            foreach (var other in entities)
            {
                if (e == other)
                    continue;

                var ppm = e.partialPossibleMove;
                var otherPpm = other.partialPossibleMove;

                // MergeWith yields null when two partials cannot be joined; the first partner that
                // joins ends the search, and the merged result is handled in the next recursion
                // round.
                var newPpm = ppm.MergeWith(otherPpm);

                if (newPpm != null)
                {
                    _core.CreateEntity().AddPartialPossibleMove(
                        newPpm.from,
                        newPpm.to,
                        newPpm.swappedEntity,
                        newPpm.otherSwappedEntity,
                        newPpm.matchedEntities
                    );

                    other.flagDestroy = true;
                    merged = true;
                    break;
                }
            }

            if (!merged)
            {
                completedPossibleMoves.Add(
                    new PossibleMove(
                        e.partialPossibleMove.from,
                        e.partialPossibleMove.to,
                        e.partialPossibleMove.matchedEntities,
                        e.partialPossibleMove.swappedEntity,
                        e.partialPossibleMove.otherSwappedEntity
                    )
                );
            }

            // Each processed entity is flagged whether it merged or not, so it is not turned into
            // a move again.
            e.flagDestroy = true;
        }

        // Newly merged entities carry PartialPossibleMove without Destroy, keeping the group
        // non-empty for a further pass.
        if (_partialPossibleMoves.count > 0)
        {
            MergePartialPossibleMoves(_partialPossibleMoves.GetEntities(), completedPossibleMoves, recCount + 1);
        }
    }

    void SubmitPossibleMoves(System.Collections.Generic.List<PossibleMove> possibleMoves)
    {
        if (_core.hasPossibleMoves)
        {
            AddUniqueMoves(possibleMoves, _core.possibleMoves.moves);
        }

        _core.ReplacePossibleMoves(possibleMoves.ToArray());
    }

    #region Resubmit moves

    void AddUniqueMoves(System.Collections.Generic.List<PossibleMove> newMoves, PossibleMove[] existingMoves)
    {
        for (int i = 0; i < existingMoves.Length; i++)
        {
            var existingMove = existingMoves[i];
            var insertNew = true;

            for (int n = 0; n < newMoves.Count; n++)
            {
                var newMove = newMoves[n];
                // Two moves are the same if they join the same two cells in either direction; an
                // existing (2,1)->(1,1) is dropped when a new (1,1)->(2,1) is present.
                if ((newMove.from == existingMove.from && newMove.to == existingMove.to) ||
                    (newMove.from == existingMove.to && newMove.to == existingMove.from))
                {
                    insertNew = false;
                    break;
                }
            }

            if (insertNew)
            {
                newMoves.Add(existingMove);
            }
        }
    }

    #endregion
}
