/*
 * Playing the first level's board through the game's own input (the core pool's Input, as a replay
 * gives it): a swap that makes a match clears the matched gems, the board refills and the move is
 * counted, move after move, and the moves score; a swap that makes no match is swapped back and
 * costs no move. A companion's first attack waits at its target until the player taps the mask, and
 * the level then ends cleanly; on level 3 the possible moves kept move by move hold the swaps with a
 * bring-down piece, and a caged gem can't be swiped. A level with nothing to collect shows no
 * objective panel in its HUD.
 */
using System.Linq;
using Entitas;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PlayTests
{
    static void StartLevel()
    {
        GameStart.Start(GameStart.NewSaveFolder());
        WaitForInput();
    }

    static void WaitForInput()
    {
        GameStart.RunUntil(() => Pools.core.hasGameOver || Pools.core.hasState && Pools.core.state.value == State.WaitForInput && !Pools.core.isAnimating, 3000);
    }

    static void Swap(IntVector2 from, IntVector2 to)
    {
        Pools.core.SetInput(from, to);
        EngineLoop.RunFrame();
        WaitForInput();
    }

    static Entity GemAt(IntVector2 position)
    {
        return Pools.core.GetEntities(CoreMatcher.Gem).Single(e => e.gridPosition.position == position);
    }

    static void AssertBoardFull()
    {
        var level = Pools.core.level.instance;
        var cells = Pools.core.GetEntities(Matcher.AllOf(CoreMatcher.DefinitionSymbol, CoreMatcher.GridPosition))
            .Where(e => e.definitionSymbol.definitionLayer == DefinitionLayer.Gems).Select(e => e.gridPosition.position).Distinct();
        Assert.Equal(level.columns * level.rows, cells.Count(p => p.x >= 0 && p.x < level.columns && p.y >= 0 && p.y < level.rows));
    }

    [Fact]
    public void MatchingSwapsClearTheMatchRefillTheBoardAndCountAsMoves()
    {
        StartLevel();

        // A board whose cascades clear the objective ends the level early.
        for (var made = 1; made <= 3 && !Pools.core.hasGameOver; made++)
        {
            var move = Pools.core.possibleMoves.moves[0];
            var matched = move.matchedEntities.Select(e => new { entity = e, e.creationIndex }).ToList();
            var score = Pools.core.score.value;

            Swap(move.from, move.to);

            Assert.Equal(made, Pools.core.movesCount.made);
            Assert.True(Pools.core.score.value >= score);
            Assert.All(matched, m => Assert.False(Pools.core.HasEntity(m.entity) && m.entity.creationIndex == m.creationIndex));
            AssertBoardFull();
        }
        Assert.True(Pools.core.score.value > 0);
    }

    [Fact]
    public void ASwapWithoutAMatchIsSwappedBackAndCostsNoMove()
    {
        StartLevel();
        var moves = Pools.core.possibleMoves.moves;
        var level = Pools.core.level.instance;
        var from = Enumerable.Range(0, (level.columns - 1) * level.rows)
            .Select(i => new IntVector2(i % (level.columns - 1), i / (level.columns - 1)))
            .First(p => !moves.Any(m => m.from == p && m.to == p + IntVector2.right || m.to == p && m.from == p + IntVector2.right));
        var to = from + IntVector2.right;
        var gemFrom = GemAt(from);
        var gemTo = GemAt(to);

        Swap(from, to);

        Assert.Same(gemFrom, GemAt(from));
        Assert.Same(gemTo, GemAt(to));
        Assert.Equal(new Vector3(from.x, from.y), gemFrom.pieceViewController.viewController.gameObject.transform.position);
        Assert.Equal(0, Pools.core.movesCount.made);
    }

    // Level 2 (from the map's Play button) is played until its companion attacks: the attack is
    // explained, stopped at its target under the highlight mask, and goes on once the mask is tapped.
    [Fact]
    public void TheFirstCompanionAttackGoesOnOnceTheMaskIsTapped()
    {
        GameStart.StartOnWorldMap(GameStart.NewSaveFolder());
        GameStart.Click(Object.FindObjectOfType<PlayButtonBehaviour>(), 60);
        GameRandom.meta = new Rand(1); // the level's seed, for a board whose companion attacks at the third move
        GameStart.Click(Object.FindObjectOfType<LevelInfoPopupController>().playButton, 60);
        WaitForInput();
        while (!Pools.core.hasScreenPositionHighlight && Pools.core.movesCount.made < 10)
        {
            var mandatory = Pools.core.GetEntities(CoreMatcher.MandatoryMove).SingleOrDefault()?.mandatoryMove.move;
            var move = Pools.core.possibleMoves.moves[0];
            Pools.core.SetInput(mandatory != null ? mandatory.from : move.from, mandatory != null ? mandatory.to : move.to);
            EngineLoop.RunFrame();
            GameStart.RunUntil(() => Pools.core.hasScreenPositionHighlight || Pools.core.state.value == State.WaitForInput && !Pools.core.isAnimating);
        }
        GameStart.Run(200);
        Assert.Equal(State.CompanionAttack, Pools.core.state.value);

        GameStart.Click(Object.FindObjectOfType<HighlightMask>().GetComponent<UnityEngine.UI.Button>());
        WaitForInput();
        Assert.False(Pools.core.hasScreenPositionHighlight);
        Assert.True(Pools.meta.playerStateService.instance.GetPlayerState().companionAttackExplained.Values.Single());

        // The level is played to its end and left for the map: the core pool resets with no entity retained.
        var log = new System.IO.StringWriter();
        var stdout = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            for (var turn = 0; turn < 40 && !Pools.core.hasGameOver; turn++)
            {
                Swap(Pools.core.possibleMoves.moves[0].from, Pools.core.possibleMoves.moves[0].to);
            }
            GameStart.RunUntil(() => Pools.meta.sceneLoader.instance.activeSceneRoot.GetComponent<WorldMapController>() != null);
        }
        finally
        {
            System.Console.SetOut(stdout);
        }
        Assert.NotNull(Pools.meta.sceneLoader.instance.activeSceneRoot.GetComponent<WorldMapController>());
        Assert.DoesNotContain("PoolStillHasRetainedEntitiesException", log.ToString());
    }

    static void StartLevel3()
    {
        var save = GameStart.NewSaveFolder();
        GameStart.StartOnWorldMap(save);
        new WorldsProgressHelper(Pools.meta, ConfigService.GetConfig<WorldUnlocksConfig>(), GameStart.Player).UnlockLevel("w1_3a");
        Pools.meta.playerStateService.instance.SavePlayerState();
        GameStart.Start(save, 60);
        GameStart.Click(Object.FindObjectOfType<PlayButtonBehaviour>(), 60);
        GameRandom.meta = new Rand(1); // the level's seed, so the board repeats
        GameStart.Click(Object.FindObjectOfType<LevelInfoPopupController>().playButton, 60);
        WaitForInput();
    }

    // Level 3 is played until, after a move, the board's finder offers a swap of a gem with a
    // bring-down piece that lines up three: the possible moves the game keeps hold it too.
    [Fact]
    public void OnLevel3TheKeptPossibleMovesHoldASwapWithABringDown()
    {
        StartLevel3();
        PossibleMove found = null;
        for (var turn = 0; turn < 40 && (Pools.core.movesCount.made == 0 || (found = PossibleMoveFinder.FindPossibleMoves(Pools.core).FirstOrDefault(m => m.otherSwappedEntity.isBringDown || m.swappedEntity.isBringDown)) == null); turn++)
        {
            var move = Pools.core.possibleMoves.moves[0];
            Swap(move.from, move.to);
        }

        Assert.NotNull(found);
        Assert.Contains(Pools.core.possibleMoves.moves, m => new[] { m.swappedEntity, m.otherSwappedEntity }.All(new[] { found.swappedEntity, found.otherSwappedEntity }.Contains));
    }

    // The gems in level 3's cages are held there: a swipe from each to each side moves nothing.
    [Fact]
    public void OnLevel3ACagedGemCannotBeSwiped()
    {
        StartLevel3();
        var board = Pools.core.GetEntities(CoreMatcher.GridPosition).ToDictionary(e => e, e => e.gridPosition.position);

        foreach (var cage in Pools.core.GetEntities(CoreMatcher.Cage).Select(e => e.gridPosition.position).ToList())
        {
            foreach (var neighbour in cage.GetNeighbors())
            {
                Swap(cage, neighbour);
            }
        }

        Assert.Equal(0, Pools.core.movesCount.made);
        Assert.All(board, cell => Assert.Equal(cell.Value, cell.Key.gridPosition.position));
    }

    // A level whose objective is None (the level 1 node's level, its objective made None as it is
    // loaded) has nothing to collect: the HUD's two objective panel templates are left hidden.
    [Fact]
    public void ALevelWithNothingToCollectShowsNoObjectivePanel()
    {
        GameStart.StartOnWorldMap(GameStart.NewSaveFolder());
        GameStart.Click(Object.FindObjectOfType<PlayButtonBehaviour>(), 60);
        GameStart.Click(Object.FindObjectOfType<LevelInfoPopupController>().playButton, 0);
        Pools.meta.gameSession.level.objective = new Objective();
        WaitForInput();

        var hud = Object.FindObjectOfType<ObjectiveHUDController>();
        Assert.False(Pools.core.hasCollectCollectables);
        Assert.False(hud.collectablePanelPrefab.gameObject.activeSelf);
        Assert.False(hud.bossCollectablePanelPrefab.gameObject.activeSelf);
    }
}
