/*
 * Drives one habitat node on the world map through its upgrade cycle: it shows a timer popup with
 * the next upgrade's costs, takes resources to start a timed upgrade, and when the timer ends
 * applies the new level, grants its bonus, finishes matching missions and saves. SetState is the
 * hub; Init calls it with the saved state, and the habitat popup's close handler calls it to
 * rebuild the UI. State lives both in the entity's habitatNodeState component and in local fields
 * that SetState refreshes only when state or level changes. Timer completion flows from
 * UpgradeTimerCoroutine to PerformUpgrade to UpgradeRoutine.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NLog;
using Entitas;
using UnityEngine;
using Alsanor.Foundation.Json;
using UnityEngine.Events;
using Alsanor.Services.ErrorAnalytics;
using Log = NLog.Log;

[RequireComponent(typeof(HabitatNodeButtonView))]
public class HabitatNodeButton : WorldNodeButton
{
	public HabitatNodeButtonView view;
	/// <summary>
	/// Passed to the timer popup's Setup when it is first created.
	/// </summary>
	public bool mirroredDialogPopup;

	TimerNodePopup _timerNodePopup;
	HabitatPopupController _habitatPopup;
	Pool _worldPool;
	Pool _metaPool;
	List<GroupObserverBehaviour> _observers;

	/// <summary>
	/// _state and _upgradeLevel let SetState detect a change; _newUpgradeLevel is the level this
	/// node will reach, and _currentUpgrade is the upgrade entry at that level.
	/// </summary>
	TimerNodeState.States _state;
	int _upgradeLevel;
	int _newUpgradeLevel;
	HabitatUpgrade _currentUpgrade;

	/// <summary>
	/// _timerFinished makes the next click perform the upgrade, and SetState clears it on any
	/// change. _timerSkipped is set by the habitat popup's skip button and cleared in
	/// UpgradeRoutine.
	/// </summary>
	bool _timerFinished;
	bool _timerSkipped;

	#region WorldNodeButton Interface/Overrides

	/// <summary>
	/// Must run before any other member, since the pools are only assigned here; playTransition is
	/// false so loading a save plays no animations.
	/// </summary>
	public override void Init()
	{
		_worldPool = Pools.world;
		_metaPool = Pools.meta;

		// Init state from save file
		SetState(worldNodeEntity.habitatNodeState.nodeState.current, worldNodeEntity.habitatNodeState.nodeState.upgradeLevel, playTransition: false);
	}

	/// <summary>
	/// Ignored while any world node is selected. A finished timer wins over opening popups.
	/// Replacing the timer popup with the habitat popup also hooks its close event so SetState can
	/// restore the timer popup.
	/// </summary>
	public override void OnClick()
	{
		if(_worldPool.hasSelectedWorldNode)
		{
			return;
		}

		if(_timerFinished)
		{
			PerformUpgrade();
		}
		else if(_timerNodePopup && !_habitatPopup)
		{
			CloseTimerNodePopup();

			_worldPool.SetSelectedWorldNode(worldNodeEntity.habitatNode.instance.nodeId);
			_habitatPopup = UIScreenLoader.Load<HabitatPopupController>("Generated/UIScreens/HabitatPopup");
			_habitatPopup.onClose += () =>
			{
				_habitatPopup = null;

				// Reset the state to remove any ui elements
				SetState(worldNodeEntity.habitatNodeState.nodeState.current, worldNodeEntity.habitatNodeState.nodeState.upgradeLevel, false);
			};
			_habitatPopup.skipTimerButton.onClick.AddListener(() =>
			{
				_timerSkipped = true;
			});
		}
		else if(worldNodeEntity.habitatNodeState.nodeState.current == TimerNodeState.States.Finished ||
				worldNodeEntity.habitatNodeState.nodeState.current == TimerNodeState.States.Unlocked ||
				worldNodeEntity.habitatNodeState.nodeState.current == TimerNodeState.States.TimerRunning)
		{
			_worldPool.SetSelectedWorldNode(worldNodeEntity.habitatNode.instance.nodeId);
			_habitatPopup = UIScreenLoader.Load<HabitatPopupController>("Generated/UIScreens/HabitatPopup");
		}
	}

	/// <summary>
	/// Does nothing while the slider or mission slider is animating; otherwise it queues a slider
	/// action and collapses every TimerNodePopup on screen except this node's.
	/// </summary>
	public void CloseMissionSliderAndWorldMapPopups()
	{
		if(_worldPool.hasSlider && _worldPool.slider.controller.IsAnimating)
		{
			return;
		}

		if(_worldPool.hasMissionSlider && _worldPool.missionSlider.controller.isAnimating)
		{
			return;
		}

		_worldPool.CreateEntity().AddSliderAction(0);

		// Close all popups which are not this one.
		var popups = _metaPool.GetEntities(MetaMatcher.UIScreen);
		foreach(var popupEntity in popups)
		{
			var uiScreenConfiguration = popupEntity.uIScreenConfiguration;
			var uiScreen = popupEntity.uIScreen;
			if(uiScreenConfiguration.path == "Generated/UIScreens/TimerNodePopup")
			{
				var popup = uiScreen.instance as TimerNodePopup;
				if(popup != _timerNodePopup)
				{
					popup.Expanded = false;
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Closes the popup first so each branch starts without one; Unlocked and TimerRunning reopen
	/// it.
	/// </summary>
	public void SetState(TimerNodeState.States state, int upgradeLevel, bool playTransition = true)
	{
		CloseTimerNodePopup();

		var changed = _state != state || _upgradeLevel != upgradeLevel;
		if(changed) // Check for new level so we can play animation
		{
			_timerFinished = false;

			_upgradeLevel = upgradeLevel;
			_state = state;

			var habitat = worldNodeEntity.habitatConfig.instance;
			var maxUpgrade = habitat.upgrades.Count;

			// Caps at the number of upgrades: with 3 upgrades, level 1 gives 2 and level 3 stays
			// 3.
			_newUpgradeLevel = Mathf.Min(upgradeLevel + 1, maxUpgrade);
			_currentUpgrade = habitat.upgrades[_newUpgradeLevel];
		}

		switch(state)
		{
			case TimerNodeState.States.Locked:
				CloseTimerNodePopup();
				break;
			case TimerNodeState.States.Unlocked:
				if(!_habitatPopup)
				{
					ShowTimerNodePopup(_currentUpgrade, false); // Unlocked. Timer not running
				}
				if(playTransition)
				{
					// Level 0 has no completed upgrade, so no finished animation plays when a node
					// first unlocks.
					if(changed && upgradeLevel > 0)
					{
						view.ShowTimerFinishedAnimation(upgradeLevel);
					}
				}
				break;
			case TimerNodeState.States.TimerRunning:
				// Stops any coroutine already running on this component so only one timer loop
				// updates the popup.
				StopAllCoroutines();
				if(!_habitatPopup)
				{
					ShowTimerNodePopup(_currentUpgrade, true); // Timer is running
				}
				StartCoroutine(UpgradeTimerCoroutine());
				if(changed)
				{
					view.ShowTimerRunningAnimation(upgradeLevel);
				}
				break;
			case TimerNodeState.States.Finished:
				CloseTimerNodePopup();
				if(playTransition)
				{
					if(changed)
					{
						view.ShowTimerFinishedAnimation(upgradeLevel);
					}
				}
				break;
			case TimerNodeState.States.StartTimerDelayed:
				StartCoroutine(StartRebuildingDelayed());
				break;
			case TimerNodeState.States.Finishing:
				StartHabitatUpgrade();
				break;
		}

		// Runs on every call, changed or not.
		view.UpdateUpgradeVisuals(upgradeLevel);
	}

	/// <summary>
	/// Waits 0.6 seconds before taking resources and starting the upgrade.
	/// </summary>
	IEnumerator StartRebuildingDelayed()
	{
		yield return new WaitForSeconds(0.6f);
		StartHabitatUpgrade();
	}

	/// <summary>
	/// With no current upgrade nothing happens. If costs can't be paid and currency is among the
	/// missing resources, the shop opens; closing it while still short puts the node back to
	/// Unlocked. If the payment succeeds, tracking, a breadcrumb and a sound run, then the timer
	/// starts with the upgrade's duration.
	/// </summary>
	void StartHabitatUpgrade()
	{
		if(_currentUpgrade == null)
		{
			return;
		}

		_metaPool.SubtractResources(
			_currentUpgrade.costs,
			Tracker.HCT.Upgrade,
			"habitat",
			NodeTrackingId(),
			false,
			(missingResources) =>
			{
				// Open the shop
				if(missingResources.ContainsKey(ResourceType.Currency))
				{
					var shop = UIScreenShop.Open("habitat", Tracker.HCT.Upgrade) as ShopController;
					if(shop == null)
					{
						return;
					}
					shop.onClose += () =>
					{
						if(!_metaPool.HasResources(_currentUpgrade.costs))
						{
							worldNodeEntity.UpdateHabitatState(TimerNodeState.States.Unlocked);
						}
					};
				}
			}, () =>
			{
				// Resources taken, Start Upgrade, Track Upgrade, Add Sound, Start Timer
				TrackHabitatUpgrade();

				AddBreadcrumbForHabitatUpgrade();

				// Sounds
				PlayUpgradeSound();

				SetHabitatStateToTimerRunning(_currentUpgrade.duration); // Update state
			}
		);
	}

	/// <summary>
	/// Edits the existing state object, then replaces the component so the change is published. A
	/// timer of 60 sets completeTime one minute after now.
	/// </summary>
	void SetHabitatStateToTimerRunning(float timer)
	{
		var nodeState = worldNodeEntity.habitatNodeState.nodeState;
		nodeState.current = TimerNodeState.States.TimerRunning;
		nodeState.completeTime = TimeService.UtcNow.AddSeconds(timer);
		worldNodeEntity.ReplaceHabitatNodeState(nodeState);
	}

	static void PlayUpgradeSound()
	{
		Pools.meta.AddSoundEffect(SoundEffectName.ConstructionStarted);
	}

	static void AddBreadcrumbForHabitatUpgrade()
	{
		ErrorAnalytics.AddBreadcrumb("Habitat upgrade started");
	}

	void TrackHabitatUpgrade()
	{
		// Uses the level before the upgrade is applied, as does NodeTrackingId.
		Tracker.instance.TrackEvent("start_habitat", NodeTrackingId(), worldNodeEntity.habitatNodeState.nodeState.upgradeLevel.ToString());
	}

	/// <summary>
	/// No-op without a timer popup; otherwise shows the player's current amount for each cost type.
	/// </summary>
	public void UpdatePlayerResources(Dictionary<ResourceType, int> costs)
	{
		if(_timerNodePopup)
		{
			foreach(var cost in costs)
			{
				var resource = _metaPool.GetResource(cost.Key, true);
				_timerNodePopup.UpdateResource(cost.Key, resource);
			}
		}
	}

	protected void CloseTimerNodePopup()
	{
		if(!_timerNodePopup)
		{
			return;
		}

		_timerNodePopup.Close();
		// Nulled so later checks treat the popup as gone.
		_timerNodePopup = null;
	}

	/// <summary>
	/// True when any non-retained FinishHabitatNode mission names this node's habitatId in its
	/// additionalData, compared case-insensitively; the loop keeps going after a match but the
	/// result is the same.
	/// </summary>
	bool IsMissionAvailableForHabitat
	{
		get
		{
			var missions = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.Mission).NoneOf(WorldMatcher.MissionRetained));

			var habitatRequirementMet = false;
			foreach(var missionEntity in missions.GetEntities())
			{
				var mission = missionEntity.mission.instance;

				if(mission.type != MissionType.FinishHabitatNode)
				{
					continue;
				}

				if(!(worldNodeEntity.habitatNode.instance.habitatId).EqualsIgnoreCase(mission.additionalData["habitatId"]))
				{
					continue;
				}

				habitatRequirementMet = true;
			}
			return habitatRequirementMet;
		}
	}

	/// <summary>
	/// Both observers are attached to the popup and refresh its resource counts: one when a
	/// Resources entity is added, one when a ResourcesModifier entity is added or removed. They are
	/// kept in _observers so a reused popup can drop them.
	/// </summary>
	void InitializeObservers(HabitatUpgrade upgrade)
	{
		var obs = _metaPool.GetGroup(MetaMatcher.Resources).AddObserver(_timerNodePopup, GroupEventType.OnEntityAdded);
		obs.OnChange += (e) =>
		{
			UpdatePlayerResources(upgrade.costs);
		};
		_observers.Add(obs);

		obs = _metaPool.GetGroup(MetaMatcher.ResourcesModifier).AddObserver(_timerNodePopup, GroupEventType.OnEntityAddedOrRemoved);
		obs.OnChange += (e) =>
		{
			UpdatePlayerResources(upgrade.costs);
		};
		_observers.Add(obs);
	}

	void DestroyExistingObservers()
	{
		// Walks backwards so RemoveAt doesn't shift entries not yet visited.
		for(var i = _observers.Count - 1; i >= 0; i--)
		{
			var observer = _observers[i];
			Destroy(observer);
			_observers.RemoveAt(i);
		}
	}

	#region UpgradeMissions

	/// <summary>
	/// Unlike IsMissionAvailableForHabitat, this matches on observedWorldNodeId and includes
	/// retained missions.
	/// </summary>
	Entity[] GetdMissionEntities()
	{
		var missions = _worldPool.GetEntities(
			WorldMatcher.Mission
		).Where(m => m.mission.type == MissionType.FinishHabitatNode &&
		             m.mission.observedWorldNodeId == worldNodeEntity.habitatNode.instance.nodeId).ToArray();

		return missions;
	}

	#endregion

	#region UpgradeReward

	/// <summary>
	/// Bonus types without a case only log a warning.
	/// </summary>
	void PerformReward(BonusType bonus, float value)
	{
		switch(bonus)
		{
			case BonusType.UnlimitedLives:
				PerformUnlimitedLives(value);
				break;
			case BonusType.PermanentScoreBonus:
				PerformPermanentScoreBonus(value);
				break;
			case BonusType.PermanentExtraLives:
				PerformPermanentExtraLives(value);
				break;
			default:
				Log.Warn(string.Format("Perform reward not implemented for {0}.", bonus));
				break;
		}
	}

	void PerformUnlimitedLives(float timeInSeconds)
	{
		_metaPool.AddUnlimitedLives(timeInSeconds);
	}

	void PerformPermanentScoreBonus(float valueInPercent)
	{
		var playerData = _metaPool.playerStateService.instance.GetPlayerState();
		// Converts percent to a fraction: a value of 10 adds 0.1.
		playerData.scoreBonus += valueInPercent / 100;
	}

	void PerformPermanentExtraLives(float additionalLives)
	{
		var playerData = _metaPool.playerStateService.instance.GetPlayerState();
		// The cast truncates, so 1.9 adds one life. Current lives also rise by one; with maxLives
		// going from 5 to 6 and 4 lives, lives become 5 and the last argument is false.
		playerData.maxLives += (int)additionalLives;

		var playerLive = _metaPool.lives.value + 1;
		_metaPool.ReplaceLives(playerLive, playerData.maxLives, _metaPool.lives.nextRefillTime, _metaPool.lives.unlimitedLivesEndTime, playerLive >= playerData.maxLives);
	}

	#endregion

	/// <summary>
	/// Recomputes time left every frame from the component captured at start. Progress is elapsed
	/// over duration: a 100 second upgrade with 25 seconds left shows 0.75. A completeTime already
	/// passed skips the loop.
	/// </summary>
	IEnumerator UpgradeTimerCoroutine()
	{
		var stateComponent = worldNodeEntity.habitatNodeState;
		var timeLeft = stateComponent.nodeState.completeTime - TimeService.UtcNow;
		while(timeLeft.TotalSeconds > 0)
		{
			if(_timerNodePopup)
			{
				_timerNodePopup.UpdateTimer(timeLeft, 1.0f - (float)timeLeft.TotalSeconds / _currentUpgrade.duration);
			}
			yield return null;
			timeLeft = stateComponent.nodeState.completeTime - TimeService.UtcNow;
		}

		// With the timer popup visible and no skip, the player must confirm through the popup or a
		// click; otherwise it waits for the habitat popup to close, then 0.3 seconds, and upgrades
		// automatically.
		if(_timerNodePopup && !_timerSkipped)
		{
			_timerFinished = true;
			_timerNodePopup.onFinishTimerNode += () =>
			{
				PerformUpgrade();
			};
			_timerNodePopup.SetTimerFinished(true);
		}
		else
		{
			// Autotrigger the animation only if the popup is not visible / habitat menu was closed
			while(_habitatPopup)
			{
				yield return null;
			}
			
			yield return new WaitForSeconds(0.3f);
			PerformUpgrade();
		}
	}

	void PerformUpgrade()
	{
		Tracker.instance.TrackEvent("end_habitat", NodeTrackingId(), worldNodeEntity.habitatNodeState.nodeState.upgradeLevel.ToString());
		StartCoroutine(UpgradeRoutine());
	}

	string NodeTrackingId()
	{
		// Node id, an underscore, then the current upgrade level.
		return string.Format("{0}_{1}", worldNodeEntity.habitatNode.instance.nodeId, worldNodeEntity.habitatNodeState.nodeState.upgradeLevel);
	}

	/// <summary>
	/// Holds the world in an animation flow: a slider category modifier lives until the end, the
	/// camera focuses on this node, and the routine waits 0.5 seconds and then until the slider is
	/// no longer open.
	/// </summary>
	IEnumerator UpgradeRoutine()
	{
		_metaPool.AddSoundEffect(SoundEffectName.HabitatConstructionFinished);

		_timerSkipped = false;
		_worldPool.isAnimationFlowRunning = true;

		var tabModifier = _worldPool.CreateEntity()
			.AddSliderCategoryModifier(-1, true, false);
		_worldPool.CreateEntity()
			.AddSliderAction(0);

		_worldPool.ReplaceCameraFocus(this, 0f, 0.5f, new CameraFocusOptions { offset = new Vector2(0, 0.1f) });
		if(_worldPool.hasWorldPointer)
		{
			_worldPool.RemoveWorldPointer();
		}

		yield return new WaitForSeconds(0.5f);

		while(_worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Open)
		{
			yield return null;
		}

		var config = worldNodeEntity.habitatConfig.instance;
		var maxUpgrade = config.upgrades.Count;

		var reward = _currentUpgrade.bonusType;
		var rewardAmount = _currentUpgrade.bonusValue;
		// With 3 upgrades, reaching level 2 leaves the node Unlocked; reaching 3 makes it
		// Finished.
		var newState = _newUpgradeLevel < maxUpgrade ? TimerNodeState.States.Unlocked : TimerNodeState.States.Finished;

		// Writes the new level into the player's progress for the current world, keyed by
		// habitatId, before saving below.
		var worldProgress = _metaPool.playerStateService.instance.GetPlayerState().worldProgresses[_metaPool.currentWorldConfig.config.worldId];
		worldProgress.habitats[worldNodeEntity.habitatNode.instance.habitatId] = _newUpgradeLevel;

		// Prepare for animation
		worldNodeEntity.AddPreviousHabitatNodeState(new HabitatNodeState(worldNodeEntity.habitatNodeState.nodeState));
		worldNodeEntity.ReplaceHabitatNodeState(new HabitatNodeState
		{
			current = newState,
			completeTime = worldNodeEntity.habitatNodeState.nodeState.completeTime, // keep the old complete time
			upgradeLevel = _newUpgradeLevel
		});

		PerformReward(reward, rewardAmount);

		_metaPool.playerStateService.instance.SavePlayerState();

		var crossWorldmissions = GetdMissionEntities();
		foreach(var unlockMission in crossWorldmissions)
		{
			// int.Parse throws if the value isn't an integer.
			var missionUpgradeLevel = int.Parse(unlockMission.mission.additionalData["upgrade_level"]);
			
			// Update the mission if the level is equal or smaller
			if(missionUpgradeLevel <= _newUpgradeLevel)
			{
				unlockMission.isMissionFinished = true;
			}
		}

		// Reset state before animation, so the building doesn't interfere with the inflate animation
		if(worldNodeEntity.hasPreviousHabitatNodeState)
		{
			worldNodeEntity.RemovePreviousHabitatNodeState();
		}

		yield return new WaitForSeconds(3);

		// The bonus is granted through an entity; the loop waits until that entity is destroyed.
		var bonusEntity = _metaPool.CreateEntity()
			.AddBonus(reward, rewardAmount)
			.AddBonusAction(BonusActionType.GrantBonus);

		while(_metaPool.HasEntity(bonusEntity))
		{
			yield return null;
		}

		// Cleanup only after the bonus is processed, then the world map plays its mission slider
		// flow.
		_worldPool.DestroyEntity(tabModifier);
		_worldPool.isAnimationFlowRunning = false;
		_worldPool.ReplaceWorldMapAnimationState(new Queue<WorldMapAnimationState>(
			new[]
			{
				WorldMapAnimationState.StartWorldMapAnimationFlow,
				WorldMapAnimationState.ShowMissionSlider,
				WorldMapAnimationState.FinishWorldMapAnimationFlow
			}));
	}

	#region Timer Node Popup

	/// <summary>
	/// No popup appears unless a mission needs this habitat. A new popup gets a fresh observer
	/// list; a reused one drops its old observers and swaps in the new costs.
	/// </summary>
	void ShowTimerNodePopup(HabitatUpgrade upgrade, bool timerRunning)
	{
		if(!IsMissionAvailableForHabitat)
		{
			return;
		}

		if(!_timerNodePopup)
		{
			_timerNodePopup = UIScreenLoader.Load<TimerNodePopup>("Generated/UIScreens/TimerNodePopup");
			_timerNodePopup.Setup(_worldPool, this, string.Empty, upgrade.costs, view.dialogWorldPosition, mirroredDialogPopup);
			_observers = new List<GroupObserverBehaviour>();
		}
		else
		{
			DestroyExistingObservers();
			_timerNodePopup.SetResources(upgrade.costs);
		}

		InitializeObservers(upgrade);
		UpdatePlayerResources(upgrade.costs);

		_timerNodePopup.SetCollapsedIconsActive(timerRunning);

		// Clears old handlers so the expand button ends up with exactly one; expanding plays a
		// sound, collapses other popups and then acts like a click.
		_timerNodePopup.RemoveAllListeners();
		_timerNodePopup.expandButton.onClick.AddListener(() =>
		{
			_metaPool.AddSoundEffect(SoundEffectName.Speechbubble);
			CloseMissionSliderAndWorldMapPopups();
			OnClick();
		});
	}

	#endregion
}
