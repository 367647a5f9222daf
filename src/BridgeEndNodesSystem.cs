/*
 * Keeps bridge nodes that lead to the same level node in step in the world pool. Initialize groups
 * bridge nodes through BridgeEndNodeHelper and creates one end-node entity per group. Each bridge
 * that is already Unlocked or further along then pulls its siblings forward. Afterwards it
 * subscribes to changes in timer and previous-timer state, so each later change on a bridge node
 * reaches its siblings through TryCloneBridgeStateReferences. SetPool must run before Initialize.
 */
using System;
using System.Linq;
using Entitas;

public class BridgeEndNodesSystem : ISetPool, IInitializeSystem
{
    private Pool _worldPool;

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Initialize()
    {
		var bridgeNodeEntities = _worldPool.GetEntities(WorldMatcher.BridgeNode);
		// This is a lazy query, so it runs again each time the helper scans it.
		var levelNodeIds = _worldPool
			.GetEntities(WorldMatcher.LevelNode)
			.Select(e => e.levelNode.instance.nodeId);

		var bridgeEndNodes = BridgeEndNodeHelper.CreateBridgeEndNodesFromBridgeNodes(
			bridgeNodeEntities.Select(e => e.bridgeNode.instance), levelNodeIds);
		foreach (var bridgeEndNode in bridgeEndNodes)
		{
			// The end-node entity must exist before the handlers below fire, because
			// UpdateBridgeEndNode looks the group up through it.
			_worldPool.CreateEntity().AddBridgeEndNode(bridgeEndNode);

			bool BridgeNodeIdsContains(Entity e) => bridgeEndNode.bridgeNodeIds.Contains(e.bridgeNode.instance.nodeId);
			var bridgeNodesFromEndNode = bridgeNodeEntities
				.Where(BridgeNodeIdsContains)
				.ToArray();

			foreach (var bridgeNodeEntity in bridgeNodesFromEndNode)
			{
				// The state is judged by the previous state when one is recorded, otherwise by the
				// current one.
				var nodeState = bridgeNodeEntity.hasPreviousTimerNodeState
					? bridgeNodeEntity.previousTimerNodeState.state
					: bridgeNodeEntity.timerNodeState.nodeState.current;
            	if (nodeState >= TimerNodeState.States.Unlocked)
				{
					bool NotEqualBridgeNodeId(Entity e) => e.bridgeNode.instance.nodeId != bridgeNodeEntity.bridgeNode.instance.nodeId;
					var otherBridgeNodeEntities = bridgeNodesFromEndNode.Where(NotEqualBridgeNodeId);
					foreach (var otherBridgeNodeEntity in otherBridgeNodeEntities)
					{
						TryCloneBridgeStateReferences(bridgeNodeEntity, otherBridgeNodeEntity);
					}
				}
			}
		}

		// These handlers are attached only after the initial pass, so the clones made above do not
		// run through them.
		_worldPool.
			GetGroup(Matcher.AllOf(WorldMatcher.TimerNodeState, WorldMatcher.BridgeNode)).
			OnEntityAdded += (group, entity, index, component) => UpdateBridgeEndNode(entity);
		_worldPool.
			GetGroup(Matcher.AllOf(WorldMatcher.PreviousTimerNodeState, WorldMatcher.BridgeNode)).
			OnEntityAdded += (group, entity, index, component) => UpdateBridgeEndNode(entity);
		// Removing a previous state also counts, so clearing it on one bridge can clear it on a
		// sibling that is behind.
		_worldPool.
			GetGroup(Matcher.AllOf(WorldMatcher.PreviousTimerNodeState, WorldMatcher.BridgeNode)).
			OnEntityRemoved += (group, entity, index, component) => UpdateBridgeEndNode(entity);
	}

	private void UpdateBridgeEndNode(Entity triggerEntity)
	{
		if (!triggerEntity.hasBridgeNode)
		{
			return;
		}

		bool NodeIdEquals(Entity e) => e.bridgeEndNode.instance.bridgeNodeIds.Contains(triggerEntity.bridgeNode.instance.nodeId);
		// First throws if no end node lists this bridge node.
		var bridgeEndNode = _worldPool.GetEntities(WorldMatcher.BridgeEndNode).First(NodeIdEquals).bridgeEndNode.instance;

		// Siblings are the bridges in the same end node, excluding the trigger itself.
		bool BridgeNodeIdsContain(Entity e) => bridgeEndNode.bridgeNodeIds.Contains(e.bridgeNode.instance.nodeId) &&
            e.bridgeNode.instance.nodeId != triggerEntity.bridgeNode.instance.nodeId;
		var bridgeNodeEntities = _worldPool.GetEntities(WorldMatcher.BridgeNode)
			.Where(BridgeNodeIdsContain);

		foreach (var bridgeNodeEntity in bridgeNodeEntities)
        {
            TryCloneBridgeStateReferences(triggerEntity, bridgeNodeEntity);
		}
	}

    private void TryCloneBridgeStateReferences(Entity triggerEntity, Entity otherBridgeNodeEntity)
    {
        // Nothing happens unless the sibling passes IsUnlockedWorldNode(true).
        if (otherBridgeNodeEntity.IsUnlockedWorldNode(true))
        {
            // The further-along state wins. If the trigger is ahead, its state goes to the
            // sibling; if it is behind, it takes the sibling's state. Equal states change nothing,
            // which ends any chain of handler calls.
            if (triggerEntity.timerNodeState.nodeState.current > otherBridgeNodeEntity.timerNodeState.nodeState.current)
            {
                // The current state is copied only from Unlocked upward, but the previous-state
                // sync below runs either way.
                if (triggerEntity.timerNodeState.nodeState.current >= TimerNodeState.States.Unlocked)
                {
                    otherBridgeNodeEntity.ReplaceTimerNodeState(
                        new TimerNodeState(triggerEntity.timerNodeState.nodeState));
                }
                if (triggerEntity.hasPreviousTimerNodeState)
                {
                    // The sibling's previous state is replaced when it has none, when it is lower
                    // than the trigger's, or when its locked flag differs.
                    if (!otherBridgeNodeEntity.hasPreviousTimerNodeState ||
                        otherBridgeNodeEntity.previousTimerNodeState.state < triggerEntity.previousTimerNodeState.state ||
                        otherBridgeNodeEntity.previousTimerNodeState.locked != triggerEntity.previousTimerNodeState.locked)
                    {
                        otherBridgeNodeEntity.ReplacePreviousTimerNodeState(
                            triggerEntity.previousTimerNodeState.state,
                            triggerEntity.previousTimerNodeState.locked);
                    }
                }
                else if (otherBridgeNodeEntity.hasPreviousTimerNodeState)
                {
                    otherBridgeNodeEntity.RemovePreviousTimerNodeState();
                }
            }
            else if (triggerEntity.timerNodeState.nodeState.current < otherBridgeNodeEntity.timerNodeState.nodeState.current)
            {
                // Only the current state is pulled back; the trigger's previous state is left as
                // it is.
                triggerEntity.ReplaceTimerNodeState(
                    new TimerNodeState(otherBridgeNodeEntity.timerNodeState.nodeState));
            }
        }
    }
}
