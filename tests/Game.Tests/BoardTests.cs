/*
 * The puzzle board and the end of a level: grids turn board positions into active-area cells and
 * back, a level's layers become core pool entities, the core pool's position index follows a move,
 * and the game-over outcome decides whether the game session records a won level.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another and never in parallel. These tests
/// build pools and change static state such as Definitions, so each test class that does so joins
/// "Engine".
/// </summary>
[Collection("Engine")]
public class BoardTests
{
    /// <summary>
    /// This is a fresh meta pool, separate from Pools.meta, so the game-over test can hold its own
    /// session.
    /// </summary>
    static Pool NewMetaPool()
    {
        return new Pool(MetaComponentIds.TotalComponents, 0, new PoolMetaData("Meta Pool", MetaComponentIds.componentNames, MetaComponentIds.componentTypes));
    }

    [Fact]
    public void GridConvertsBetweenBoardAndActiveAreaPositions()
    {
        // The active area covers rows 5 to 7 (yOffset 5, height 3) and columns 0 to 2 of a 3 by 8
        // board.
        var level = new Level { columns = 3, rows = 8 };
        var activeArea = new ActiveAreaComponent { yOffset = 5, width = 3, height = 3 };

        var grid = Grid.CreateGridForActiveArea(new Entity[0], level, activeArea);
        // Board (2,5) sits in the area's bottom row, so it gives a local position, and
        // LocalToGlobal must give (2,5) back.
        var local = grid.GlobalToLocal(new IntVector2(2, 5));

        Assert.Equal(new IntVector2(2, 5), grid.LocalToGlobal(local.Value));
        // Local (0, 2), the area's top row, adds yOffset 5 to give board (0, 7).
        Assert.Equal(new IntVector2(0, 7), grid.LocalToGlobal(grid.CreateLocalPositionUnsafe(0, grid.Height - 1)));
        // Row 4 lies below yOffset 5, and column 3 lies past width 3, so both give null.
        Assert.Null(grid.GlobalToLocal(new IntVector2(2, 4)));
        Assert.Null(grid.GlobalToLocal(new IntVector2(3, 5)));
    }

    [Fact]
    public void LevelToEntitiesBuildsTheEntitiesOfEachLayer()
    {
        // Each layer string holds 3 × 3 = 9 cells, and its first three characters are the top row.
        // Index 1 ('X') lands on (1,2), index 3 (colour '2') on (0,1), and index 6 (frost 'f',
        // health '2', gem colour '0') on (0,0).
        var level = Level.CreateLevelFromJson(@"{
            ""columns"": 3, ""rows"": 3,
            ""gems"": { ""symbols"": ""*X*******"", ""health"": ""         "", ""colors"": ""0 1234012"" },
            ""frosting"": { ""symbols"": ""      f  "", ""health"": ""      2  "" }
        }");
        Definitions.Initialize(level.colorWeights);
        var pool = GameStart.NewCorePool();

        new GameBoardConverter(Definitions.map, pool).LevelToEntities(level);

        // A lookup is used because one cell can hold several entities: (0,0) holds both a gem and
        // a frost.
        var at = pool.GetEntities(CoreMatcher.GridPosition).ToLookup(e => e.gridPosition.position);
        // Nine gem-layer cells plus one frost cell make 10 entities.
        Assert.Equal(10, pool.GetEntities().Length);
        Assert.True(at[new IntVector2(1, 2)].Single().isBlank);
        Assert.Equal(2, at[new IntVector2(0, 1)].Single().colorId.value);
        var frostedCell = at[new IntVector2(0, 0)].ToList();
        Assert.Equal(2, frostedCell.Single(e => e.pieceType.value == PieceType.Frost).health.value);
        Assert.Equal(0, frostedCell.Single(e => e.isGem).colorId.value);
    }

    // The lookup is a copy: CageSystem and others remove from it while they loop.
    [Fact]
    public void PositionIndexFollowsAMoveAndHandsOutCopies()
    {
        var pool = GameStart.NewCorePool();
        pool.AddCorePoolEntityIndices();
        var gem = pool.CreateEntity().AddGridPosition(new IntVector2(1, 2));

        gem.ReplaceGridPosition(new IntVector2(1, 1));
        // Removing from the returned set must leave the index untouched, as the Single() below
        // proves.
        pool.GetEntitiesWithPosition(new IntVector2(1, 1)).Remove(gem);

        // ReplaceGridPosition must also empty the old cell (1,2) in the index, not only fill the
        // new one.
        Assert.Empty(pool.GetEntitiesWithPosition(new IntVector2(1, 2)));
        Assert.Same(gem, pool.GetEntitiesWithPosition(new IntVector2(1, 1)).Single());
    }

    [Theory]
    [InlineData(Outcome.Won, 1500)]
    [InlineData(Outcome.OutOfMoves, 0)]
    public void GameOverRecordsTheOutcomeAndScoresOnlyAWin(Outcome outcome, int recordedScore)
    {
        var core = GameStart.NewCorePool();
        // The session starts Open with a level whose objective is a plain Objective. The other
        // arguments are null or 0.
        var session = NewMetaPool().SetGameSession(GameSessionState.Open, new Level { objective = new Objective() },
            null, null, null, null, null, null, null, 0, GameSessionSourceEvent.Unknown);
        // CreateSystem returns the system as an ISystem, so it is cast to call Execute directly
        // instead of running frames.
        var gameOverSystem = (IExecuteSystem)core.CreateSystem(new GameOverSystem(session));
        // The score, moves and an empty collect state are set first, so the system has them when
        // it records the result.
        core.SetScore(1500);
        core.SetMovesCount(20, 20);
        core.SetCollectCollectables(new Dictionary<CollectableType, int>(), new Dictionary<CollectableType, int>());

        core.SetGameOver(outcome);
        gameOverSystem.Execute();

        Assert.Equal(outcome, session.gameSession.result.outcome);
        // A win records the 1500 in the core pool, and OutOfMoves records 0.
        Assert.Equal(recordedScore, session.gameSession.result.score);
    }
}
