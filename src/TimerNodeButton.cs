/*
 * Base of the world map nodes that the player pays for and then waits on: bridges, companions and
 * the exit. While such a node is unlocked or its timer runs, a TimerNodePopup hangs over it with
 * the costs and a confirm button, or the time left. Confirming with the items at hand pays
 * (PayResources, which subclasses may replace); the base pays and starts the timer. Once the time
 * is up the popup offers to finish, or the node finishes at once when no popup is shown; a finished
 * bridge opens the nodes beyond it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public abstract class TimerNodeButton : WorldNodeButton
{
	public bool mirroredDialogPopup;

	/// <summary>
	/// Raised when confirm is pressed without the items the node costs.
	/// </summary>
	public event Action onInactiveConfirmButtonClicked;

	private TimerNodePopup _popup;
	private bool _popupDisabled;
	private Coroutine _timerRoutine;

	protected Pool worldPool { get { return Pools.world; } }
	protected Pool metaPool { get { return Pools.meta; } }
	protected TimerNodePopup popup { get { return _popup; } }
	protected Dictionary<ResourceType, int> costs { get { return worldNodeEntity.GetTimerNode().costs; } }
	protected int timerDuration { get { return worldNodeEntity.GetTimerNode().duration; } }

	/// <summary>
	/// Whether the popup shows the timer rather than the costs.
	/// </summary>
	protected bool timerRunning { get; set; }

	public override void OnClick()
	{
		if (_popup && !_popup.Expanded)
		{
			ExpandPopup();
		}
	}

	/// <summary>
	/// Opens this node's bubble, closing the slider and collapsing the other bubbles.
	/// </summary>
	public void ExpandPopup()
	{
		if (!_popup)
		{
			return;
		}

		if (!worldPool.hasSlider || !worldPool.slider.controller.IsAnimating)
		{
			worldPool.CreateEntity().AddSliderAction(0, false, null);
		}
		foreach (var screenEntity in metaPool.GetEntities(MetaMatcher.UIScreen))
		{
			var other = screenEntity.uIScreen.instance as TimerNodePopup;
			if (other != null && other != _popup)
			{
				other.Expanded = false;
			}
		}
		_popup.Expanded = true;
	}

	public void DisableTimerNodePopup(bool disable)
	{
		_popupDisabled = disable;
		if (disable)
		{
			CloseTimerNodePopup();
		}
	}

	protected void ShowTimerNodePopup(TimerNodeState.States state, string buttonText)
	{
		if (_popupDisabled)
		{
			return;
		}

		if (!_popup)
		{
			_popup = UIScreenLoader.Load<TimerNodePopup>(UIScreen.TimerNodePopup);
			_popup.Setup(worldPool, this, buttonText, costs, focusAnchor.position, mirroredDialogPopup);
			metaPool.GetGroup(MetaMatcher.Resources).AddObserver(_popup, GroupEventType.OnEntityAdded).OnChange += e => UpdatePlayerResources();
			metaPool.GetGroup(MetaMatcher.ResourcesModifier).AddObserver(_popup, GroupEventType.OnEntityAddedOrRemoved).OnChange += e => UpdatePlayerResources();
		}

		_popup.RemoveAllListeners();
		_popup.expandButton.onClick.AddListener(() =>
		{
			metaPool.AddSoundEffect(SoundEffectName.Speechbubble);
			ExpandPopup();
		});
		_popup.confirmButton.onClick.AddListener(OnConfirmButtonClicked);
		UpdatePlayerResources();

		timerRunning = state == TimerNodeState.States.TimerRunning;
		ToggleTimerDisplay(timerRunning);
		StopTimer();
		if (timerRunning)
		{
			_timerRoutine = StartCoroutine(TimerRoutine());
		}
	}

	protected void CloseTimerNodePopup()
	{
		StopTimer();
		if (_popup)
		{
			_popup.Close();
		}
		_popup = null;
	}

	protected void ToggleTimerDisplay(bool show)
	{
		if (_popup)
		{
			_popup.SetCollapsedIconsActive(show);
		}
	}

	/// <summary>
	/// Takes the costs and starts the timer. Without enough coins the node goes back to Unlocked
	/// and the shop opens.
	/// </summary>
	protected virtual void PayResources()
	{
		metaPool.SubtractResources(costs, Tracker.HCT.Unlock, Tracker.HCI.UNLOCK, worldNodeEntity.GetWorldNode().nodeId, false,
			missingResources =>
			{
				SetTimerNodeState(TimerNodeState.States.Unlocked);
				if (missingResources.ContainsKey(ResourceType.Currency))
				{
					UIScreenShop.Open(Tracker.HCI.UNLOCK, Tracker.HCT.Unlock);
				}
			},
			() =>
			{
				PlayStartTimerNodeSound();
				var nodeState = worldNodeEntity.timerNodeState.nodeState;
				nodeState.current = TimerNodeState.States.TimerRunning;
				nodeState.completeTime = TimeService.UtcNow.AddSeconds(timerDuration);
				worldNodeEntity.ReplaceTimerNodeState(nodeState);
			});
	}

	protected virtual void PlayStartTimerNodeSound()
	{
		metaPool.AddSoundEffect(SoundEffectName.ConstructionStarted);
	}

	protected virtual void PlayFinishTimerNodeSound()
	{
		metaPool.AddSoundEffect(SoundEffectName.MissionSolved);
	}

	/// <summary>
	/// Finishes the missions that watch this node.
	/// </summary>
	protected virtual void OnMissionFinished()
	{
		var nodeId = worldNodeEntity.GetWorldNode().nodeId;
		foreach (var missionEntity in worldPool.GetEntities(WorldMatcher.Mission).Where(e => e.mission.observedWorldNodeId == nodeId))
		{
			missionEntity.isMissionFinished = true;
		}
	}

	private void OnConfirmButtonClicked()
	{
		metaPool.AddSoundEffect(SoundEffectName.UIGenericButton);
		if (worldNodeEntity.timerNodeState.nodeState.current != TimerNodeState.States.Unlocked)
		{
			return;
		}

		if (HasItemsForCosts())
		{
			PayResources();
		}
		else if (onInactiveConfirmButtonClicked != null)
		{
			onInactiveConfirmButtonClicked();
		}
		else
		{
			ButtonHelper.HandleShowMeButtonClicked(worldPool, metaPool, costs);
		}
	}

	/// <summary>
	/// Coins are left out: missing coins are offered in the shop when paying.
	/// </summary>
	private bool HasItemsForCosts()
	{
		return costs.Where(c => !c.Key.IsCurrencyResource()).All(c => metaPool.GetResource(c.Key) >= c.Value);
	}

	private void UpdatePlayerResources()
	{
		if (!_popup)
		{
			return;
		}

		foreach (var cost in costs)
		{
			_popup.UpdateResource(cost.Key, metaPool.GetResource(cost.Key, true));
		}
		_popup.SetConfirmActive(HasItemsForCosts());
	}

	private IEnumerator TimerRoutine()
	{
		var timeLeft = worldNodeEntity.timerNodeState.nodeState.completeTime - TimeService.UtcNow;
		while (timeLeft.TotalSeconds > 0)
		{
			if (_popup)
			{
				_popup.UpdateTimer(timeLeft, 1f - (float)timeLeft.TotalSeconds / Mathf.Max(1, timerDuration));
			}
			yield return null;
			timeLeft = worldNodeEntity.timerNodeState.nodeState.completeTime - TimeService.UtcNow;
		}

		_timerRoutine = null;
		if (_popup)
		{
			_popup.SetTimerFinished(true);
			_popup.onFinishTimerNode += FinishTimerNode;
		}
		else
		{
			FinishTimerNode();
		}
	}

	private void StopTimer()
	{
		if (_timerRoutine != null)
		{
			StopCoroutine(_timerRoutine);
			_timerRoutine = null;
		}
	}

	private void FinishTimerNode()
	{
		if (worldNodeEntity.timerNodeState.nodeState.current != TimerNodeState.States.TimerRunning)
		{
			return;
		}

		PlayFinishTimerNodeSound();
		OnMissionFinished();
		var connector = worldNodeEntity.GetWorldNode() as IConnectorNode;
		if (connector == null)
		{
			SetTimerNodeState(TimerNodeState.States.Finished);
			return;
		}

		// A built bridge opens its next nodes; the map's animation flow then shows it built and them
		// unlocked.
		worldNodeEntity.ReplacePreviousTimerNodeState(TimerNodeState.States.TimerRunning, false);
		SetTimerNodeState(TimerNodeState.States.Finished);
		var worldConfig = metaPool.currentWorldConfig.config;
		var unlock = new UnlockWorldNodes(worldPool, metaPool.playerStateService.instance.GetPlayerState().worldProgresses[worldConfig.worldId]);
		foreach (var nodeId in connector.nextNodeIds)
		{
			unlock.UnlockNextNode(worldConfig.nodes[nodeId]);
		}
		worldPool.ReplaceWorldMapAnimationState(new Queue<WorldMapAnimationState>(new[]
		{
			WorldMapAnimationState.StartWorldMapAnimationFlow,
			WorldMapAnimationState.FocusUnlockedWorldNodeWithHighestPriority,
			WorldMapAnimationState.ShowWorldNodesUnlockAnimation,
			WorldMapAnimationState.ShowMissionSlider,
			WorldMapAnimationState.FinishWorldMapAnimationFlow
		}));
	}

	private void SetTimerNodeState(TimerNodeState.States state)
	{
		var nodeState = worldNodeEntity.timerNodeState.nodeState;
		nodeState.current = state;
		worldNodeEntity.ReplaceTimerNodeState(nodeState);
	}
}
