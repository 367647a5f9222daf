/*
 * Reads node data from a world entity of any node kind by testing components in a fixed order and
 * using the first one present. Each method has a fallback for entities without a matching
 * component: null, Locked, DateTime.MinValue or -1. Where a method has the flag, it reads the
 * previous-state snapshot instead of the current one when that snapshot exists.
 */
using System;
using Entitas;

public static class WorldNodeEntityExtensions
{
	public static IWorldNode GetWorldNode(this Entity e)
	{
		// With several node components on one entity, the level node wins, then companion,
		// habitat, bridge and exit.
		if (e.hasLevelNode) return e.levelNode.instance;
		if (e.hasCompanionNode) return e.companionNode.instance;
		if (e.hasHabitatNode) return e.habitatNode.instance;
		if (e.hasBridgeNode) return e.bridgeNode.instance;
		if (e.hasExitNode) return e.exitNode.instance;
		return null;
	}

	public static ITimerNode GetTimerNode(this Entity e)
	{
		if (e.hasCompanionNode) return e.companionNode.instance;
		if (e.hasBridgeNode) return e.bridgeNode.instance;
		if (e.hasExitNode) return e.exitNode.instance;
		return null;
	}

	/// <summary>
	/// Returns whichever state enum matched, boxed as Enum, so callers must compare against the
	/// right enum type.
	/// </summary>
	public static Enum GetWorldNodeState(this Entity e)
	{
		if (e.hasLevelNodeState) return e.levelNodeState.nodeState.current;
		if (e.hasTimerNodeState) return e.timerNodeState.nodeState.current;
		if (e.hasHabitatNodeState) return e.habitatNodeState.nodeState.current;
		return null;
	}

	/// <summary>
	/// The current state must not be Locked. When checking is on and a previous snapshot exists,
	/// that must not be Locked either. For example, previous Locked and current Unlocked gives
	/// false by default and true with checkPreviousNodeState false. An entity with no state
	/// component gives false.
	/// </summary>
	public static bool IsUnlockedWorldNode(this Entity e, bool checkPreviousNodeState = true)
	{
		if (e.hasLevelNodeState)
		{
			return
				(!checkPreviousNodeState || !e.hasPreviousLevelNodeState ||
				 e.previousLevelNodeState.nodeState.current != LevelNodeState.States.Locked) &&
				e.levelNodeState.nodeState.current != LevelNodeState.States.Locked;
		}

		if (e.hasTimerNodeState)
		{
			return (!checkPreviousNodeState || !e.hasPreviousTimerNodeState ||
				e.previousTimerNodeState.state != TimerNodeState.States.Locked) &&
			e.timerNodeState.nodeState.current != TimerNodeState.States.Locked;
		}

		if (e.hasHabitatNodeState)
		{
			return (!checkPreviousNodeState || !e.hasPreviousHabitatNodeState ||
				e.previousHabitatNodeState.nodeState.current != TimerNodeState.States.Locked) &&
			e.habitatNodeState.nodeState.current != TimerNodeState.States.Locked;
		}

		return false;
	}

	/// <summary>
	/// Unlike IsUnlockedWorldNode, the flag defaults to false here, so the current state is read
	/// unless asked otherwise.
	/// </summary>
	public static TimerNodeState.States GetTimerNodeState(this Entity e, bool checkPreviousNodeState = false)
	{
		if (e.hasTimerNodeState) return checkPreviousNodeState && e.hasPreviousTimerNodeState ? e.previousTimerNodeState.state : e.timerNodeState.nodeState.current;
		if (e.hasHabitatNodeState) return checkPreviousNodeState && e.hasPreviousHabitatNodeState ? e.previousHabitatNodeState.nodeState.current : e.habitatNodeState.nodeState.current;
		return TimerNodeState.States.Locked;
	}

	public static DateTime GetTimerNodeStateCompleteTime(this Entity e, bool checkPreviousNodeState = false)
	{
		// The timer branch ignores the flag and always returns the current completion time.
		if (e.hasTimerNodeState) return e.timerNodeState.nodeState.completeTime;
		if (e.hasHabitatNodeState) return checkPreviousNodeState && e.hasPreviousHabitatNodeState ? e.previousHabitatNodeState.nodeState.completeTime : e.habitatNodeState.nodeState.completeTime;
		return DateTime.MinValue;
	}

	public static int GetHabitatNodeStateUpgradeLevel(this Entity e, bool checkPreviousNodeState = false)
	{
		if (e.hasHabitatNodeState) return checkPreviousNodeState && e.hasPreviousHabitatNodeState ? e.previousHabitatNodeState.nodeState.upgradeLevel : e.habitatNodeState.nodeState.upgradeLevel;
		// Entities without a habitat node state get -1, which no stored upgrade level uses, since
		// upgrade levels start at 0.
		return -1;
	}
}
