/*
 * Builds a fresh list of every swap between two adjacent gems on the active area that would form a
 * shaped match or combine special gems. FindPossibleMoves makes one grid filtered to entities that
 * are Swappable and lack SwappableDisabled, then runs two passes over it: first each cell with its
 * right neighbour, then each cell with the cell one step up in y. In each pass FindMoves
 * trial-swaps the pair inside a separate matcher grid, asks GemMatcher for shaped matches and
 * swaps back. FindSwapCombinations checks pairs of super, companion and colour-remover gems
 * without running the matcher. Both passes append to one list, which is returned as an array.
 */
using System;
using System.Collections.Generic;
using Entitas;

public static class PossibleMoveFinder
{
    public static PossibleMove[] FindPossibleMoves(Pool pool)
    {
        var flatGrid = Grid.CreateGridForActiveArea(
            pool.GetEntities(CoreMatcher.GridPosition),
            pool.level.instance,
            pool.activeArea,
            GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier
        ).GetTopGrid(
            Matcher.AllOf(CoreMatcher.Swappable).NoneOf(CoreMatcher.SwappableDisabled)
        );

        var possibleMoves = new List<PossibleMove>();

        // find horizontal moves and super gem swaps
        Func<IntVector2, IntVector2> nextPositionFunc1;
        // Each pass looks only forward, so every adjacent pair is examined once per direction,
        // from its left or lower cell; for example global (2,3) is paired with (3,3) in this pass
        // and with (2,4) in the vertical one.
        nextPositionFunc1 = (pos) => { return pos + IntVector2.right; };
        FindMoves(pool, nextPositionFunc1, flatGrid, possibleMoves);

        FindSwapCombinations(nextPositionFunc1, flatGrid, possibleMoves); // super gem swaps

        // find vertical moves and super gem swaps
        Func<IntVector2, IntVector2> nextPositionFunc2;
        nextPositionFunc2 = (pos) => { return pos + new IntVector2(0, 1); };
        FindMoves(pool, nextPositionFunc2, flatGrid, possibleMoves);

        FindSwapCombinations(nextPositionFunc2, flatGrid, possibleMoves); // super gem swaps

        return possibleMoves.ToArray();
    }

    #region FindSuperGemSwaps

    /// <summary>
    /// Only super gems and companion gems can start a combination check, and a null cell never
    /// does.
    /// </summary>
    static bool IsPossibleCombinationGem(Entity e)
    {
        return e != null && (e.hasSuperGem || e.hasCompanionGem);
    }

    // super gems and 5-matches can be combined
    static void FindSwapCombinations(Func<IntVector2, IntVector2> getNextPosition, FlatGrid flatGrid,
        List<PossibleMove> possibleMoves)
    {
        // On the last column or row the next position lies outside the active area, so the partner
        // stays null and no move is produced.
        var height = flatGrid.grid.Height;
        var width = flatGrid.grid.Width;

        for (int i = 0; i < height; i++)
        {
            for (int n = 0; n < width; n++)
            {
                var localPos = flatGrid.grid.CreateLocalPositionUnsafe(n, i);
                var entity = flatGrid[localPos];

                Entity nextEntity = null;

                var globalPos = flatGrid.grid.LocalToGlobal(localPos);
                var nextGlobalPosition = getNextPosition(globalPos);

                if (flatGrid.grid.IsInActiveArea(nextGlobalPosition))
                {
                    var nextLocalPos = flatGrid.grid.GlobalToLocalUnsafe(nextGlobalPosition);
                    nextEntity = flatGrid[nextLocalPos];
                }

                Entity combinationGem = null;
                Entity other = null;

                // The current cell takes precedence as combinationGem, and the move always starts
                // at that gem; a plain gem at (2,3) left of a super gem at (3,3) gives a move from
                // (3,3) to (2,3).
                if (IsPossibleCombinationGem(entity))
                {
                    combinationGem = entity;
                    other = nextEntity;
                }
                else if (IsPossibleCombinationGem(nextEntity))
                {
                    combinationGem = nextEntity;
                    other = entity;
                }

                if (combinationGem != null && other != null)
                {
                    // Qualifying pairs are two super gems, a colour remover with a coloured entity
                    // in either order, two companion gems, or a companion gem with a super gem; a
                    // super gem beside a plain gem adds nothing here.
                    var cancombineTwoRocks = combinationGem.hasSuperGem && other.hasSuperGem;
                    var canCombineRemoverWithLead =
                        (combinationGem.isColorRemover && other.hasColorId) ||
                        (combinationGem.hasColorId && other.isColorRemover);
                    var cancombineTwoCompanions = combinationGem.hasCompanionGem && other.hasCompanionGem;
                    var cancombineTwoCompanions2 = combinationGem.hasCompanionGem && other.hasSuperGem ||
                        combinationGem.hasSuperGem && other.hasCompanionGem;

                    if (cancombineTwoRocks || canCombineRemoverWithLead ||
                        cancombineTwoCompanions || cancombineTwoCompanions2)
                    {
                        var posA = combinationGem.gridPosition.position;
                        var posB = other.gridPosition.position;
                        var matchingEntities = new Entity[] { combinationGem, other };

                        AppendMove(possibleMoves, posA, posB, matchingEntities, combinationGem, other);
                    }
                }
            }
        }
    }

