/*
 * Drives a world's exit node, a timer node whose finish ends the world. Paying its item cost plays
 * a spend animation that reveals one item element per hit. Payment then starts the timer and marks
 * the world finished. Reaching Finished hides the view, live with a take-off animation, and may
 * load the next world or open the world browser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Substance.Collections;
using UnityEngine;

public class ExitNodeButton : TimerNodeButton
{
	/// <summary>
	/// Root object hidden once the node has finished.
	/// </summary>
	public GameObject				view;
	public Animation				finishAnimation;
	/// <summary>
	/// Elements revealed one per item hit; each shown element is removed from this list.
	/// </summary>
	public List<GameObject>			itemMElements;
	public Transform				itemAnimationPivot;

	private SpendItemAnimationController _animationController;
	/// <summary>
	/// Item cost entry chosen in PayResources and used by the animation and the transaction.
	/// </summary>
	private KeyValuePair<ResourceType, int> _ItemM;

	/// <summary>
	/// -1 matches no state, so the first SetState call always applies.
	/// </summary>
	private int _state = -1;

	/// <summary>
	/// Empty override, so tapping the node itself does nothing.
	/// </summary>
	public override void OnClick() {
	}

	public override void Init()
	{
		base.Init();
		
		SetState(worldNodeEntity.timerNodeState.nodeState.current, false);
	}
	
	public void SetState(TimerNodeState.States state, bool playTransition = true)
	{
		// Unlike the companion node, a repeated state is ignored even when called without a
		// transition.
		if (_state == (int)state)
		{
			return;
		}

		_state = (int)state;

		switch (state)
		{
			case TimerNodeState.States.Locked:
				ShowView();
				CloseTimerNodePopup();
				break;

			case TimerNodeState.States.Unlocked:
				ShowView();
				ShowExitNodePopup(state);
				break;

			case TimerNodeState.States.TimerRunning:
				ShowView();
				ShowExitNodePopup(state);
				break;

			case TimerNodeState.States.Finished:
				HideView(playTransition);
				CloseTimerNodePopup();
				// Marks the world finished each time Finished is applied, including the
				// non-animated restore on Init.
				metaPool.FinishWorld(metaPool.currentWorldConfig.config.worldId);
				break;


		}
	}

	protected override void PlayFinishTimerNodeSound()
	{
		metaPool.AddSoundEffect(SoundEffectName.HotAirBalloonTakeOff);
	}

	private void ShowView()
	{
		view.SetActive(true);
		
		// Hide all ItemM Elements.
		foreach (var element in itemMElements)
		{
			element.SetActive(false);
		}
	}

	private void HideView(bool playTransition)
	{
		if (playTransition)
		{
			StartCoroutine(FinishAnimationRoutine());
		}
		else
		{
			view.SetActive(false); // Was finished, we get hidden
		}
	}

	private IEnumerator FinishAnimationRoutine()
	{
		worldPool.isAnimationFlowRunning = true;

		// focus on node.
		float cameraPanTime = 0.5f;
		worldPool.ReplaceCameraFocus(this, 0, cameraPanTime, null);
		// Waits 0.6 seconds, a little longer than the 0.5-second pan, before tracking and playing
		// the animation.
		yield return new WaitForSeconds(0.6f);
		Tracker.instance.FunnelTracker().TrackEndOfWorld();
		finishAnimation.Play();

		while (finishAnimation.isPlaying) 
			yield return null;
		
		view.SetActive(false);
		// The animation-flow flag stays set from the pan until the animation ends and the view is
		// hidden.
		worldPool.isAnimationFlowRunning = false;
		ChangeWorld();
	}

	private void ChangeWorld() {
		FeaturesConfig featuresConfig = ConfigService.GetConfig<FeaturesConfig>();
		// Switching worlds happens only in cheat mode or when the world_browser feature is on.
		if(!metaPool.isCheatMode && !featuresConfig.world_browser) return;
		
		var config = ConfigService.GetConfig<WorldUnlocksConfig>();
		var finishedWorlds = metaPool.GetFinishedWorldsCount();
		// Uses the finished-world count as an index into the config keys; for example, 2 finished
		// worlds pick the third key, and a count at or past the key count gives null.
		string nextWorld = config.Count <= finishedWorlds ? null : config.Keys.ToArray()[finishedWorlds];
		if (!nextWorld.IsNullOrEmpty() && config.IsWorldAvailable(nextWorld, metaPool.isCheatMode)) {
			metaPool.sceneLoader.instance.SwitchWorldScene(nextWorld);
		} else {
			// With no next world, or one not yet available, the world browser opens on its content
			// teaser.
			var worldBrowser = UIScreenLoader.Load<WorldBrowserController>("Generated/UIScreens/WorldBrowser");
			worldBrowser.FocusOnContentTeaser();
		}
	}

	public void AddItemMElement()
	{
		// Shows the first remaining element and removes it, so each call reveals the next; an
		// empty list does nothing.
		if (!itemMElements.IsNullOrEmptyEnumerable())
		{
			itemMElements[0].SetActive(true);
			itemMElements.RemoveAt(0);
		}
	}

	private void ShowExitNodePopup(TimerNodeState.States state)
	{
		ShowTimerNodePopup(state, Localization.exitnodepopupButton);
	}

	protected override void PayResources()
	{
		var resourcePair = costs.FirstOrDefault(i => i.Key.IsItemResource());
		_ItemM = resourcePair;
		// The animation screen is loaded before the routine starts, and the routine only registers
		// callbacks and calls Animate on it.
		_animationController = UIScreenLoader.Load<SpendItemAnimationController>("Generated/UIScreens/SpendItemAnimation");
		StartCoroutine(PayResourcesRoutine());
	}
	
	private IEnumerator PayResourcesRoutine()
	{		
		// Creates a slider-action entity that blocks other interactions during the animation.
		worldPool.CreateEntity().AddSliderAction(0, false, null);
		
		// Move camera to item
		float cameraPanTime = 0.5f;
		worldPool.ReplaceCameraFocus(this, 0, cameraPanTime, new CameraFocusOptions {
			blockInput = true,
			closeUp = 0.7f,
			offset = new Vector2(0, -0.2f)
		});

		// Wait pan time.
		yield return new WaitForSeconds(cameraPanTime);
		
		// Start animation
		var requirementPanel = popup.GerRequirementPanel(_ItemM.Key);
		requirementPanel.insufficientTextColor = requirementPanel.enoughTextColor;
		var fromCanvasWorldPosition = requirementPanel.resourceIcon.transform.position;
		var toWorldPosition = itemAnimationPivot.position;
		
		var animating = true;
		
		// Each tween start lowers the displayed item count by one; PerformTransaction removes this
		// modification before subtracting.
		_animationController.onStartTween += () => metaPool.AddResourceModification(_ItemM.Key, -1);
		
		_animationController.onItemHit += AddItemMElement;
		
		_animationController.onLastItemHit += () =>
		{
			AddItemMElement();
			animating = false;
		};
		
		_animationController.Animate(_ItemM.Key.GetAsset(), _ItemM.Value, fromCanvasWorldPosition, toWorldPosition);

		while (animating) 
			yield return null;
		
		// Show Timer
		popup.Expanded = false;

		PerformTransaction();
	}

	private void PerformTransaction()
	{
		// Clears the display offset first so the real subtraction is the only change left in the
		// count.
		metaPool.RemoveResourceModification(_ItemM.Key);
		// The failure callback is empty, so a failed subtraction still starts the timer below.
		metaPool.SubtractResources(costs, false, missingResources => { }, null);

		var oldTimerNodeState = worldNodeEntity.timerNodeState.nodeState;
		oldTimerNodeState.current = TimerNodeState.States.TimerRunning;
		oldTimerNodeState.completeTime = TimeService.UtcNow.AddSeconds(timerDuration); 
		worldNodeEntity.ReplaceTimerNodeState(oldTimerNodeState);
		metaPool.FinishWorld(metaPool.currentWorldConfig.config.worldId);
		Tracker.instance.TrackEvent ("take_off", metaPool.currentWorldConfig.config.worldId);
	}
}
