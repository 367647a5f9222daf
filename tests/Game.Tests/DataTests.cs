/*
 * The data the game ships loads as the game reads it: each config through ConfigService, and each
 * level of the worlds' level nodes through Level.CreateLevelFromJson into the core pool with
 * GameBoardConverter, with something for its objective to collect.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// Shares the "Engine" collection because ConfigService and Definitions are static and the game is
/// started here.
/// </summary>
[Collection("Engine")]
public class DataTests
{
    /// <summary>
    /// The keys of WorldUnlocksConfig serve as config names: each is loaded uncached as a
    /// WorldConfig.
    /// </summary>
    static WorldConfig[] Worlds()
    {
        return ConfigService.GetConfig<WorldUnlocksConfig>().Keys.Select(ConfigService.GetUncachedConfig<WorldConfig>).ToArray();
    }

    [Fact]
    public void EveryConfigLoadsThroughConfigService()
    {
        // Zero frames are run: the engine, pools and configs are set up, but no scene has run yet.
        GameStart.Start(GameStart.NewSaveFolder(), 0);

        Assert.False(ConfigService.GetConfig<GeneralConfig>().force_update);
        Assert.NotNull(ConfigService.GetConfig<MetaGameConfig>().level_node_ids_without_won_screen);
        Assert.NotEmpty(ConfigService.GetConfig<HabitatConfig>());
        Assert.NotEmpty(ConfigService.GetConfig<ShopConfig>());
        Assert.NotNull(ConfigService.GetConfig<TutorialConfig>().nodeUnlockDialogs);
        Assert.NotEmpty(ConfigService.GetConfig<ScoreConfig>());
        Assert.NotNull(ConfigService.GetConfig<FeaturesConfig>());
        Assert.NotNull(ConfigService.GetConfig<TrackingConfig>().funnel_steps);
        // The reward probabilities must add up to 1 to three decimal places.
        Assert.Equal(1f, ConfigService.GetConfig<DailyWheelConfig>().rewards.Sum(r => r.probability), 3);
        foreach (var world in Worlds())
        {
            Assert.IsType<LevelNode>(world.nodes[world.startNodeId]);
            Assert.All(world.nodes.Values.OfType<HabitatNode>(), h => Assert.Contains(h.habitatId, ConfigService.GetConfig<HabitatConfig>().Keys));
        }
        var nodeTypes = Worlds().SelectMany(w => w.nodes.Values).Select(n => n.type).Distinct();
        // Every value of WorldNodeType must occur as the type of at least one node across all
        // worlds.
        Assert.Equal(Enum.GetValues(typeof(WorldNodeType)).Length, nodeTypes.Count());
    }

    [Fact]
    public void EveryLevelOfTheWorldsLoadsIntoTheCorePool()
    {
        GameStart.Start(GameStart.NewSaveFolder(), 0);

        foreach (var levelNode in Worlds().SelectMany(w => w.nodes.Values.OfType<LevelNode>()))
        {
            var level = Level.CreateLevelFromJson(ConfigService.GetUncachedConfigJson("level_" + levelNode.levelId));
            // GameRandom.core is reseeded before each level, so every level's board is built from
            // the same seed.
            GameRandom.core = new Rand(1);
            Definitions.Initialize(level.colorWeights);
            var pool = GameStart.NewCorePool();

            new GameBoardConverter(Definitions.map, pool).LevelToEntities(level);

            var layers = new LevelLayerContent[] { level.gems, level.itemLovers, level.bandits, level.superGemEaters, level.boss, level.cages, level.frosting, level.oil };
            // Each non-space symbol of each present layer becomes exactly one grid-positioned
            // entity. In BoardTests, for example, 9 gem symbols plus 1 frost symbol make 10.
            Assert.Equal(layers.Where(l => l != null).Sum(l => l.symbols.Count(c => c != ' ')), pool.GetEntities(CoreMatcher.GridPosition).Length);
            var collectables = pool.GetEntities(CoreMatcher.Collectable).Select(e => e.collectable.type).ToArray();
            var objective = level.objective as CollectCollectablesObjective;
            // For a collect objective, each collectable type it includes must appear on the board.
            // Any other objective is cast as a bring-down objective and must ask for more than
            // zero.
            if (objective != null)
                Assert.All(objective.includeCollectables, type => Assert.Contains(type, collectables));
            else
                Assert.True(((BringDownCollectObjective)level.objective).amountToCollect > 0);
        }
    }
}
