/*
 * Starts the game as the host does, for the tests of its jobs: a fresh engine and pools, the
 * host's scene builders, the init scene, then frames. A save folder given again continues that
 * player's game, as a restart of the app does. Then what the tests do as a player: click, wait,
 * read the player state, hold the game's clock; and a new core pool for the board's rules.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Entitas;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class GameStart
{
    public static string NewSaveFolder()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    }

    public static void Start(string saveFolder, int frames = 150)
    {
        var projectRoot = SceneBuilders.FindProjectRoot();
        EngineLoop.Reset();
        EngineLoop.Setup(projectRoot, saveFolder);
        Pools.meta = null;
        Pools.world = null;
        Pools.core = null;
        // A new process: no shop of the last one listens to the store, and ConfigService.Init
        // registers the configs once in it.
        PaymentService.instance.listener = null;
        ((IDictionary)typeof(ConfigService).GetField("_configNameMapping", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        SceneBuilders.Register(projectRoot);
        SceneManager.LoadScene(Scenes.GetSceneName(Scenes.Init));
        Run(frames);
    }

    // A shortcut for the map tests' setup: brings a new player to the world map as the game does
    // once the first level is won. A first start goes into that level, which is ended won at once
    // (its GameOver set, nothing played), the app goes to the background (the game saves) and is
    // started again.
    public static void StartOnWorldMap(string saveFolder)
    {
        Start(saveFolder, 60);
        Pools.core.ReplaceGameOver(Outcome.Won);
        Run(10);
        EngineLoop.SendApplicationPause(true);
        Start(saveFolder, 60);
    }

    public static void Run(int frames)
    {
        for (var i = 0; i < frames; i++)
        {
            EngineLoop.RunFrame();
        }
    }

    public static void RunUntil(Func<bool> done, int maxFrames = 2000)
    {
        for (var i = 0; i < maxFrames && !done(); i++)
        {
            EngineLoop.RunFrame();
        }
    }

    public static void Click(Component button, int frames = 10)
    {
        EventSystem.PointerClick(button.gameObject, new PointerEventData(null));
        Run(frames);
    }

    public static PlayerState Player => Pools.meta.playerStateService.instance.GetPlayerState();

    // TimeService's clock held still, the given seconds from now; a test moves it on.
    public class Clock : TimeService
    {
        public DateTime now;
        protected override DateTime utcNow => now;
    }

    public static Clock UseClock(int secondsLater = 0)
    {
        var clock = new Clock { now = DateTime.UtcNow.AddSeconds(secondsLater) };
        TimeService.instance = clock;
        return clock;
    }

    public static Pool NewCorePool()
    {
        return new Pool(CoreComponentIds.TotalComponents, 0, new PoolMetaData("Core Pool", CoreComponentIds.componentNames, CoreComponentIds.componentTypes));
    }
}
