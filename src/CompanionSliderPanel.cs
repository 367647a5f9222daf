/*
 * The companions tab of the world map slider: an icon for every companion, family by family,
 * showing whether it is still trapped, being rescued in this world or freed. Companions freed while
 * the tab is closed count as notifications; opening the tab plays their unlock.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class CompanionSliderPanel : ASliderContentPanel
{
	public CompanionIconPanel companionIconPrefab;

	private readonly Dictionary<CompanionType, CompanionIconPanel> _icons = new Dictionary<CompanionType, CompanionIconPanel>();
	private readonly List<CompanionType> _newCompanions = new List<CompanionType>();

	public override void Setup(float finalHeight)
	{
		base.Setup(finalHeight);
		Pools.world.ReplaceCompanionSlider(this);

		companionIconPrefab.gameObject.SetActive(false);
		foreach (var family in CompanionTypeExtensions.CompanionFamilyMapping)
		{
			foreach (var companion in family.Value)
			{
				var icon = companionIconPrefab.CloneInHierarchy();
				icon.SetupCompanion(companion, family.Key.GetBlockerIcon());
				_icons.Add(companion, icon);
			}
		}
		UpdateIcons(false);

		Pools.meta.GetGroup(MetaMatcher.Companions).AddObserver(this, GroupEventType.OnEntityAdded).OnChange += e => UpdateIcons(true);
		Pools.world.GetGroup(Matcher.AllOf(WorldMatcher.CompanionNode, WorldMatcher.TimerNodeState))
			.AddObserver(this, GroupEventType.OnEntityAdded).OnChange += e => UpdateIcons(true);
	}

	/// <summary>
	/// Scrolls the list to the first companion of the family.
	/// </summary>
	public void ScrollTo(CompanionFamily family)
	{
		var icon = _icons[family.GetCompanions()[0]];
		absoluteScrollPosition = -icon.transform.localPosition.y;
	}

	public override int GetNotifications()
	{
		return _newCompanions.Count;
	}

	public override void OnOpen()
	{
		foreach (var companion in _newCompanions)
		{
			_icons[companion].Unlock();
		}
		_newCompanions.Clear();
		base.OnOpen();
	}

	/// <summary>
	/// A freed companion whose icon does not show it yet waits for the tab to open when
	/// countNewCompanions is set; otherwise every icon shows its state at once.
	/// </summary>
	private void UpdateIcons(bool countNewCompanions)
	{
		var freed = Pools.meta.hasCompanions ? Pools.meta.companions.list : new List<CompanionType>();
		var nodeStates = Pools.world.GetEntities(Matcher.AllOf(WorldMatcher.CompanionNode, WorldMatcher.TimerNodeState))
			.ToDictionary(e => e.companionNode.instance.companion, e => e.timerNodeState.nodeState.current);

		foreach (var pair in _icons)
		{
			TimerNodeState.States state;
			if (freed.Contains(pair.Key))
			{
				state = TimerNodeState.States.Finished;
			}
			else if (!nodeStates.TryGetValue(pair.Key, out state))
			{
				state = TimerNodeState.States.Locked;
			}

			if (countNewCompanions && state == TimerNodeState.States.Finished && pair.Value.state != TimerNodeState.States.Finished)
			{
				if (!_newCompanions.Contains(pair.Key))
				{
					_newCompanions.Add(pair.Key);
					onShowNotifications(_newCompanions.Count);
				}
			}
			else if (!_newCompanions.Contains(pair.Key))
			{
				pair.Value.UpdateProgress(state);
			}
		}
	}
}
