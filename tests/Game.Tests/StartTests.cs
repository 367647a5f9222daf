/*
 * Starting the game as the host does (its scene builders, the init scene, frames): the meta pool
 * then holds the player state loaded at start and the current world, the first one the configs
 * name, with its progress.
 */
using System.Linq;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void StartLoadsThePlayerStateAndTheFirstWorld()
    {
        GameStart.Start(GameStart.NewSaveFolder());

        var metaPool = Pools.meta;
        var firstWorld = ConfigService.GetConfig<WorldUnlocksConfig>().Keys.First();
        Assert.True(metaPool.playerStateService.instance.GetPlayerState().worldProgresses.ContainsKey(firstWorld));
        Assert.Equal(firstWorld, metaPool.currentWorldConfig.config.worldId);
    }
}
