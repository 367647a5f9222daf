/*
 * Starts the game as the host does, for the tests of its jobs: a fresh engine and pools, the
 * host's scene builders, the init scene, then frames. A save folder given again continues that
 * player's game, as a restart of the app does.
 */
using System;
using System.IO;
using UnityEngine;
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
        SceneBuilders.Register(projectRoot);
        SceneManager.LoadScene(Scenes.GetSceneName(Scenes.Init));
        Run(frames);
    }

    // Brings a new player to the world map as the game does once the first level is won: a first
    // start goes into that level, its objective is reached, the app goes to the background (the
    // game saves) and is started again.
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
}
