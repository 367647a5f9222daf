/*
 * The meta game's jobs around the levels, each from a start as the host makes it: lives and their
 * refill on TimeService's clock, local notifications on pause and resume, remote commands from the
 * key-value store, saving and loading the player state, texts, audio and the forced update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsanor.Services.Core.Storage;
using Area730.Notifications;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameStart;

/// <summary>
/// Shares the "Engine" collection: every test starts the whole game over the static pools and
/// services.
/// </summary>
[Collection("Engine")]
public class MetaJobTests
{
    [Fact]
    public void AMoveCostsALifeThatComesBackAfterTheRefillTime()
    {
        // Starts with the default 150 frames, enough for the first level's board to offer possible
        // moves.
        GameStart.Start(GameStart.NewSaveFolder());
        // UseClock must come after Start, so the held clock replaces whatever TimeService the
        // start installed.
        var clock = UseClock();
        Assert.Equal(5, Pools.meta.lives.max);

        var move = Pools.core.possibleMoves.moves[0];
        Pools.core.SetInput(move.from, move.to);
        GameStart.Run(120);
        Assert.Equal(4, Pools.meta.lives.value);

        // With 1799 seconds gone the life is still missing. At 1800 seconds it is back, so one
        // life refills in 30 minutes.
        clock.now = clock.now.AddSeconds(1799);
        GameStart.Run(1);
        Assert.Equal(4, Pools.meta.lives.value);
        clock.now = clock.now.AddSeconds(1);
        GameStart.Run(1);
        Assert.Equal(5, Pools.meta.lives.value);
    }

    [Fact]
    public void UnlimitedLivesCostNothingUntilTheyEnd()
    {
        GameStart.Start(GameStart.NewSaveFolder());
        var clock = UseClock();
        // After 600 seconds of unlimited lives, losing a life at 601 seconds counts again and ends
        // them.
        Pools.meta.AddUnlimitedLives(600);

        Pools.meta.AddLivesDelta(-1);
        Assert.Equal(5, Pools.meta.lives.value);

        clock.now = clock.now.AddSeconds(601);
        Pools.meta.AddLivesDelta(-1);
        Assert.False(Pools.meta.HasUnlimitedLives());
        Assert.Equal(4, Pools.meta.lives.value);
    }

    [Fact]
    public void NotificationsAreScheduledOnPauseAndCancelledOnResume()
    {
        GameStart.Start(GameStart.NewSaveFolder());
        UseClock();
        // Five lives minus two leaves three.
        Pools.meta.AddLivesDelta(-2);
        GameStart.Run(1);

        EngineLoop.SendApplicationPause(true);
        // All lives are back in an hour; then five reminders to come back, from 23 hours on.
        Assert.Equal(6, AndroidNotifications.scheduled.Count);
        // Two lives at 1800 seconds each give the one-hour delay.
        Assert.Equal(TimeSpan.FromHours(1), AndroidNotifications.scheduled[0].delay);
        Assert.Equal(TimeSpan.FromHours(23), AndroidNotifications.scheduled[1].delay);

        EngineLoop.SendApplicationPause(false);
        GameStart.Run(91);
        Assert.Empty(AndroidNotifications.scheduled);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void RemoteCommandsAreAppliedAndTheirResultsWrittenBack()
    {
        var folder = GameStart.NewSaveFolder();
        // The key-value store lives under the save folder. The commands file is written before
        // Start so the game finds it on starting.
        var bucket = Path.Combine(folder, "KeyValueStore", "command.json");
        Directory.CreateDirectory(Path.GetDirectoryName(bucket));
        var commands = "[{'id':'1','name':'SetResources','args':[{'Currency':250}]},{'id':'2','name':'AddMoves','args':[3]},"
            + "{'id':'3','name':'SetLives','args':[2]},{'id':'4','name':'ResetPlayerProgress','args':['someone']}]";
        // Single quotes become double quotes for JSON. The command list is stored as a string in
        // Data, beside FormatVersion 0.
        File.WriteAllText(bucket, JsonConvert.SerializeObject(new { Data = commands.Replace('\'', '"'), FormatVersion = 0 }));

        GameStart.Start(folder);

        Assert.Equal(250, Pools.meta.resources.dict[ResourceType.Currency]);
        Assert.Equal(3, Player.additionalMoves);
        Assert.Equal(2, Pools.meta.lives.value);
        // Signed out, no id matches: the reset is refused and the game goes on.
        Assert.False(EngineLoop.quitRequested);
        // The results are read back from the same file: Data again holds a JSON string of the
        // commands.
        var results = JsonConvert.DeserializeObject<List<RemoteCommand>>((string)JObject.Parse(File.ReadAllText(bucket))["Data"]);
        Assert.All(results, command => Assert.NotNull(command.completed_at));
        // The first three commands succeed, and ResetPlayerProgress fails.
        Assert.Equal(new[] { true, true, true, false }, results.Select(command => command.success));
    }

    [Fact]
    public void PlayerStateIsSavedOnPauseAndLoadedOnRestartButNotATamperedFile()
    {
        var folder = GameStart.NewSaveFolder();
        GameStart.Start(folder);
        // Lives go from 5 to 3 before the pause, which saves the state.
        Pools.meta.AddLivesDelta(-2);
        GameStart.Run(1);
        EngineLoop.SendApplicationPause(true);
        // Signed out, nothing is synchronised.
        Assert.False(File.Exists(Path.Combine(folder, "KeyValueStore", "synchronized_playerstate.json")));

        GameStart.Start(folder);
        // The restart with the same folder loads the saved 3 lives.
        Assert.Equal(3, Pools.meta.lives.value);

        var local = Path.Combine(folder, "local_playerstate.json");
        // The quotes are escaped because the player state is stored as a JSON string inside the
        // file's JSON.
        File.WriteAllText(local, File.ReadAllText(local).Replace("\\\"lives\\\":3", "\\\"lives\\\":5"));
        GameStart.Start(folder);
        // The signature no longer matches: the copy in PlayerPrefs is loaded instead.
        Assert.Equal(3, Pools.meta.lives.value);
    }

    [Fact]
    public void AFormatZeroSaveHasItsMissionsMigrated()
    {
        var folder = GameStart.NewSaveFolder();
        var missions = "{'crossWorldMissions':[{'id':'m1','type':4,'observedWorldId':'world_1','observedWorldNodeId':'b1_1'},"
            + "{'id':'m2','type':5,'observedWorldId':'world_1','observedWorldNodeId':'exit1'}]}";
        // A format-0 synchronised state is written signed with the bundle's public key before the
        // first start, so the game loads and migrates it.
        new SbsSignedStorage(new SbsBasePathStorage(folder, new SbsFileStorage()), BundleInfo.sbsPublicKey)
            .Save("synchronized_playerstate.json", missions.Replace('\'', '"'), 0);

        GameStart.Start(folder);

        // Format 0's FinishBridgeNode (4) is format 1's FinishBridgeNode (3); UnlockExitNode (5) is dropped.
        var mission = Assert.Single(Player.GetSyncedPlayerState().crossWorldMissions);
        Assert.Equal("m1", mission.id);
        Assert.Equal(MissionType.FinishBridgeNode, mission.type);
    }

    [Fact]
    public void TextsComeFromTheLanguageFileWithPlaceholdersFilled()
    {
        GameStart.Start(GameStart.NewSaveFolder());
        // Escape opens the pause menu, which shows the level title.
        EngineLoop.PressKey(KeyCode.Escape);
        GameStart.Run(30);

        Assert.Equal("Meadow 1", UnityEngine.Object.FindObjectOfType<CoreGamePauseMenuController>().levelTitle.text);
        Assert.Equal("Get 5 more moves", Localization.CoreOutofmovesMoremovesWithAmount("5"));
        // An unknown key comes back as the key itself, even with placeholders given.
        Assert.Equal("no.such.key", Localization.GetContent("no.such.key", new Dictionary<string, string> { { "amount", "5" } }));
    }

    [Fact]
    public void TheLevelPlaysItsMusicAndThePauseMenuMutesIt()
    {
        GameStart.Start(GameStart.NewSaveFolder());
        var audioPlayer = AudioPlayer.instance;
        Assert.Equal("core_game_music", audioPlayer.musicSource.clip.name);

        EngineLoop.PressKey(KeyCode.Escape);
        GameStart.Run(30);
        var pauseMenu = UnityEngine.Object.FindObjectOfType<CoreGamePauseMenuController>();
        Click(pauseMenu.musicToggle);
        Assert.True(audioPlayer.musicSource.mute);
        Assert.False(Player.musicEnabled);
    }

    [Fact]
    public void AForcedUpdateShowsOnlyTheStoreLink()
    {
        GameStart.Start(GameStart.NewSaveFolder(), 0);
        var general = ConfigService.GetConfig<GeneralConfig>();
        // The flag is changed on the cached config object that the game reads on later frames.
        general.force_update = true;
        GameStart.Run(5);

        var forceUpdate = UnityEngine.Object.FindObjectOfType<ForceUpdateController>();
        // With a forced update, no scene loader is made, so the game goes no further than the
        // update screen.
        Assert.False(Pools.meta.hasSceneLoader);
        Click(forceUpdate.exitButton);
        Assert.Equal(general.google_play_store_link, Application.openedURL);
    }
}
