/*
 * Runs a scripted first-upgrade tutorial for one habitat on the ShowUpgradeHabitatFirstTime map
 * step. Execute picks the first habitat in the group that is unlocked, configured, at upgrade
 * level 0, upgradable and not yet shown. If there is none, it advances the animation flow
 * directly. Otherwise a coroutine focuses the camera and opens the habitat popup with its exits
 * removed. It animates any missing coins into the HUD, then walks the player through upgrading and
 * skipping the timer for free. Finally it persists the habitat id in shownUpgradeHabitatTutorial
 * and resumes the flow, minus the excluded steps. Initialize must run before Execute, because it
 * creates the group Execute reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class TutorialUpgradeHabitatSystem : AWorldMapAnimationStepSystem, ISetPool, IInitializeSystem
{
	/// <summary>
	/// The constructor prunes ids already shown, and the pruning edits the caller's dictionary in
	/// place.
	/// </summary>
	readonly Dictionary<string, HabitatUpgradeTutorialConfig> _modifications;
	/// <summary>
	/// Set in Initialize; Execute would hit a null group without it.
	/// </summary>
	Group _habitatNodes;

	public TutorialUpgradeHabitatSystem(Pool metaPool, Dictionary<string, HabitatUpgradeTutorialConfig> modifications)
		: base(metaPool)
	{
		_modifications = RemoveShownHabitatNodes(metaPool, modifications);
	}

	public void Initialize()
	{
		_habitatNodes = worldPool.GetGroup(Matcher.AllOf(
			WorldMatcher.HabitatNode,
			WorldMatcher.HabitatConfig,
			WorldMatcher.HabitatNodeState,
			WorldMatcher.WorldNodeButtonLink
		));
	}

	static WorldMapAnimationState[] ExcludeFromFlow()
	{
		return new WorldMapAnimationState[]
		{
			// Never show a level info popup after that
			WorldMapAnimationState.ShowLevelInfoPopup,
			WorldMapAnimationState.ShowWorldNodesUnlockAnimation,
			WorldMapAnimationState.FocusUnlockedWorldNodeWithHighestPriority,
			WorldMapAnimationState.TriggerFocusedMission,
			WorldMapAnimationState.ShowMissionSlider,
			WorldMapAnimationState.FocusFinishedWorldNodeWithItem,
		};
	}

	static Dictionary<string, HabitatUpgradeTutorialConfig> RemoveShownHabitatNodes(Pool metaPool,
		Dictionary<string, HabitatUpgradeTutorialConfig> modifications)
	{
		IPlayerStateService playerStateService = metaPool.playerStateService.instance;
		PlayerState playerState = playerStateService.GetPlayerState();

		// The loop walks the player state list rather than the dictionary, so the Remove calls do
		// not disturb the enumeration.
		foreach (string habitatId in playerState.shownUpgradeHabitatTutorial)
		{
			if (modifications.ContainsKey(habitatId))
			{
				modifications.Remove(habitatId);
			}
		}

		return modifications;
	}

	void PersistShownHabitatNodeId(string habitatNodeId)
	{
		IPlayerStateService playerStateService = metaPool.playerStateService.instance;
		PlayerState playerState = playerStateService.GetPlayerState();
		playerState.shownUpgradeHabitatTutorial.Add(habitatNodeId);
	}

	public override WorldMapAnimationState animationStep { get { return WorldMapAnimationState.ShowUpgradeHabitatFirstTime; } }

	public override void Execute()
	{
		Entity habitatToShowTutorialFor = null;
		// Only the first matching habitat in group order is used in a run.
		foreach (Entity entity in _habitatNodes.GetEntities())
		{
			if (IsUnlocked(entity) &&
				IsConfiguredToShow(_modifications, entity) &&
				CanBeUpgradedFirstTime(entity) &&
				IsNeverShownBefore(metaPool, entity))
			{
				habitatToShowTutorialFor = entity;
				break;
			}
		}

		if (habitatToShowTutorialFor != null)
		{
			// Measured once, before the coroutine starts, so later coin changes do not alter the
			// dialog choice or the animation.
			int missingCoinsForFullUpgrade = GetMissingCoinsForUpgrading(habitatToShowTutorialFor);
			Promises.Promise.WithCoroutine<bool>(() =>
				DoTutorialRoutine(habitatToShowTutorialFor, missingCoinsForFullUpgrade));
		}
		else
		{
			ProcessAnimationState();
		}
	}

	private static int GetMissingCoinsForUpgrading(Entity habitatEntity)
	{
		var currentlyAvailableCoins = Pools.meta.resources.dict[ResourceType.Currency];
		var coinsNeededForUpgrading = GetCoinsNeededForUpgrading(habitatEntity);

		// For example, a cost of 120 with 50 coins gives 70, and 200 coins gives 0.
		return Math.Max(0, coinsNeededForUpgrading - currentlyAvailableCoins);
	}

	private static int GetCoinsNeededForUpgrading(Entity habitatEntity)
	{
		Habitat habitat = habitatEntity.habitatConfig.instance;
		// Level 0 is guaranteed by CanBeUpgradedFirstTime, so this reads upgrades[1]. That upgrade
		// must list a Currency cost, or the dictionary indexer throws.
		int nextUpgradeLvl = habitatEntity.habitatNodeState.nodeState.upgradeLevel + 1;
		HabitatUpgrade nextUpgrade = habitat.upgrades[nextUpgradeLvl];
		return nextUpgrade.costs[ResourceType.Currency];
	}

	private static bool IsConfiguredToShow(Dictionary<string, HabitatUpgradeTutorialConfig> modifications, Entity habitatEntity)
	{
		return modifications.ContainsKey(habitatEntity.habitatNode.instance.nodeId);
	}

	private static bool IsNeverShownBefore(Pool metaPool, Entity habitatEntity)
	{
		IPlayerStateService playerStateService = metaPool.playerStateService.instance;
		PlayerState playerState = playerStateService.GetPlayerState();
		return !playerState.shownUpgradeHabitatTutorial.Contains(habitatEntity.habitatNode.instance.nodeId);
	}

	private static bool IsUnlocked(Entity habitatEntity)
	{
		return habitatEntity.habitatNodeState.nodeState.current == TimerNodeState.States.Unlocked;
	}

	private static bool CanBeUpgradedFirstTime(Entity habitatEntity)
	{
		// Both the stored level and the node's own CanUpgrade check must agree.
		return habitatEntity.habitatNodeState.nodeState.upgradeLevel == 0
			   && habitatEntity.habitatNode.CanUpgrade(true);
	}

	IEnumerator DoTutorialRoutine(Entity habitatEntity, int missingCoins)
	{
		// The configured dialog switches to the missing-coins lines when the player cannot afford
		// the upgrade.
		CompanionDialog dialog = _modifications[habitatEntity.habitatNode.instance.nodeId].enough_coins_lines;
		if (missingCoins > 0)
		{
			dialog = _modifications[habitatEntity.habitatNode.instance.nodeId].missing_coins_lines;
		}

		worldPool.ReplaceCameraFocus(habitatEntity.worldNodeButtonLink.instance, 0f, 0.5f,
			new CameraFocusOptions
			{
				offset = new Vector2(0, 0.15f)
			});

		// Waits for the camera move to finish, then adds a short pause so the popup opens on a
		// settled view.
		while (worldPool.cameraController.controller.isAnimating)
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.15f);

		var button = habitatEntity.worldNodeButtonLink.instance as HabitatNodeButton;
		button.CloseMissionSliderAndWorldMapPopups();
		button.OnClick();

		var habitatPopupController = UIScreenLoader.FindUIScreen<HabitatPopupController>("Generated/UIScreens/HabitatPopup");
		// Stripping these listeners leaves the player no way to close the popup or skip the timer
		// outside the scripted steps.
		habitatPopupController.closeButton.onClick.RemoveAllListeners();
		habitatPopupController.Background.onClick.RemoveAllListeners();
		habitatPopupController.skipTimerButton.onClick.RemoveAllListeners();

		var companionDialogController = UIScreenLoader.Load<CompanionDialogController>("Generated/UIScreens/CompanionDialog");
		companionDialogController.StartDialog(dialog, 0f, 0f, CompanionDialogController.Size.Small);
		companionDialogController.SetSortingLayerName("UI+3");

		// Holds until the player has read the first line and the dialog is on index 1.
		while (companionDialogController.CurrentLineIndex < 1)
		{
			yield return null;
		}

		// Turning off the raycaster and clicks keeps taps from advancing the dialog during the
		// coin and highlight steps.
		companionDialogController.GetComponent<GraphicRaycaster>().enabled = false;
		companionDialogController.DisableClick();

		if (missingCoins > 0)
		{
			// Animate coins
			var currencyHudController = UIScreenLoader
				.FindUIScreen<CurrencyResourceHUDController>("Generated/UIScreens/CurrencyResourcesHUD")
				.GetComponentInChildren<ResourcePanelController>();

			// Splits the missing coins over at most 5 flying items. For 23 coins: 5 items,
			// remainder 3, 4 per step, so 4+4+4+4+7 = 23. For 3 coins: 3 items of 1 each.
			var amountOfItems = Math.Min(5, missingCoins);
			var coinsExceedItems = missingCoins > amountOfItems;
			var remainder = coinsExceedItems ? missingCoins % amountOfItems : 0;
			var amountPerStep = coinsExceedItems ? (missingCoins - remainder) / amountOfItems : 1;
			var stepCount = 0;
			var animating = true;

			SpendItemAnimationController spendItemAnimationController =
				UIScreenLoader.Load<SpendItemAnimationController>("Generated/UIScreens/SpendItemAnimation");

			// Each tween start claims the next step index. The last item also carries the
			// remainder, so the queued modifications add up to exactly missingCoins.
			spendItemAnimationController.onStartTween += () =>
			{
				var i = stepCount++;
				metaPool.AddResourceModification(ResourceType.Currency, amountPerStep + (i == amountOfItems - 1 ? remainder : 0));
			};

			spendItemAnimationController.onLastItemHit += () =>
			{
				// Once the last coin lands, the full upgrade cost is shown in red and the wait
				// loop below ends.
				habitatPopupController.TutorialRenderCurrencyLabelRed(GetCoinsNeededForUpgrading(habitatEntity));
				animating = false;
			};

			Camera uiCam = Pools.meta.uIRoot.camera;

			// Coins fly from the centre of the companion slot, in world space, to the currency
			// icon, converted to a screen point through the UI camera.
			var centerCompanionHolder = companionDialogController.companionSlot.rect.center;
			Vector3 worldFrom = companionDialogController.companionSlot.TransformPoint(centerCompanionHolder);

			var centerCurrencyIcon = currencyHudController.resourceIcon.rectTransform.rect.center;
			Vector3 worldTo = currencyHudController.resourceIcon.rectTransform.TransformPoint(centerCurrencyIcon);

			Vector2 screenTo = RectTransformUtility.WorldToScreenPoint(uiCam, worldTo);

			spendItemAnimationController.AnimateCanvasSpace(ResourceType.Currency.GetAsset(), amountOfItems, worldFrom, screenTo);
			while (animating)
			{
				yield return null;
			}
		}

		habitatPopupController.highLightMaskRender.RenderMask(0.5f, habitatPopupController.tutorialUpgradeResourcesRect);
		while (habitatPopupController.highLightMaskRender.IsTweening())
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.25f);

		// The mask stays visible but no longer blocks raycasts, so the upgrade button under it can
		// be clicked.
		habitatPopupController.highLightMaskRender.highlightMaskCanvasGroup.blocksRaycasts = false;
		habitatPopupController.highLightMaskRender.highlightMaskCanvasGroup.interactable = false;

		habitatPopupController.DisableSkipCostsTextUpdate(true);
		habitatPopupController.DisableClickableBehaviours();

		// Blink arrow
		habitatPopupController.tutorialArrow.gameObject.SetActive(true);
		float arrowStartPosY = habitatPopupController.tutorialArrow.transform.position.y;
		float arrowEndPosY = arrowStartPosY + 0.25f;
		// An infinite yoyo tween with From starts the arrow 0.25 units higher and bobs it until
		// the click handler kills it.
		habitatPopupController.tutorialArrow
			.DOMoveY(arrowEndPosY, 0.75f).SetLoops(-1, LoopType.Yoyo).From();

		var didClick = false;
		habitatPopupController.upgradeButton.onClick.AddListener(() =>
		{
			DOTween.Kill(habitatPopupController.tutorialArrow);
			habitatPopupController.tutorialArrow.gameObject.SetActive(false);

			// Grants the missing coins and upgrades for free, then records a modification of minus
			// missingCoins. This offsets the plus-missingCoins modifications queued during the
			// coin animation.
			metaPool.AddResource(ResourceType.Currency, missingCoins, false);
			habitatPopupController.UpgradeForFree();
			metaPool.AddResourceModification(ResourceType.Currency, -missingCoins);

			didClick = true;
		});

		while (!didClick)
		{
			yield return null;
		}

		// The tutorial handler is removed so later clicks do not grant coins or upgrade again.
		habitatPopupController.upgradeButton.onClick.RemoveAllListeners();

		companionDialogController.Next();

		habitatPopupController.highLightMaskRender.RenderMask(0.5f, habitatPopupController.tutorialUpgradeButtonRect);
		// The loop ends as soon as either the highlight tween finishes or the dialog reaches its
		// third line.
		while (habitatPopupController.highLightMaskRender.IsTweening() && companionDialogController.CurrentLineIndex < 2)
		{
			yield return null;
		}

		habitatPopupController.skipCostsText.SetText(Localization.commonFree);

		yield return new WaitForSeconds(2f);

		// The mask is again made click-through so the skip-timer button can be pressed.
		habitatPopupController.highLightMaskRender.highlightMaskCanvasGroup.blocksRaycasts = false;
		habitatPopupController.highLightMaskRender.highlightMaskCanvasGroup.interactable = false;

		var didSkipTimerClick = false;
		habitatPopupController.skipTimerButton.onClick.AddListener(() =>
		{
			didSkipTimerClick = true;
		});

		while (!didSkipTimerClick)
		{
			yield return null;
		}

		habitatPopupController.skipTimerButton.onClick.RemoveAllListeners();

		companionDialogController.Next();

		var didDialogClose = false;
		var screenGroup = metaPool.GetGroup(MetaMatcher.UIScreenConfiguration);
		// The dialog's close is detected when its UI screen configuration component leaves the
		// group. The handler is unsubscribed once the close has been seen.
		Group.GroupChanged onScreenRemoved = (@group, entity, index, component) =>
		{
			var c = (UIScreenConfigurationComponent) component;
			if (c.path == "Generated/UIScreens/CompanionDialog")
			{
				didDialogClose = true;
			}
		};
		screenGroup.OnEntityRemoved += onScreenRemoved;

		while (!didDialogClose)
		{
			yield return null;
		}

		screenGroup.OnEntityRemoved -= onScreenRemoved;

		// The timer is skipped only after the dialog has closed. The id is then persisted, and the
		// flow resumes without the steps listed in ExcludeFromFlow.
		habitatPopupController.SkipTimerForFree();

		PersistShownHabitatNodeId(habitatEntity.habitatNode.instance.nodeId);
		ProcessAnimationState(ExcludeFromFlow());
	}
}
