/*
 * Drives a companion node on the world map, tying its timer-node state to the companion's
 * animations and its unlock flow. SetState maps each state to popup visibility and a companion
 * animation. It caches the state until LoadCompanionOnWorldmap supplies the controller. A listener
 * on the TimerNodeState group moves the unlock along. Finishing triggers payment, which on success
 * sets AnimateUnlocking. That state runs the item-spend animation, then starts the timer as
 * TimerRunning. A failed payment returns the node to Unlocked and may open the shop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alsanor.Services.ErrorAnalytics;
using Entitas;
using UnityEngine;

public class CompanionNodeButton : TimerNodeButton
{
	/// <summary>
	/// Sentinel outside the enum's declared values, meaning no state has been received or applied
	/// yet.
	/// </summary>
	private const TimerNodeState.States NoState = (TimerNodeState.States)(-1);

	public CompanionController companionController;
	public Transform itemAnimationPivot;

	private SpendItemAnimationController _animationController;
	private KeyValuePair<ResourceType, int> _companionItem;
	/// <summary>
	/// State that arrived before a companion controller existed, replayed once the controller is
	/// set.
	/// </summary>
	private TimerNodeState.States _cacheState = NoState;
	private TimerNodeState.States _state = NoState;
	
	public override void Init()
	{
		base.Init();
		// The handler is removed in OnDestroy; both use the same group, so the subscription does
		// not outlive the button.
		worldPool.GetGroup(WorldMatcher.TimerNodeState).OnEntityAdded += OnTimerNodeAdded;
	}

	private void OnDestroy() {
		worldPool.GetGroup(WorldMatcher.TimerNodeState).OnEntityAdded -= OnTimerNodeAdded;
	}

	private void OnEnable()
	{
		// Reapplies the current state without a transition so the animation matches after the
		// object is re-enabled.
		SetState(worldNodeEntity.timerNodeState.nodeState.current, false);
	}

	public void SetCompanionController(CompanionController controller) {
		// Only the first controller is kept; later calls log a warning and are ignored.
		if (companionController != null) {
			Debug.LogWarning("Companion Controller was already Set !");
			return;
		}
		
		companionController = controller;

		if (_cacheState != NoState) {
			SetState(_cacheState, false);
		}
	}
	
	public override void OnClick() {
		base.OnClick();
		
		// Opens the detail screen only for states with a numeric value above zero and only while
		// no timer popup is open. StopAllCoroutines cancels any pending happy-to-unlocked sequence
		// first.
		if (_state > 0 && popup == null) {
			StopAllCoroutines();
			StartCoroutine(ShowCompanionDetailScreen());
		}
	}

	private IEnumerator ShowCompanionDetailScreen() {
		
		// Plays the happy reaction at once, then waits 0.3 seconds before the popup appears over
		// it.
		StartCoroutine(ExitCompanionDetailScreen());

		yield return new WaitForSeconds(0.3f);
		
		var companionPopup = UIScreenLoader.Load<CompanionInfoPopupController>("Generated/UIScreens/CompanionInfoPopup");
		companionPopup.Setup(worldNodeEntity.companionNode.instance.companion);

		// Closing the popup plays the same happy-then-unlocked sequence again.
		companionPopup.onClose += () => StartCoroutine(ExitCompanionDetailScreen());
	}

	private IEnumerator ExitCompanionDetailScreen() {
		companionController.SetAnimationState(CompanionState.Happy);

		// The happy pose holds for 0.5 seconds before settling in the unlocked pose.
		yield return new WaitForSeconds(0.5f);
		
		companionController.SetAnimationState(CompanionState.Unlocked);
	}
	
	protected virtual Tracker.HCT ShopOpenReason {
		get { return Tracker.HCT.Unlock; }
	}

	public void SetState(TimerNodeState.States state, bool playTransition = true)
	{
		if (companionController == null)
		{
			_cacheState = state;
			return;
		}

		// A repeated state with a transition is ignored, but a repeated state without one is
		// applied again, which lets OnEnable and SetCompanionController restore visuals.
		if (_state == state)
		{
			if (playTransition)
			{
				return;
			}
		}

		_state = state;
		switch (state)
		{
			case TimerNodeState.States.Locked:
				CloseTimerNodePopup();
				companionController.SetAnimationState(CompanionState.Trapped);
				break;

			case TimerNodeState.States.Unlocked:
				ShowCompanionNodePopupDialog(state);
				companionController.SetAnimationState(CompanionState.Trapped);
				break;

			case TimerNodeState.States.TimerRunning:
				ShowCompanionNodePopupDialog(state);
				if (playTransition)
				{
					// A live transition plays the unlocking trigger, while a restore jumps
					// straight to the unlocking animation state.
					ErrorAnalytics.AddBreadcrumb("Start companion unlock");
					companionController.TriggerExclusively(CompanionState.Unlocking);
				}
				else
				{
					companionController.SetAnimationState(CompanionState.Unlocking);
				}
				break;
			case TimerNodeState.States.Finished:
				CloseTimerNodePopup();
				if (playTransition) 
				{
					ErrorAnalytics.AddBreadcrumb("Finish companion unlock");
					var type = worldNodeEntity.companionNode.instance.companion;
					// The localization key is built from the lowercased companion type name.
					string[] duplicatedResourceLocalizationKeys = { "companion.unlock." + type.ToString().ToLower() };
					// A live finish hands off to the unlock-companion flow on the world pool
					// instead of setting the animation directly.
					Pools.world.ReplaceUnlockCompanionFlow(worldNodeEntity.companionNode.instance.nodeId,  duplicatedResourceLocalizationKeys, true, true);
				} 
				else 
				{
					companionController.SetAnimationState(CompanionState.Unlocked);
				}
				break;
			
		}
	}

	public void TriggerSpendItemAnimation()
	{
		companionController.TriggerAnimator(TrappedState.SpendItem);
	}

	public void TriggerUnlockingAnimation()
	{
		companionController.TriggerExclusively(CompanionState.Unlocking);
	}

	private void ShowCompanionNodePopupDialog(TimerNodeState.States state)
	{
		ShowTimerNodePopup(state, Localization.companionpopupHelp);
	}

	protected override void PayResources()
	{
		// The first callback gets the missing resources on failure; the second runs on success.
		metaPool.SubtractResources(costs, Tracker.HCT.Unlock, "companion",
			worldNodeEntity.companionNode.instance.nodeId, true, missingResources =>
			{
				// Payment failed, so the node goes back to Unlocked; only a currency shortfall
				// opens the shop.
				ChangeState(TimerNodeState.States.Unlocked);
				if (missingResources.ContainsKey(ResourceType.Currency))
				{
					UIScreenShop.Open("companion", Tracker.HCT.Unlock);
				}
			}, () =>
			{
				// Payment succeeded; the AnimateUnlocking state is what OnTimerNodeAdded reacts to
				// by starting the animation.
				ChangeState(TimerNodeState.States.AnimateUnlocking);
				
			});
	}

	private void OnTimerNodeAdded(Group group, Entity entity, int index, IComponent component)
	{
		// The group covers every timer node, so events for other nodes are ignored.
		if (entity != worldNodeEntity)
			return;

		if (entity.timerNodeState.nodeState.current == TimerNodeState.States.Finishing)
		{
			PayResources();
		}
		else if (entity.timerNodeState.nodeState.current == TimerNodeState.States.AnimateUnlocking)
		{
			AnimateUnlocking();
		}
	}

	private void AnimateUnlocking()
	{
		StartCoroutine(AnimateUnlock(() =>
		{
			// Drops the temporary display offsets, reloads resources from the saved player state,
			// then starts the timer.
			RemoveResourceModifications();
			ForceResourceUpdate();
			UpdateNodeState();
		}));
	}

	private void ChangeState(TimerNodeState.States newState)
	{
		var oldTimerNodeState = worldNodeEntity.timerNodeState.nodeState;
		oldTimerNodeState.current = newState;
		// The state is changed on a copy and written back through Replace so that listeners on the
		// component are notified.
		worldNodeEntity.ReplaceTimerNodeState(oldTimerNodeState);
	}

	private void UpdateNodeState()
	{
		var oldTimerNodeState = worldNodeEntity.timerNodeState.nodeState;
		oldTimerNodeState.current = TimerNodeState.States.TimerRunning;
		// The timer ends timerDuration seconds from now in UTC.
		oldTimerNodeState.completeTime = TimeService.UtcNow.AddSeconds(timerDuration); 
		
		worldNodeEntity.ReplaceTimerNodeState(oldTimerNodeState);
	}

	private void RemoveResourceModifications()
	{
		metaPool.RemoveResourceModification(_companionItem.Key);
		metaPool.RemoveResourceModification(ResourceType.Currency);
	}

	private void ForceResourceUpdate()
	{
		// Force resource update
		var playerState = metaPool.playerStateService.instance.GetPlayerState();
		metaPool.ReplaceResources(playerState.resources);
	}

	private IEnumerator AnimateUnlock(Action animationCompletedCallback)
	{
		// Prepare animation controller.
		var resourcePair = costs.FirstOrDefault(i => i.Key.IsItemResource());
		_companionItem = resourcePair;
		_animationController = UIScreenLoader.Load<SpendItemAnimationController>("Generated/UIScreens/SpendItemAnimation");
		
		Tracker.instance.TrackEvent ("start_unlock_companion", worldNodeEntity.companionNode.instance.nodeId);
		
		
		// Block other interactions.
		worldPool.CreateEntity().AddSliderAction(0, false, null);

		// Move camera to item
		float cameraPanTime = 0.5f;
		worldPool.ReplaceCameraFocus(this, 0, cameraPanTime, new CameraFocusOptions {
			blockInput = true,
			closeUp = 1f
		});

		// Wait pan time.
		yield return new WaitForSeconds(cameraPanTime);

		// Start animation
		var requirementPanel = popup.GerRequirementPanel(_companionItem.Key);
		// Keeps the requirement text from turning to the insufficient color as the shown count
		// drops during the animation.
		requirementPanel.insufficientTextColor = requirementPanel.enoughTextColor;
		var fromCanvasWorldPosition = requirementPanel.resourceIcon.transform.position;
		var toWorldPosition = itemAnimationPivot.position;

		var animating = true;
		
		// Each tween start lowers the displayed item count by one through a modification, not the
		// saved resources; RemoveResourceModifications later clears it.
		_animationController.onStartTween += () => metaPool.AddResourceModification(_companionItem.Key, -1);
		
		_animationController.onItemHit += TriggerSpendItemAnimation;
		
		_animationController.onLastItemHit += () =>
		{				
			TriggerUnlockingAnimation();
			TriggerSpendItemAnimation();
			animating = false;
		};

		_animationController.onClose += () =>
		{
			// Pan back to companion after item animation is complete.
			worldPool.ReplaceCameraFocus(this, 0, cameraPanTime, null);
		};

		_animationController.Animate(_companionItem.Key.GetAsset(), _companionItem.Value, fromCanvasWorldPosition, toWorldPosition);

		// Polls each frame until onLastItemHit clears the flag.
		while (animating)
			yield return null;

		// Timers under 5 seconds just collapse the popup; longer ones show the running timer.
		if (timerDuration < 5) {
			popup.Expanded = false;
		}
		else {
			timerRunning = true;
			ToggleTimerDisplay(true);
		}
		
		animationCompletedCallback();
	}
}
