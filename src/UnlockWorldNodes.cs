/*
 * Moves one world node to the Unlocked state, choosing a per-type routine from the node's type.
 * Each routine finds the matching entity in the world pool by nodeId and remembers its current
 * state. Only if the state object accepts the transition does it record that earlier state as a
 * previous-state component and replace the state component, so the pool announces the change.
 * Level unlocks also move one count from locked to unlocked in the shared WorldProgress, and
 * habitat unlocks set that habitat's entry there to 0.
 */
using System.Linq;
using Entitas;

public class UnlockWorldNodes
{
	Pool _worldPool;
	WorldProgress _worldProgress;

	public UnlockWorldNodes(Pool worldPool, WorldProgress worldProgress)
	{
		_worldPool      = worldPool;
		_worldProgress  = worldProgress;
	}

	public void UnlockNextNode(IWorldNode worldNode)
	{
		// Node types with no case here do nothing and leave every entity and counter unchanged.
		switch (worldNode.type)
		{
		case WorldNodeType.LevelNode:
			UnlockLevelNode(worldNode.nodeId);
			break;
		case WorldNodeType.CompanionNode:
			UnlockCompanionNode(worldNode.nodeId);
			break;
		case WorldNodeType.HabitatNode:
			UnlockHabitatNode(worldNode.nodeId);
			break;
		case WorldNodeType.BridgeNode:
			UnlockBridgeNode(worldNode.nodeId);
			break;
		case WorldNodeType.ExitNode:
			UnlockExitNode(worldNode.nodeId);
			break;
		}
	}

	void UnlockLevelNode(string nodeId)
	{
		// Only entities that already carry both the node and its state component are searched; if
		// no nodeId matches, the method returns without changes.
		var levelNode = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.LevelNode, WorldMatcher.LevelNodeState))
			                      .GetEntities().FirstOrDefault(e => e.levelNode.instance.nodeId == nodeId);
		
		if (levelNode != null) {
			// The state is read before TrySetNodeState changes the same object in place, so the
			// pre-unlock value is kept for the previous-state component.
			var previousState = levelNode.levelNodeState.nodeState.current;
			if (levelNode.levelNodeState.nodeState.TrySetNodeState(LevelNodeState.States.Unlocked)) {
				// The counters change only when the transition is accepted, so the sum of locked
				// and unlocked level nodes stays the same.
				_worldProgress.lockedLevelNodes--;
				_worldProgress.unlockedLevelNodes++;
				levelNode.AddPreviousLevelNodeState(new LevelNodeState { current = previousState });
				// Replacing the component with the same, already changed object makes the pool
				// raise its component events, which changing the object in place does not do.
				levelNode.ReplaceLevelNodeState(levelNode.levelNodeState.nodeState);
			}
		}
	}

	void UnlockCompanionNode(string nodeId)
	{
		var companionNode = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.CompanionNode, WorldMatcher.TimerNodeState))
			                        .GetEntities().FirstOrDefault(e => e.companionNode.instance.nodeId == nodeId);
		
		if (companionNode != null) {
			var previousState = companionNode.timerNodeState.nodeState.current;
			if (companionNode.timerNodeState.nodeState.TrySetNodeState(TimerNodeState.States.Unlocked)) {
				companionNode.AddPreviousTimerNodeState(previousState);
				companionNode.ReplaceTimerNodeState(companionNode.timerNodeState.nodeState);
			}
		}
	}

	void UnlockHabitatNode(string nodeId)
	{
		var habitatNode = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.HabitatNode, WorldMatcher.HabitatNodeState))
			                      .GetEntities().FirstOrDefault(e => e.habitatNode.instance.nodeId == nodeId);

		if (habitatNode != null) {
			var previousState = habitatNode.habitatNodeState.nodeState.current;
			// Habitat states share the timer state enum, so a habitat unlocks to
			// TimerNodeState.States.Unlocked.
			if (habitatNode.habitatNodeState.nodeState.TrySetNodeState(TimerNodeState.States.Unlocked)) {
				// An entry of 0 puts the habitat at its base upgrade level; the progress generator
				// uses -1 for a habitat that is still locked.
				_worldProgress.habitats[habitatNode.habitatNode.instance.habitatId] = 0; 
				// Replace rather than Add, so this works whether or not the entity already has a
				// previous habitat state.
				habitatNode.ReplacePreviousHabitatNodeState(new HabitatNodeState { current = previousState }); 
				habitatNode.ReplaceHabitatNodeState(habitatNode.habitatNodeState.nodeState);
			}
		}
	}

	void UnlockBridgeNode(string nodeId)
	{
		var bridgeNode = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.BridgeNode, WorldMatcher.TimerNodeState))
			                            .GetEntities().FirstOrDefault(e => e.bridgeNode.instance.nodeId == nodeId);

		if (bridgeNode != null) {
			var previousState = bridgeNode.timerNodeState.nodeState.current;
			if (bridgeNode.timerNodeState.nodeState.TrySetNodeState(TimerNodeState.States.Unlocked)) {
				bridgeNode.AddPreviousTimerNodeState(previousState);
				bridgeNode.ReplaceTimerNodeState(bridgeNode.timerNodeState.nodeState);
			}
		}
	}

	void UnlockExitNode(string nodeId)
	{
		var exitNode = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.ExitNode, WorldMatcher.TimerNodeState))
			                        .GetEntities().FirstOrDefault(e => e.exitNode.instance.nodeId == nodeId);

		if (exitNode != null) {
			var previousState = exitNode.timerNodeState.nodeState.current;
			if (exitNode.timerNodeState.nodeState.TrySetNodeState(TimerNodeState.States.Unlocked)) {
				exitNode.AddPreviousTimerNodeState(previousState);
				exitNode.ReplaceTimerNodeState(exitNode.timerNodeState.nodeState);
			}
		}
	}
}
