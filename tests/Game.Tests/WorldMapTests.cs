/*
 * The world map's jobs as a player meets them on a game started on the map: a level node's popup
 * and the Play buttons, repairing a habitat (which ends the mission asking for it), freeing a
 * companion, building a bridge, the exit node's flight to the next world and the world browser,
 * the mission to win the levels that give resources, and the map's tutorials. A player further on
 * is put there as the operator's UnlockUntilLevel command does (WorldsProgressHelper) and the game
 * is started again; node timers run on TimeService's clock, which a test moves on.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static GameStart;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class WorldMapTests
{
    static T Screen<T>() where T : Object => Object.FindObjectOfType<T>();

    static WorldNodeButton Node(string nodeId) => Object.FindObjectsOfType<WorldNodeButton>().Single(b => b.nodeId == nodeId);

    static TimerNodePopup Popup(string nodeId) => Object.FindObjectsOfType<TimerNodePopup>().Single(p => p.IsDependingOnButton(Node(nodeId)));

    static string OnMapAt(string levelNodeId)
    {
        var save = GameStart.NewSaveFolder();
        GameStart.StartOnWorldMap(save);
        new WorldsProgressHelper(Pools.meta, ConfigService.GetConfig<WorldUnlocksConfig>(), Player).UnlockLevel(levelNodeId);
        GameStart.Run(1);
        Pools.meta.playerStateService.instance.SavePlayerState();
        GameStart.Start(save, 60);
        return save;
    }

    // The pointer pressed and released on a node, as the map's input screen gets it.
    static void Tap(string nodeId)
    {
        var input = Screen<WorldMapInputController>().gameObject;
        var pointer = new PointerEventData(null) { position = Camera.main.WorldToScreenPoint(Node(nodeId).transform.position) };
        EngineLoop.SetPointer(pointer.position, true);
        GameStart.Run(1);
        EventSystem.PointerDown(input, pointer);
        EngineLoop.SetPointer(pointer.position, false);
        GameStart.Run(1);
        EventSystem.PointerUp(input, pointer);
        GameStart.Run(10);
    }

    // Pays a timer node's costs, lets its time pass and finishes it from its popup.
    static void PayAndFinish(string nodeId, int seconds)
    {
        Click(Popup(nodeId).confirmButton, 100);
        Assert.Null(Screen<SpendItemAnimationController>());
        Assert.Equal(TimerNodeState.States.TimerRunning, Pools.world.GetEntities(WorldMatcher.TimerNodeState).Single(e => e.GetWorldNode().nodeId == nodeId).timerNodeState.nodeState.current);
        UseClock(seconds);
        GameStart.Run(10);
        Click(Popup(nodeId).finishButton, 150);
    }

    // Starts a level node's level from the map and ends it won by setting its outcome, without playing it.
    static void WinLevel(string nodeId)
    {
        Tap(nodeId);
        Click(Screen<LevelInfoPopupController>().playButton, 60);
        Pools.core.ReplaceGameOver(Outcome.Won);
        GameStart.Run(150);
    }

    [Fact]
    public void ALevelNodeAndThePlayButtonOpenTheNextLevelsPopupWhosePlayButtonStartsIt()
    {
        GameStart.StartOnWorldMap(GameStart.NewSaveFolder());

        Tap("w1_2a");
        Assert.Equal(Localization.GetContent("w1_2a.name"), Screen<LevelInfoPopupController>().levelTitle.text);
        Click(Screen<LevelInfoPopupController>().closeButton);
        Assert.Null(Screen<LevelInfoPopupController>());

        Click(Screen<PlayButtonBehaviour>(), 60);
        Assert.Equal("w1_2a", Pools.world.selectedWorldNode.nodeId);
        Click(Screen<LevelInfoPopupController>().playButton, 60);
        Assert.Equal("w1_2a", Pools.meta.gameSession.levelNode.nodeId);
        Assert.Equal(GameSessionState.Open, Pools.meta.gameSession.state);
        Assert.Equal(25, Pools.core.movesCount.max);
    }

    [Fact]
    public void RepairingAHabitatTakesItsCostsAndGivesItsBonusAndEndsItsMissionOnceTheTimerIsUp()
    {
        OnMapAt("w1_3b");
        Assert.Equal("mission.finishhabitatnode.h1.1", Pools.world.GetEntities(WorldMatcher.Mission).Single().mission.id);
        var upgrade = ConfigService.GetConfig<HabitatConfig>()["habitat1"].upgrades[1];

        Tap("h1");
        Click(Screen<HabitatPopupController>().upgradeButton);
        Assert.Equal(0, Player.resources[ResourceType.ItemH1]);
        Assert.Equal(TimerNodeState.States.TimerRunning, Player.habitatNodeStates["h1"].current);

        UseClock(upgrade.duration);
        Click(Screen<HabitatPopupController>().closeButton);
        Click(Popup("h1").finishButton, 150);
        Assert.Equal(1, Player.habitatNodeStates["h1"].upgradeLevel);
        Assert.Equal(TimerNodeState.States.Unlocked, Player.habitatNodeStates["h1"].current);
        Assert.True(Player.unlimitedLivesEndTime > DateTime.UtcNow.AddSeconds(upgrade.bonusValue));
        Assert.Equal("mission.finishhabitatnode.h1.1", Assert.Single(Player.finishedMissions));
    }

    [Fact]
    public void HelpingACompanionTakesItsItemAndFreesItOnceTheTimerIsUp()
    {
        OnMapAt("w1_3b");

        Tap("c1_1");
        PayAndFinish("c1_1", 60);
        Assert.Equal(0, Player.resources[ResourceType.ItemC1]);
        Assert.Equal(TimerNodeState.States.Finished, Player.companionNodeStates["c1_1"].current);
        Assert.Contains(CompanionType.Companion1_1, Player.companions);
        Assert.NotNull(Screen<CompanionWorldMapDialogController>());
    }

    [Fact]
    public void BuildingABridgeTakesItsCostsAndUnlocksTheNodesBeyondOnceTheTimerIsUp()
    {
        OnMapAt("w1_3b");

        Tap("b1_1");
        PayAndFinish("b1_1", 120);
        Assert.Equal(0, Player.resources[ResourceType.Resource1]);
        Assert.Equal(TimerNodeState.States.Finished, Player.bridgeNodeStates["b1_1"].current);
        Assert.Equal(LevelNodeState.States.Unlocked, Player.levelNodeStates["w1_4a"].current);
        Assert.False(Pools.world.isAnimationFlowRunning);
    }

    [Fact]
    public void TheExitNodeFliesToTheNextWorldAndTheWorldBrowserBack()
    {
        var save = OnMapAt("w1_4a");
        WinLevel("w1_4a");
        EngineLoop.SendApplicationPause(true);
        GameStart.Start(save, 60);

        PayAndFinish("exit1", 60);
        Assert.Equal("world_2", Pools.meta.currentWorldConfig.config.worldId);
        Assert.Equal("world_2", Player.currentWorld);
        Assert.Equal(new[] { "world_1" }, Player.finishedWorldIds);
        Assert.Equal(LevelNodeState.States.Unlocked, Player.levelNodeStates["w2_1a"].current);

        Click(Screen<WorldBrowserButtonBehaviour>());
        var firstWorld = Screen<WorldBrowserController>().GetComponentsInChildren<Button>()
            .Single(b => b.GetComponentInChildren<TextMeshProUGUI>()?.text == Localization.GetContent("world_1.name"));
        Click(firstWorld, 100);
        Assert.Equal("world_1", Pools.meta.currentWorldConfig.config.worldId);
        Assert.Equal("world_1", Player.currentWorld);
    }

    // Once the boss level is won, the map's mission asks for the resources that the unwon levels
    // give; winning one of them leaves the mission's requirement shown for the rest.
    [Fact]
    public void TheMissionToWinTheResourceLevelsKeepsShowingWhatIsLeft()
    {
        var save = GameStart.NewSaveFolder();
        GameStart.StartOnWorldMap(save);
        Player.levelNodeStates["w1_4a"] = new LevelNodeState { current = LevelNodeState.States.Won };
        Player.levelNodeStates["w1_3a"] = new LevelNodeState { current = LevelNodeState.States.Unlocked };
        Pools.meta.playerStateService.instance.SavePlayerState();
        GameStart.Start(save, 60);
        var panel = Object.FindObjectsOfType<MissionPanel>().Single(p => p.GetComponentsInChildren<ResourceRequirementPanel>().Length > 0);

        WinLevel("w1_1a");
        Assert.NotEmpty(panel.GetComponentsInChildren<ResourceRequirementPanel>());
    }

    [Fact]
    public void WinningTheLevelBeforeAHabitatUnlocksIt()
    {
        OnMapAt("w1_2a");

        WinLevel("w1_3a");
        Assert.Equal(TimerNodeState.States.Unlocked, Player.habitatNodeStates["h1"].current);
    }

    [Fact]
    public void TheFirstHabitatItemWonIsExplainedAndItsHabitatShownWhenItUnlocks()
    {
        OnMapAt("w1_3a");

        WinLevel("w1_3a");
        GameStart.Run(100);
        Assert.Contains(Localization.GetContent("habitat.name.habitat1"), Screen<CompanionDialogController>().textPanel.text);
        Click(Screen<CompanionDialogController>().closeButton);
        Click(Screen<GameResultPopupWonController>().continueButton, 100);
        Assert.Contains(ResourceType.ItemH1, Player.showTutorialForFirstResource);

        Assert.NotNull(Screen<HabitatPopupController>());
        Assert.Equal(Localization.GetContent("tutorial.habitat.dialog.0"), Screen<CompanionDialogController>().textPanel.text);
    }
}
