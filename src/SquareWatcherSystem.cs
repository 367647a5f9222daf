/*
 * Finds 2×2 blocks of same-colored pieces and adds them as square matches to the pool's preshaped
 * matches. Execute runs for colored entities whose board context is set or that are damaged,
 * skipping matchable-disabled ones. GetSquare checks the block formed by the entity and three of
 * its board-context neighbours. A block it finds becomes a Square ShapedMatch centred either on
 * the entity or on a swapped cell inside the block. SubmitSquareMatch then merges it into
 * PreshapedMatches, which SquareMatchFilterSystem triggers on.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Entitas.CodeGenerator;

public class SquareWatcherSystem : ISetPool, IMultiReactiveSystem, IEnsureComponents, IExcludeComponents
{
    private Pool _core;


    public TriggerOnEvent[] triggers { get {
            return new[] {
                    CoreMatcher.BoardContext.OnEntityAdded(),
                    CoreMatcher.Damaged.OnEntityAdded()
            };
        }
    }

    public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.ColorId, CoreMatcher.BoardContext); }}
    public IMatcher excludeComponents { get { return CoreMatcher.MatchableDisabled; }}

    public void SetPool(Pool pool)
    {
        _core = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            Entity[] squareEntities = GetSquare(e, MatchOrientation.Horizontal);

            if (squareEntities == null) continue;
 
            var intersections = SagaPool.partialMatchIntersectionsLists.Get();

            intersections.Add(MatchIntersection.FromEntity(e));

            // squareEntities[0] is the triggering entity, so its cell is the default center. When
            // player input exists, the first square cell in array order that stands on input.to or
            // input.from becomes the center instead; for each cell, to is checked before from.
            IntVector2 center = squareEntities[0].gridPosition.position;
            if (_core.hasInput)
            {
                for (int i = 0; i < squareEntities.Length; i++)
                {
                    var squareEntity = squareEntities[i];
                    if (!squareEntity.hasGridPosition) continue;
                    if (squareEntity.gridPosition.position == _core.input.to)
                    {
                        center = _core.input.to;
                        break;
                    }

                    if (squareEntities[i].gridPosition.position == _core.input.from)
                    {
                        center = _core.input.from;
                        break;
                    }
                }
            }
            SubmitSquareMatch(
                new ShapedMatch(0, ShapedMatchType.Square,
                                new MatchIntersection(center, true),
                                squareEntities)
            );


        }
    }

    private enum MatchOrientation
    {
        Vertical,
        Horizontal
    }

    private Entity[] GetSquare(Entity e, MatchOrientation orientation)
    {
        // In the array built by TrackBoardContextSystem.GetNeighbours, index 0 is one step up, 2
        // one step left and 4 left plus up, so together with the entity they cover a 2×2 block.
        const int n1 = 0;
        const int n2 = 4;
        const int n3 = 2;

        Entity lookupRight = e.boardContext.neighbours[n1];
        Entity lookupLeft = e.boardContext.neighbours[n2];
        Entity lookupUpper = e.boardContext.neighbours[n3];

        // All three neighbours must exist, be usable for matching and have a color. All four cells
        // must lie in the active area, and all four colors must equal the entity's.
        if(NeighboursCanBeMatched(lookupRight,lookupLeft,lookupUpper) && 
            AllInActiveArea(e, lookupRight, lookupLeft, lookupUpper) &&
            e.colorId.value == lookupRight.colorId.value &&
            e.colorId.value == lookupLeft.colorId.value &&
            e.colorId.value == lookupUpper.colorId.value)
        {
            return new[] { e, lookupRight, lookupLeft, lookupUpper };
        }

        return null;
    }

    private bool NeighboursCanBeMatched(Entity n1, Entity n2, Entity n3)
    {
        return 
               n1 != null && n2 != null && n3 != null && 
               !n1.flagDestroy && !n2.flagDestroy && !n3.flagDestroy &&
               !n1.hasMatchableDisabled && !n2.hasMatchableDisabled && !n3.hasMatchableDisabled &&
               (n1.hasColorId && n2.hasColorId && n3.hasColorId);
    }

    private bool AllInActiveArea(Entity e, Entity n1, Entity n2, Entity n3)
    {
        return e.hasGridPosition && ActiveAreaExtensions.IsInActiveArea(_core.activeArea, e.gridPosition.position) &&
               n1.hasGridPosition && ActiveAreaExtensions.IsInActiveArea(_core.activeArea, n1.gridPosition.position) &&
               n2.hasGridPosition && ActiveAreaExtensions.IsInActiveArea(_core.activeArea, n2.gridPosition.position) &&
               n3.hasGridPosition && ActiveAreaExtensions.IsInActiveArea(_core.activeArea, n3.gridPosition.position);
    }

    private void SubmitSquareMatch(ShapedMatch squareMatch)
    {
        List<ShapedMatch> matches = SagaPool.shapedMatchLists.Get();
        if (_core.hasPreshapedMatches)
        {
            matches.AddRange(_core.preshapedMatches.matches);
        }
        // Only an existing square blocks the new one; overlapping regular matches stay alongside
        // it for SquareMatchFilterSystem to resolve. Each submission reads the current
        // PreshapedMatches, so squares found earlier in the same Execute are already in the list.
        if (!IntersectsWithOtherSquares(squareMatch, matches))
        {
            matches.Add(squareMatch);
        }

        _core.ReplacePreshapedMatches(matches.ToArray());
        SagaPool.shapedMatchLists.Push(matches);
    }

    private bool IntersectsWithOtherSquares(ShapedMatch squareMatch, List<ShapedMatch> otherMatches)
    {
        for (int i = 0; i < otherMatches.Count; i++)
        {
            var otherMatch = otherMatches[i];
            if(otherMatch.type != ShapedMatchType.Square) continue;
            if (squareMatch.Intersects(otherMatch))
            {
                return true;
            }
        }
        return false;
    }
}