    static void AppendMove(List<PossibleMove> possibleMoves, IntVector2 globalFrom, IntVector2 globalTo,
        Entity[] matchedEntities, Entity swappedEntity, Entity otherSwappedEntity)
    {
        possibleMoves.Add(
            new PossibleMove(
                globalFrom,
                globalTo,
                matchedEntities,
                swappedEntity,
                otherSwappedEntity
            )
        );
    }

    #endregion

    #region FindMoves

    static void FindMoves(Pool pool, Func<IntVector2, IntVector2> getNextPosition, FlatGrid flatGrid,
        List<PossibleMove> possibleMoves)
    {
        var activeWidth = flatGrid.grid.Width;
        var activeHeight = flatGrid.grid.Height;

        // The matcher grid is built once per pass and mutated by every trial swap, so each swap
        // must be undone before the next cell, or later trials would see earlier swaps still
        // applied.
        var mergedFlatGrid = GemMatcher.FlatGridForGemMatcher(pool);

        var matchesList = new List<RegularMatch>();
        var shapedMatches = new List<ShapedMatch>();

        for (int i = 0; i < activeHeight; i++)
        {
            for (int n = 0; n < activeWidth; n++)
            {
                var localPos = flatGrid.grid.CreateLocalPositionUnsafe(n, i);
                var globalPosFrom = flatGrid.grid.LocalToGlobal(localPos);

                var globalPosTo = getNextPosition(globalPosFrom);

                var entityFrom = flatGrid[localPos];
                Entity entityTo = null;

                // GlobalToLocal has no value when the neighbour falls outside this grid, which
                // leaves entityTo null and skips the cell.
                var localPosTo = flatGrid.grid.GlobalToLocal(globalPosTo);

                if (localPosTo.HasValue)
                {
                    entityTo = flatGrid[localPosTo.Value];
                }

                if (entityFrom != null && entityTo != null
                    && IsSwappable(entityFrom, localPos, flatGrid)
                    && IsSwappable(entityTo, localPosTo.Value, flatGrid))
                {
                    // try a swap
                    SilentSwap(entityFrom, entityTo, localPos, localPosTo.Value, mergedFlatGrid);

                    // run the matcher on the swapped grid
                    matchesList.Clear();
                    shapedMatches.Clear();
                    // The matcher scans the whole swapped grid; regular matches in matchesList are
                    // discarded and only shaped matches decide whether the swap counts.
                    GemMatcher.FindMatches(pool, matchesList, shapedMatches, mergedFlatGrid);

                    if (shapedMatches.Count > 0)
                    {
                        // Entities of all reported shaped matches are concatenated without
                        // removing duplicates, and the move keeps the positions from before the
                        // swap.
                        var entityList = new List<Entity>();
                        foreach (var shapedMatch in shapedMatches)
                        {
                            entityList.AddRange(shapedMatch.entities);
                        }

                        possibleMoves.Add(new PossibleMove(globalPosFrom, globalPosTo, entityList.ToArray(),
                            entityFrom, entityTo));
                    }

                    // undo swap for next validation
                    SilentSwap(entityFrom, entityTo, localPosTo.Value,
                        flatGrid.grid.CreateLocalPositionUnsafe(n, i), mergedFlatGrid);
                }
            }
        }
    }

    /// <summary>
    /// Only the entity's swappable flag decides; the position and grid parameters are not read.
    /// </summary>
    static bool IsSwappable(Entity e, LocalPosition position, FlatGrid flatGrid)
    {
        return e.isSwappable;
    }

    /// <summary>
    /// Each entity's gridPosition field is overwritten in place with the other's global position
    /// instead of replacing the component, and grid cells are swapped only when both positions map
    /// into that grid. Calling it again with from and to reversed restores both positions and
    /// cells, which is how FindMoves undoes a trial.
    /// </summary>
    static void SilentSwap(Entity e1, Entity e2, LocalPosition from, LocalPosition to, FlatGrid flatGrid)
    {
        var fromGlobal = flatGrid.grid.LocalToGlobal(from);
        var toGlobal = flatGrid.grid.LocalToGlobal(to);

        e2.gridPosition.position = fromGlobal;
        e1.gridPosition.position = toGlobal;

        var localFrom = flatGrid.grid.GlobalToLocal(fromGlobal);
        var localTo = flatGrid.grid.GlobalToLocal(toGlobal);

        if (localFrom.HasValue && localTo.HasValue)
        {
            flatGrid.SwapInGrid(localFrom.Value, localTo.Value);
        }
    }

    #endregion
}
