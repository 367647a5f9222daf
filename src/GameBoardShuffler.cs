/*
 * Rearranges the board when it holds unwanted matches or too few possible moves. Shuffle first
 * checks whether a shuffle is needed and can work, then CreatePossibleMoves repeatedly swaps
 * pieces or recolors matched random gems and rebuilds the grid until no regular or square match
 * remains and enough moves lie in the active area. If the requested move count is not reached it
 * retries for a single move, then queues shuffle animations or snaps views into place.
 * Initial-board shuffles cover the whole board and only touch random gems; later shuffles stay
 * inside the active area.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Alsanor.Services.ErrorAnalytics;

public class GameBoardShuffler
{
    /// <summary>
    /// NoNeedToShuffle means no piece was moved; OnlyOnePossibleMove means only the single-move
    /// fallback succeeded; OutOfTries means the retry budget ran out.
    /// </summary>
    public enum ShuffleResult { NoNeedToShuffle, Impossible, Success, OnlyOnePossibleMove, OutOfTries }

    public GameBoardShuffler() { }

    public virtual ShuffleResult Shuffle(Pool pool, int minPossibleMoves = 1, bool isInitialBoardShuffle = false, bool trackShuffling = false)
    {
        IMatcher topGridMatcher;
        // On the initial shuffle, random gems that are shuffleable or color blobs are candidates;
        // later only shuffleable pieces are, and companion gems never are.
        if (isInitialBoardShuffle)
        {
            topGridMatcher = Matcher.AllOf(CoreMatcher.RandomGem)
                .AnyOf(CoreMatcher.Shuffleable, CoreMatcher.ColorBlob)
                .NoneOf(CoreMatcher.CompanionGem);
        }
        else
        {
            topGridMatcher = Matcher.AllOf(CoreMatcher.Shuffleable)
                .NoneOf(CoreMatcher.CompanionGem);
        }

        // Every grid-positioned piece except destroyed ones, bandits and oil; the match grid is
        // rebuilt from these on each attempt.
        var allEntities = pool.GetEntities(Matcher.AllOf(CoreMatcher.GridPosition).NoneOf(CoreMatcher.Destroy, CoreMatcher.Bandit, CoreMatcher.Oil));
        // Only the topmost piece of each cell becomes a swap candidate.
        Entity[] topGemEntitiesOnBoard = Grid.CreateGridForEntireBoard(pool.GetEntities(CoreMatcher.GridPosition), pool.level.instance, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier).GetTopGrid(topGridMatcher).ToArray();

        if (!isInitialBoardShuffle)
        {
            // Initial shuffle must replace all things that can be shuffled regardless the active area
            topGemEntitiesOnBoard = topGemEntitiesOnBoard.InActiveArea(pool.activeArea);
            allEntities = allEntities.InActiveArea(pool.activeArea);
        }

        // Returns before any breadcrumb or change when the board is already acceptable.
        if (!NeedsToShuffle(pool, minPossibleMoves, isInitialBoardShuffle, allEntities))
        {
            return ShuffleResult.NoNeedToShuffle;
        }

        ErrorAnalytics.AddBreadcrumb("Shuffle");

        // Only the initial shuffle can come back Impossible.
        if (!CouldShufflingSucceed(pool, isInitialBoardShuffle))
        {
            return ShuffleResult.Impossible;
        }

        // The first run aims for minPossibleMoves within a budget of 100 passes.
        var result = CreatePossibleMoves(pool, minPossibleMoves, isInitialBoardShuffle, 100, topGemEntitiesOnBoard, allEntities);

        // Example: minPossibleMoves 3 fails within the budget; the second run starts from the
        // already shuffled board, needs only 1 move, and a success or an already met target is
        // reported as OnlyOnePossibleMove, while a second failure keeps OutOfTries.
        if (result == ShuffleResult.OutOfTries && minPossibleMoves > 1)
        {
            result = CreatePossibleMoves(pool, 1, isInitialBoardShuffle, 100, topGemEntitiesOnBoard, allEntities);
            if (result == ShuffleResult.Success || result == ShuffleResult.NoNeedToShuffle)
            {
                result = ShuffleResult.OnlyOnePossibleMove;
            }
        }

        if (result == ShuffleResult.NoNeedToShuffle)
        {
            return result;
        }

        // Every result except NoNeedToShuffle reaches here, OutOfTries included, so moved pieces
        // get their animations and the shuffle is tracked when requested.
        CreateShuffleAnimations(pool, topGemEntitiesOnBoard, isInitialBoardShuffle);
        TrackShuffling(trackShuffling);
        return result;
    }

    private static bool NeedsToShuffle(Pool pool, int minPossibleMoves, bool isInitialBoardShuffle, Entity[] allEntities)
    {
        var possibleMovesSystemHasRun = pool.hasPossibleMoves && (pool.possibleMoves.moves.Length > 0);
        var shapedMatchesSystemHasRun = pool.hasShapedMatches && (pool.shapedMatches.matches.Length > 0);

        // A shuffle is needed when the initial board already has shaped matches, or, in any mode,
        // when fewer moves than minPossibleMoves lie fully inside the active area.
        var needToShuffleInitialBoard = isInitialBoardShuffle && shapedMatchesSystemHasRun;
        var notEnoughMovesAvailableInActiveArea = NumMovesInActiveArea(pool, pool.possibleMoves.moves) < minPossibleMoves;
        return needToShuffleInitialBoard || notEnoughMovesAvailableInActiveArea;

    }

    private static int NumMovesInActiveArea(Pool pool, PossibleMove[] possibleMoves)
    {
        var numMovesInActiveArea = 0;
        foreach (var move in possibleMoves)
        {
            if (IsMoveInActiveArea(pool, move))
            {
                numMovesInActiveArea++;
            }
        }
        return numMovesInActiveArea;
    }

    private static bool IsMoveInActiveArea(Pool pool, PossibleMove move)
    {
        // A move counts only if every matched entity and both its from and to cells are in the
        // active area; the first cell outside ends the check.
        for (var i = 0; i < move.matchedEntities.Length; i++)
        {
            var entity = move.matchedEntities[i]; 
            if (!pool.activeArea.IsInActiveArea(entity.gridPosition.position))
            {
                return false;
            }
        }
        if (!pool.activeArea.IsInActiveArea(move.from) || !pool.activeArea.IsInActiveArea(move.to))
        {
            return false;
        }
        return true;
    }

    private static ShuffleResult CreatePossibleMoves(Pool pool, int minPossibleMoves, bool isInitialBoardShuffle, int maxIterations, Entity[] shuffleables, Entity[] all)
    {
        var tries = maxIterations;
        var level = pool.level.instance;
        var activeArea = pool.activeArea;
        var grid = CreateGrid(isInitialBoardShuffle, all, level, activeArea);
        var regularMatches = GemMatcher.FindRegularMatches(pool, grid);
        var squareMatches = GemMatcher.FindSquareMatches(pool, grid);

        // Stays NoNeedToShuffle when the board already has no match and enough moves, in which
        // case nothing is changed.
        var result = ShuffleResult.NoNeedToShuffle;
        var possibleMoves = PossibleMoveFinder.FindPossibleMoves(pool);
        var numberOfMovesInActiveArea = NumMovesInActiveArea(pool, possibleMoves);

        var matches = new List<RegularMatch>();
        matches.AddRange(regularMatches);
        matches.AddRange(squareMatches);
        while (matches.Count > 0 || numberOfMovesInActiveArea < minPossibleMoves)
        {
            result = ShuffleResult.Success;
            tries--;
            // With maxIterations 100 the board is rearranged at most 99 times: tries reaches 0 on
            // the 100th pass, which returns OutOfTries before touching the board.
            if (tries <= 0)
            {
                result = ShuffleResult.OutOfTries;
                break;
            }

            // On the initial shuffle, existing matches are broken by recoloring; otherwise,
            // including an initial board with no match but too few moves, pieces are swapped,
            // random gems only on the initial shuffle.
            if (isInitialBoardShuffle && matches.Count > 0)
            {
                ExchangeColors(matches.ToArray(), level.colorWeights);
            }
            else
            {
                ShuffleEverything(shuffleables, isInitialBoardShuffle);
            }

            // Grid, matches and possible moves are rebuilt after every change because the loop
            // condition reads them.
            grid = CreateGrid(isInitialBoardShuffle, all, level, activeArea);
            regularMatches = GemMatcher.FindRegularMatches(pool, grid);
            squareMatches = GemMatcher.FindSquareMatches(pool, grid);
            possibleMoves = PossibleMoveFinder.FindPossibleMoves(pool);
            numberOfMovesInActiveArea = NumMovesInActiveArea(pool, possibleMoves);

            matches.Clear();
            matches.AddRange(regularMatches);
            matches.AddRange(squareMatches);
        }
        return result;
    }

    private static FlatGrid CreateGrid(bool forEntireBoard, Entity[] entities, Level level, ActiveAreaComponent activeArea)
    {
        // Initial shuffles consider the entire board, later ones only the active area; destroyed
        // pieces and base cell modifiers stay out of the grid.
        var fullGrid = forEntireBoard
            ? Grid.CreateGridForEntireBoard(entities, level, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
            : Grid.CreateGridForActiveArea(entities, level, activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier);
        // Only pieces with a ColorId enter the base grid, so colorless pieces take no part in the
        // match search.
        return fullGrid.GetBaseGrid(Matcher.AllOf(CoreMatcher.ColorId));
    }

    private static void CreateShuffleAnimations(Pool pool, Entity[] shuffleables, bool instant)
    {
        foreach (var e in shuffleables)
        {
            // Non-instant shuffles queue a ShuffleAnimation toward the piece's new grid position;
            // instant ones move the view straight to (x, y, 0). Pieces without a view controller
            // are skipped.
            if (e.hasPieceViewController && !instant)
            {
                var gridPosition = new IntVector2(e.gridPosition.position.x, e.gridPosition.position.y);
                var anim = new ShuffleAnimation(gridPosition, e.pieceViewController.viewController);
                pool.QueueAnimation(anim);
            }
            else if (e.hasPieceViewController)
            {
                if (instant)
                {
                    var gridPosition = new IntVector2(e.gridPosition.position.x, e.gridPosition.position.y);
                    e.pieceViewController.viewController.gameObject.transform.position = new Vector3(gridPosition.x, gridPosition.y, 0);
                }
            }
        }
    }

    private static void TrackShuffling(bool shouldTrackShuffling)
    {
        if (shouldTrackShuffling)
        {
            Tracker.instance.CoreData().TrackShuffle();
        }
    }

    private static bool CouldShufflingSucceed(Pool pool, bool isInitialBoardShuffle)
    {
        // An initial shuffle never moves or recolors non-random pieces, so a match among them
        // cannot be removed and the shuffle is reported Impossible.
        if (isInitialBoardShuffle && NonRandomGemsHaveMatches(pool))
        {
            return false;
        }

        return true;
    }

    private static bool NonRandomGemsHaveMatches(Pool pool)
    {
        // Builds a grid of only non-random shuffleable or color blob pieces and checks it for
        // matches.
        var nonRandomShuffleables = pool.GetEntities(Matcher.AllOf(CoreMatcher.GridPosition)
            .AnyOf(CoreMatcher.Shuffleable, CoreMatcher.ColorBlob)
            .NoneOf(CoreMatcher.RandomGem));

        var grid = Grid.CreateGridForEntireBoard(nonRandomShuffleables, pool.level.instance, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
            .GetTopGrid(Matcher.AnyOf(CoreMatcher.Shuffleable, CoreMatcher.ColorBlob));

        var matches = GemMatcher.FindMatches(pool, grid);
        return matches.Length > 0;
    }

    private static void ShuffleEverything(Entity[] shuffleables, bool shuffleRandomGemsOnly)
    {
        // An empty array returns at once, since no random partner can be drawn from it.
        if (shuffleables.Length == 0) { return; }

        foreach (var entity in shuffleables)
        {
            // Each eligible piece swaps with a random eligible partner, possibly itself, and
            // pieces already moved in this pass can move again. Color blobs lacking Shuffleable
            // fail CanBeShuffled and are never swapped.
            if (!CanBeShuffled(entity, shuffleRandomGemsOnly)) { continue; }

            var exchangeEntity = FindEntityToSwapWith(shuffleables, shuffleRandomGemsOnly);
            if (exchangeEntity == null) { continue; }
            SwapEntities(entity, exchangeEntity);
        }
    }

    private static Entity FindEntityToSwapWith(Entity[] allShuffleables, bool shuffleRandomGemsOnly)
    {
        var numTries = 100;
        Entity result = null;
        // Makes up to 100 random picks; starting from null forces at least one. If every pick is
        // ineligible, null is returned and the caller leaves that piece in place.
        while (numTries > 0 && !CanBeShuffled(result, shuffleRandomGemsOnly))
        {
            result = allShuffleables[GameRandom.core.RandomInt(0, allShuffleables.Length)];
            numTries--;
        }
        return CanBeShuffled(result, shuffleRandomGemsOnly) ? result : null;
    }

    private static void SwapEntities(Entity e, Entity other)
    {
        // Both positions are read before either is replaced, so the two pieces trade cells
        // exactly.
        var position = e.gridPosition.position;
        var otherPosition = other.gridPosition.position;
        e.ReplaceGridPosition(otherPosition);
        other.ReplaceGridPosition(position);
    }

    private static bool CanBeShuffled(Entity e, bool shuffleRandomGemsOnly)
    {
        // Rejects null, pieces that are not Shuffleable or have a companion gem, and, when only
        // random gems may move, non-random pieces.
        if (e == null)
        {
            return false;
        }
        if (!e.CanBeShuffled())
        {
            return false;
        }
        if (shuffleRandomGemsOnly && !e.isRandomGem)
        {
            return false;
        }
        return true;
    }

    private static void ExchangeColors(RegularMatch[] matches, Weights colorWeights)
    {
        foreach (var match in matches)
        {
            if (match.entities.Length > 0)
            {
                // The new color differs from the first matched entity's color and goes to one
                // eligible entity per match; CreatePossibleMoves checks again afterwards, so a
                // match that survives is handled on a later pass.
                var originalColor = match.entities[0].colorId.value;
                var exchangeColor = GetAlternativeColor(originalColor, colorWeights);
                var firstValid = FindFirstValidEntityForColorChange(match.entities);
                // A match with no random gem that is shuffleable or a color blob is left
                // unchanged.
                if (firstValid == null)
                {
                    continue;
                }

                firstValid.ReplaceColorId(exchangeColor);
                // Propagate color change to view controller info
                if (firstValid.hasPieceViewControllerInfo && firstValid.pieceViewControllerInfo.info is GemViewControllerInfo)
                {
                    var gemViewInfo = (GemViewControllerInfo)firstValid.pieceViewControllerInfo.info;
                    gemViewInfo.SetColorId(exchangeColor);
                }
            }
        }
    }

    private static Entity FindFirstValidEntityForColorChange(Entity[] entities)
    {
        Entity firstValid = null;
        for (var i = 0; i < entities.Length; i++)
        {
            firstValid = entities[i];
            // An entity qualifies when it is a random gem and also shuffleable or a color blob;
            // null if none does.
            if (firstValid.isRandomGem)
            {
                if (firstValid.isShuffleable || firstValid.isColorBlob)
                {
                    return firstValid;
                }
            }
        }
        return null;
    }

    private static int GetAlternativeColor(int color, Weights colorWeights)
    {
        // Color ids are weight indices: with weights {0, 2, 1, 3} and color 1, the candidates are
        // 2 and 3, and one is picked with equal chance regardless of weight.
        var possibleColors = new List<int>();
        var weightsArray = colorWeights.weights;
        for (var i = 0; i < weightsArray.Length; i++)
        {
            if (weightsArray[i] > 0 && i != color)
            {
                possibleColors.AddIfNotAlreadyPresent(i);
            }
        }

        if (possibleColors.Count == 0)
        {
            // With no other color of positive weight the same color comes back, and the match
            // stays for the next pass.
            return color;
        }

        var valuesArray = possibleColors.ToArray();
        var result = valuesArray[GameRandom.core.RandomInt(0, valuesArray.Length)];
        return result;
    }
}
