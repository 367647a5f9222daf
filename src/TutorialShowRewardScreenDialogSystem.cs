/*
 * Plays a tutorial on the game-won popup when a level ends with rewards or next node ids. Execute
 * only starts a coroutine, which waits each frame until the won popup screen exists and then picks
 * one of two paths. The animated path runs when a habitat or world exit item is rewarded for the
 * first time and is either a cost in some habitat's next upgrade or a world exit item. It stages
 * the companion, a built dialog and a highlight, then waits for the popup to close before marking
 * the item as shown. Otherwise a per-level dialog from the config is shown when one exists.
 * NeverShownBeforeFor and PersistShownResourceFirstTimeFound share the player state's
 * showTutorialForFirstResource collection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class TutorialShowRewardScreenDialogSystem : AWorldMapAnimationStepSystem
{
	/// <summary>
	/// Level-node id to dialog; it is looked up only after ContainsKey has confirmed the current
	/// node id.
	/// </summary>
	readonly Dictionary<string, CompanionDialog> _config;

	public TutorialShowRewardScreenDialogSystem(Pool metaPool, Dictionary<string, CompanionDialog> rewardScreenDialogs) :
		base(metaPool)
	{
		_config = rewardScreenDialogs;
	}

	public override WorldMapAnimationState animationStep { get { return WorldMapAnimationState.ShowGameWonPopup; } }

	public override void Execute()
	{
		if (metaPool.hasGameSession)
		{
			// Execute returns at once; all waiting and UI work happens in the coroutine.
			if (GotRewards() || GotNextNodeIds())
			{
				Promises.Promise.WithCoroutine<bool>(WaitForWonScreenRoutine);
			}
		}
	}

	private IEnumerator WaitForWonScreenRoutine()
	{
		// All is true while no UI screen entities exist at all, so the loop also waits through the
		// frames before any screen has loaded.
		while (metaPool.GetEntities(MetaMatcher.UIScreen)
			.All(e => e.uIScreenConfiguration.path != "Generated/UIScreens/GameResultPopupWon"))
		{
			yield return null;
		}

		var rewards = metaPool.gameSession.rewards;

		// Undefined when no reward is a habitat or world exit item.
		ResourceType resourceItem = GetItemResourceFrom(rewards);

		// The configured dialog needs only some reward plus an entry for this level node, whatever
		// the reward type is.
		bool hasTutorialConfig = GotRewards() &&
			_config.ContainsKey(metaPool.gameSession.levelNode.nodeId);

		bool hasRewards = GotRewards();
		bool hasCompanionOrWorldItem = HasCompanionOrWorldItem(rewards);
		bool neverShown = NeverShownBeforeFor(resourceItem);
		// For habitat items this means the item appears in the next upgrade costs of some habitat.
		bool hasHabitatOrExitItem =
			GetHabitatForItem(resourceItem) != null ||
			resourceItem.GetItemCategory() == ResourceItemCategory.WorldExitItems;

		// All four must hold; for example, a habitat item already in showTutorialForFirstResource
		// falls through to the configured dialog instead.
		bool shouldAnimateResourceInPanel = hasRewards &&
			hasCompanionOrWorldItem &&
			neverShown &&
			hasHabitatOrExitItem;

		// When both flags are true, the animated branch wins and the configured dialog is not
		// shown.
		if (hasTutorialConfig || shouldAnimateResourceInPanel)
		{
			GameResultPopupWonController gameResultPopup =
				UIScreenLoader.FindUIScreen<GameResultPopupWonController>("Generated/UIScreens/GameResultPopupWon");

			if (shouldAnimateResourceInPanel)
			{
				AnimationDurations durations = AnimationDurations.instance;

				// Clicks stay off through the delays and staging until the highlight starts, so
				// the popup cannot be closed mid-sequence.
				gameResultPopup.DisableClickableBehaviours();
				yield return new WaitForSeconds(durations.rewardTutorialStartDelay);

				gameResultPopup
					.CompanionController
					.SetAnimationState(CompanionState.JumpDownToDialog);

				yield return new WaitForSeconds(durations.rewardTutorialDialogShowDelay);

				// A one-line dialog is built at runtime and spoken by the companion already shown
				// in the popup.
				var dialog = new CompanionDialog();
				dialog.lines = new CompanionDialogLine[] {
					GetDialogLines(resourceItem)
				};

				dialog.companion = gameResultPopup.CompanionController.companionType.Value;

				CompanionDialogController companionDialogController = GetCompanionDialogController();
				companionDialogController.StartDialog(dialog,
					0.5f, 1f, CompanionDialogController.Size.Default,
					null);

				// The layer name lifts the dialog above the won popup.
				companionDialogController.SetSortingLayerName("UI+1");

				gameResultPopup.MoveItemToCompanionPosition(durations.rewardTutorialSwapCompanionTime);

				yield return new WaitForSeconds(durations.rewardTutorialHighlightItemDelay);

				companionDialogController
					.highLightMaskRender
					.RenderMask(durations.rewardTutorialHighlightFadeInTime,
						1.5f, gameResultPopup.GetCompanionContainerCenter());

				gameResultPopup.EnableClickableBehaviours();

				var didCreateMission = false;
				if (resourceItem.GetItemCategory() == ResourceItemCategory.WorldExitItems)
				{
					didCreateMission = true;
					// SingleEntity expects exactly one exit node entity in the world pool.
					Entity exitNodeEntity = worldPool.GetEntities(WorldMatcher.ExitNode).SingleEntity();
					exitNodeEntity.isTutorialCreateFinishExitNodeMission = true;
				}

				// The onClose handler flips the flag, and the loop yields one frame at a time
				// until then.
				var wait = true;
				gameResultPopup.onClose += () =>
				{
					wait = false;
				};

				while (wait)
				{
					yield return null;
				}

				// The item is marked as shown only after the popup closes, so the first-time check
				// at 50 still sees it as new during the sequence.
				PersistShownResourceFirstTimeFound(resourceItem);

				// The follow-up map animation steps are queued only when the exit-node mission
				// flag was set above.
				if (didCreateMission)
				{
					ProcessAnimationState(
						WorldMapAnimationState.FocusFinishedWorldNodeWithItem,
						WorldMapAnimationState.FocusUnlockedWorldNodeWithHighestPriority,
						WorldMapAnimationState.ShowWorldNodesUnlockAnimation
					);
				}
			}
			else
			{
				CompanionDialogController.CompanionDialogDisplayOptions displayOptions = null;

				// Focuses the dialog on the icon of the first item reward; with no item reward,
				// displayOptions stays null.
				if (rewards.Any(r => r.Key.IsItemResource()))
				{
					var resource = rewards.First(r => r.Key.IsItemResource());
					ResourceType resourceType = resource.Key;

					CounterPanel panelToFocus = gameResultPopup.GetRewardPanel(resourceType);
					displayOptions = new CompanionDialogController.CompanionDialogDisplayOptions
					{
						canvasfocus = panelToFocus.icon.GetComponent<RectTransform>(),
						focusSize = 0.5f
					};
				}

				CompanionDialogController companionDialogController = GetCompanionDialogController();
				companionDialogController
					.StartDialog(_config[metaPool.gameSession.levelNode.nodeId], 0f, 1f,
						CompanionDialogController.Size.Default, displayOptions);

				companionDialogController.SetSortingLayerName("UI+1");
			}
		}
	}

	private CompanionDialogController GetCompanionDialogController()
	{
		return UIScreenLoader.Load<CompanionDialogController>("Generated/UIScreens/CompanionDialog");
	}

	private CompanionDialogLine GetDialogLines(ResourceType resourceItem)
	{
		// World exit items get a fixed key. Habitat items get text built from the item name and
		// the localized habitat name. Any other category gets the generic key.
		if (resourceItem.GetItemCategory() == ResourceItemCategory.WorldExitItems)
		{
			return new CompanionDialogLine
			{
				textkey = "tutorial.balloon.item",
				emotion = CompanionState.DialogHappy
			};
		}
		else
		if (resourceItem.GetItemCategory() == ResourceItemCategory.HabitatItems)
		{
			// On the animated path this is non-null, because shouldAnimateResourceInPanel required
			// a habitat for non-exit items.
			HabitatNode habitat = GetHabitatForItem(resourceItem);
			string habitatName = "habitat.name." + habitat.habitatId;

			string habitatNameLoc = Localization.GetContent(habitatName);
			string resourceName = resourceItem.GetNameText();

			string localizeId = Localization.TutorialHabitatItemWithItemHabitat(resourceName, habitatNameLoc);
			return new CompanionDialogLine
			{
				textkey = localizeId,
				emotion = CompanionState.DialogHappy
			};
		}
		else
		{
			return new CompanionDialogLine
			{
				textkey = "tutorial.reward.generic",
				emotion = CompanionState.DialogHappy
			};
		}
	}

	/// <summary>
	/// Returns the first qualifying key in the dictionary's enumeration order, so with several
	/// items only one is used.
	/// </summary>
	private ResourceType GetItemResourceFrom(Dictionary<ResourceType, int> rewards)
	{
		foreach (KeyValuePair<ResourceType, int> item in rewards)
		{
			ResourceType resource = item.Key;

			if (IsCompanionOrWorldItem(resource))
			{
				return resource;
			}
		}

		return ResourceType.Undefined;
	}

	private bool HasCompanionOrWorldItem(Dictionary<ResourceType, int> rewards)
	{
		// With no qualifying reward, this tests the category of Undefined.
		ResourceType itemResource = GetItemResourceFrom(rewards);
		return IsCompanionOrWorldItem(itemResource);
	}

	private bool IsCompanionOrWorldItem(ResourceType resource)
	{
		ResourceItemCategory category = resource.GetItemCategory();
		return (category == ResourceItemCategory.HabitatItems || category == ResourceItemCategory.WorldExitItems);
	}

	private HabitatNode GetHabitatForItem(ResourceType resource)
	{
		// For each habitat, only the costs of the next upgrade are checked. For example, at
		// upgrade level 0 with 3 upgrades, upgrades[1] is checked. The first habitat whose costs
		// contain the resource is returned.
		foreach (Entity habitatEntity in worldPool
			.GetEntities(Matcher.AllOf(WorldMatcher.HabitatNode, WorldMatcher.HabitatConfig, WorldMatcher.HabitatNodeState)))
		{
			Habitat habitat = habitatEntity.habitatConfig.instance;
			int upgradeCount = habitat.upgrades.Count;
			int nextLevelUpgrade = Mathf.Min(habitatEntity.habitatNodeState.nodeState.upgradeLevel + 1, upgradeCount);
			Dictionary<ResourceType, int> costs = habitat.upgrades[nextLevelUpgrade].costs;

			foreach (var cost in costs)
			{
				if (cost.Key == resource)
				{
					return habitatEntity.habitatNode.instance;
				}
			}
		}

		return null;
	}

	private void PersistShownResourceFirstTimeFound(ResourceType resource)
	{
		IPlayerStateService playerStateService = metaPool.playerStateService.instance;
		PlayerState playerState = playerStateService.GetPlayerState();

		// The check avoids adding the same resource twice.
		if (NeverShownBeforeFor(resource))
		{
			playerState.showTutorialForFirstResource.Add(resource);
		}
	}

	private bool NeverShownBeforeFor(ResourceType resource)
	{
		IPlayerStateService playerStateService = metaPool.playerStateService.instance;
		PlayerState playerState = playerStateService.GetPlayerState();

		return !playerState.showTutorialForFirstResource.Contains(resource);
	}

	private MissionComponent GetMissionExitResourceMission()
	{
		// Returns the first FinishExitNode mission's component, or null when none exists.
		Entity mission = worldPool.GetEntities(WorldMatcher.Mission).FirstOrDefault(e => e.mission.type == MissionType.FinishExitNode);
		return mission != null ? mission.mission : null;
	}
}
