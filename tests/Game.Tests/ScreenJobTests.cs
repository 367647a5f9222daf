/*
 * The game's screen jobs as a player meets them: the pause menu of a level, buying extra moves,
 * the result of a level and the way back to the map, the HUDs and the inventory, the daily wheel,
 * the options, the level feedback and the loading screen's hints.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameStart;

[Collection("Engine")]
public class ScreenJobTests
{
	static T Open<T>() where T : UIScreen
	{
		return Pools.meta.GetEntities(MetaMatcher.UIScreen).Select(e => e.uIScreen.instance).OfType<T>().SingleOrDefault();
	}

	// Drags a gem of the level's first possible move onto its neighbour, as the host's swipe does.
	static void PlayAMove()
	{
		var move = Pools.core.possibleMoves.moves[0];
		var cam = Object.FindObjectOfType<CoreGameInputController>().cam;
		EngineLoop.SetPointer(cam.WorldToScreenPoint(new Vector3(move.from.x, move.from.y)), true);
		EngineLoop.RunFrame();
		EngineLoop.SetPointer(cam.WorldToScreenPoint(new Vector3(move.to.x, move.to.y)), true);
		EngineLoop.RunFrame();
		EngineLoop.SetPointer(cam.WorldToScreenPoint(new Vector3(move.to.x, move.to.y)), false);
		RunUntil(() => Pools.core.movesCount.made > 0);
	}

	static bool OnWorldMap()
	{
		return Pools.meta.sceneLoader.instance.activeSceneRoot.GetComponent<WorldMapController>() != null;
	}

	[Fact]
	public void EscapePausesTheLevelAndQuitGoesBackToTheMap()
	{
		GameStart.Start(GameStart.NewSaveFolder());

		EngineLoop.PressKey(KeyCode.Escape);
		GameStart.Run(10);
		EngineLoop.PressKey(KeyCode.Escape);
		GameStart.Run(10);
		Assert.Null(Open<CoreGamePauseMenuController>());
		EngineLoop.PressKey(KeyCode.Escape);
		GameStart.Run(10);
		Click(Open<CoreGamePauseMenuController>().continueButton);
		Assert.Null(Open<CoreGamePauseMenuController>());
		PlayAMove();
		Assert.Equal(1, Pools.core.movesCount.made);

		EngineLoop.PressKey(KeyCode.Escape);
		GameStart.Run(10);
		Click(Open<CoreGamePauseMenuController>().quitButton, 1);
		Assert.Equal(Outcome.OutOfMoves, Pools.core.gameOver.outcome);
		RunUntil(OnWorldMap);

		Assert.True(OnWorldMap());
	}

	// The player is given a last move: played, it leaves none, without reaching the level's objective.
	[Fact]
	public void OutOfMovesBuysExtraMovesWithCoinsOrOpensTheShop()
	{
		GameStart.Start(GameStart.NewSaveFolder());
		var config = ConfigService.GetConfig<MetaGameConfig>();
		var moves = Pools.core.movesCount.max;
		Pools.core.ReplaceMovesCount(moves, moves - 1);
		PlayAMove();
		RunUntil(() => Open<OutOfMovesPopupController>() != null);

		Click(Open<OutOfMovesPopupController>().continueButton);
		Click(Open<ShopController>().closeButton);
		Assert.True(Pools.core.isOutOfMoves);

		Pools.meta.AddCurrency(config.extra_moves_price);
		Click(Open<OutOfMovesPopupController>().continueButton);

		Assert.Null(Open<OutOfMovesPopupController>());
		Assert.False(Pools.core.isOutOfMoves);
		Assert.Equal(moves + config.extra_moves_amount, Pools.core.movesCount.max);
		Assert.Equal(0, Pools.meta.GetResource(ResourceType.Currency));
	}

	// The first level is won by play: each move clears frost, its objective, where one can. The moves
	// left go to the last hurrah, and the popup shows the stars its score earns.
	[Fact]
	public void AWonLevelShowsItsStarsAndRewardsOnTheMap()
	{
		GameStart.Start(GameStart.NewSaveFolder(), 1);
		GameRandom.meta = new Rand(1); // the level's seed, for a board that these moves win within its moves
		GameStart.Run(149);
		var session = Pools.meta.gameSession;
		System.Func<bool> waitsForInput = () => Pools.core.hasGameOver || Pools.core.state.value == State.WaitForInput && !Pools.core.isAnimating;
		RunUntil(waitsForInput);
		for (var turn = 0; !Pools.core.hasGameOver && turn < 100; turn++)
		{
			var frost = Pools.core.GetEntities(CoreMatcher.Collectable).Where(e => e.collectable.type == CollectableType.Frost).Select(e => e.gridPosition.position).ToList();
			var moves = Pools.core.possibleMoves.moves;
			var move = moves.FirstOrDefault(m => m.matchedEntities.Any(e => frost.Contains(e.gridPosition.position))) ?? moves[0];
			Pools.core.SetInput(move.from, move.to);
			GameStart.Run(1);
			RunUntil(waitsForInput);
		}
		Assert.Equal(Outcome.Won, Pools.core.gameOver.outcome);
		RunUntil(() => Open<GameResultPopupWonController>() != null);
		var popup = Open<GameResultPopupWonController>();
		var mastery = session.level.GetMastery(Pools.meta.gameSession.result.score);
		GameStart.Run(160);

		Assert.True(OnWorldMap());
		Assert.Equal(mastery, popup.stars.Count(s => s.activeSelf));
		Assert.Equal(mastery, Player.levelNodeStates[session.levelNode.nodeId].mastery);
		Assert.Equal(LevelNodeState.States.Won, Player.levelNodeStates[session.levelNode.nodeId].current);
		foreach (var reward in session.rewards)
		{
			Assert.NotNull(popup.GetRewardPanel(reward.Key));
			Assert.Equal(reward.Value, Pools.meta.GetResource(reward.Key));
		}
		Click(popup.continueButton);
		Assert.Null(Open<GameResultPopupWonController>());
	}

	[Fact]
	public void TheLoadingScreenShowsAHintOnceTheSecondLevelIsWon()
	{
		GameStart.Start(GameStart.NewSaveFolder());
		Player.levelNodeStates["w1_2a"] = new LevelNodeState { current = LevelNodeState.States.Won };
		EngineLoop.PressKey(KeyCode.Escape);
		GameStart.Run(10);
		Click(Open<CoreGamePauseMenuController>().quitButton);
		RunUntil(OnWorldMap);

		var hint = Pools.meta.loadingScreen.controller.HintTextLocalizer;
		Assert.StartsWith("loadingscreen.", hint.key);
		Assert.Equal(Localization.GetContent(hint.key), hint.GetComponent<TMPro.TMP_Text>().text);
		Assert.True(hint.gameObject.activeSelf);
	}

	[Fact]
	public void OptionsSwitchSoundOffForGoodAndShowTheCredits()
	{
		var save = GameStart.NewSaveFolder();
		GameStart.StartOnWorldMap(save);
		Click(Open<WorldMapHUDButtonsController>().GetComponentInChildren<OptionsButtonBehaviour>());
		var options = Open<OptionsMenuController>();
		Click(options.soundToggle);
		Click(options.CreditsButton);
		Click(Open<CreditsController>().Close);
		Assert.Null(Open<CreditsController>());
		Click(options.closeButton);
		Assert.Null(Open<OptionsMenuController>());

		GameStart.Start(save);
		Click(Open<WorldMapHUDButtonsController>().GetComponentInChildren<OptionsButtonBehaviour>());
		options = Open<OptionsMenuController>();
		Assert.False(Pools.meta.audioSettings.soundEffectsEnabled);
		Assert.True(Pools.meta.audioSettings.musicEnabled);
		Assert.False(options.soundToggle.isOn);
		Assert.True(options.musicToggle.isOn);
	}

	// The shipped meta_game.json has the feedback popup switched off; the test switches it on.
	[Fact]
	public void AFinishedLevelAsksForFeedbackWhichIsTrackedAndRemembered()
	{
		GameStart.Start(GameStart.NewSaveFolder());
		ConfigService.GetConfig<MetaGameConfig>().show_level_feedback_popup = true;
		Pools.core.ReplaceGameOver(Outcome.Won);
		RunUntil(() => Open<FeedbackPopupController>() != null);
		var feedback = Open<FeedbackPopupController>();
		feedback.difficultySlider.value = 0.8f;
		feedback.remarks.text = "too many bushes";
		Click(feedback.emotionsGroup.transform.Find("Fun"));
		Click(feedback.submitButton);

		var call = Alsanor.Tracking.Tracking.calls.Last(c => c.Key == "feedback").Value;
		Assert.Equal("w1_1a", call["lvl"]);
		Assert.Equal(0.8f, call["dif"]);
		Assert.Equal("Fun", call["emo"]);
		Assert.Equal("too many bushes", call["fb"]);
		Assert.Equal(new[] { "w1_1a" }, FeedbackPopupController.ReadPlayerPrefs());
		Assert.Null(Open<FeedbackPopupController>());
		RunUntil(OnWorldMap);
		Assert.True(OnWorldMap());
	}

	static string Amount(UIScreen screen, ResourceType type)
	{
		return screen.GetComponentsInChildren<ResourcePanelController>().Single(p => p.resourceType == type).amountLabel.text;
	}

	[Fact]
	public void TheHudsAndTheInventoryShowWhatThePlayerHolds()
	{
		GameStart.StartOnWorldMap(GameStart.NewSaveFolder());
		var wood = Pools.meta.GetResource(ResourceType.Resource1) + 7;
		Pools.meta.AddResource(ResourceType.Resource1, 7);
		Pools.meta.AddCurrency(30);
		Pools.meta.AddResource(ResourceType.ItemC2, 3);
		GameStart.Run(1);

		Assert.Equal(wood.ToString(), Amount(Open<BasicResourcesHUDController>(), ResourceType.Resource1));
		Assert.Equal("30", Amount(Open<CurrencyResourceHUDController>(), ResourceType.Currency));
		Assert.Equal(Pools.meta.lives.value.ToString(), Open<LivesHUDController>().LivesDisplayPanel.livesLabel.text);
		Click(Open<WorldMapHUDButtonsController>().GetComponentInChildren<InventoryButtonBehaviour>());
		var inventory = Open<InventoryController>();
		Assert.Equal(15, inventory.GetComponentsInChildren<ResourcePanelController>().Length);
		Assert.Equal("3", Amount(inventory, ResourceType.ItemC2));
		Assert.Equal("0", Amount(inventory, ResourceType.ItemM));
		Click(inventory.closeButton);
		Assert.Null(Open<InventoryController>());
	}

	// Once its level is won, the daily wheel's button opens the wheel with the time server's time;
	// the first visit's bubble is dismissed, the spin grants the introduction reward and sets the
	// next spin a day ahead, so a second spin is refused.
	[Fact]
	public void TheDailyWheelSpinsOnceADay()
	{
		var save = GameStart.NewSaveFolder();
		GameStart.StartOnWorldMap(save);
		var unlockLevel = ConfigService.GetConfig<MetaGameConfig>().daily_wheel_unlock_level;
		Player.levelNodeStates[unlockLevel] = new LevelNodeState { current = LevelNodeState.States.Won };
		Pools.meta.playerStateService.instance.SavePlayerState();
		GameStart.Start(save);

		Click(Open<WorldMapHUDButtonsController>().GetComponentInChildren<DailyWheelButtonBehaviour>(), 30);
		var wheel = Open<DailyWheelController>();
		Click(wheel.GetComponentInChildren<DailyWheelSpeechbubble>()._speechbubble, 30);
		var spin = wheel.GetComponentInChildren<DailyWheelSpinButton>();
		Click(spin);
		RunUntil(() => Open<GrantBonusScreenController>() != null);
		Assert.Equal(BonusType.ExtraMoves.GetNameText(), Open<GrantBonusScreenController>().bonusNameLabel.text);
		var local = Player.GetLocalPlayerState();
		Assert.Equal(local.lastDailySpinAt.AddDays(1), local.nextDailySpinAt);
		GameStart.Run(100);
		Click(spin, 300);
		Assert.Equal(1, local.dailySpinAmountTotal);
	}
}
