/*
 * Starting the game as the host does (its scene builders, the init scene, frames): the meta pool
 * then holds the player state loaded at start and the current world, the first one the configs
 * name, with its progress.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void StartLoadsThePlayerStateAndTheFirstWorld()
    {
        var projectRoot = SceneBuilders.FindProjectRoot();
        EngineLoop.Reset();
        EngineLoop.Setup(projectRoot, Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N")));
        Pools.meta = null;
        Pools.world = null;
        Pools.core = null;
        SceneBuilders.Register(projectRoot);

        SceneManager.LoadScene(Scenes.GetSceneName(Scenes.Init));
        for (var i = 0; i < 150; i++)
        {
            EngineLoop.RunFrame();
        }

        var metaPool = Pools.meta;
        var firstWorld = ConfigService.GetConfig<WorldUnlocksConfig>().Keys.First();
        Assert.True(metaPool.hasPlayerStateService);
        Assert.True(metaPool.playerStateService.instance.GetPlayerState().worldProgresses.ContainsKey(firstWorld));
        Assert.Equal(firstWorld, metaPool.currentWorldConfig.config.worldId);
    }
}
