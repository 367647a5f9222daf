/*
 * Gives every world node entity a saved or default state component at startup, then keeps the
 * player's saved state dictionaries in step with later state changes. The constructor captures
 * data about a level that was just won, so that node and the nodes it opened also get a
 * previous-state component describing the transition. Initialize fills states per node kind
 * through SetNodeStates with a pair of per-kind callbacks and only then subscribes the write-back
 * handlers. Last, it unlocks the start level node, so that unlock is written back while the
 * initial loading is not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class WorldNodeStatesSystem : ISetPool, IInitializeSystem
{
  	readonly PlayerState _playerState;
  	readonly WorldConfig _config;
  	Pool _worldPool;
  	string _lastWonLevelNodeId;
  	LevelNodeState _previousLevelNodeState;
  	string[] _unlockedWorldNodeIds;
  	
  	public WorldNodeStatesSystem (PlayerState playerState, WorldConfig config, GameSessionComponent gameSessionComponent)
	{
		_playerState = playerState;
		_config = config;

		// When the last played level is won then this level node's state was deserialized
		// as LevelNodeState.States.Unlocked, but we want it to be LevelNodeState.States.Won, in order to
		// to acknowledge the visual change, even though we must not require the user to watch this change.
		if (gameSessionComponent != null && gameSessionComponent.result != null && gameSessionComponent.result.outcome == Outcome.Won) {
			// These fields stay null when there is no won result, and the Add callbacks check for
			// null before using them.
			_unlockedWorldNodeIds = gameSessionComponent.nextNodeIds;
			_previousLevelNodeState = gameSessionComponent.previousLevelNodeState;
			_lastWonLevelNodeId = gameSessionComponent.levelNode.nodeId;
		}
	 }

  	public void SetPool(Pool pool)
  	{
  		_worldPool = pool;
  	}

  	public void Initialize()
	{
		// Each node kind has its own saved dictionary; companion, bridge and exit nodes share the
		// timer state component and the timer callbacks.
		SetNodeStates(WorldMatcher.LevelNode, _playerState.levelNodeStates, AddExistingLevelNodeState, AddDefaultLevelNodeState);
		SetNodeStates(WorldMatcher.CompanionNode, _playerState.companionNodeStates, AddExistingTimerNodeState, AddDefaultTimerNodeState);
		SetNodeStates(WorldMatcher.HabitatNode, _playerState.habitatNodeStates, AddExistingHabitatNodeState, AddDefaultHabitatNodeState);
		SetNodeStates(WorldMatcher.BridgeNode, _playerState.bridgeNodeStates, AddExistingTimerNodeState, AddDefaultTimerNodeState);
		SetNodeStates(WorldMatcher.ExitNode, _playerState.exitNodeStates, AddExistingTimerNodeState, AddDefaultTimerNodeState);

		// The changed* components aren't computed unless the game is reloaded, so observe these groups and serialize.
		_worldPool.GetGroup(WorldMatcher.LevelNodeState).OnEntityAdded += SerializeLevelNodeStates;
		// Companion, bridge and exit nodes all fall into this one group, so its handler decides by
		// which node component the entity has.
		_worldPool.GetGroup(WorldMatcher.TimerNodeState).OnEntityAdded += SerializeTimerNodeStates;
		_worldPool.GetGroup(WorldMatcher.HabitatNodeState).OnEntityAdded += SerializeHabitatNodeStates;

		// This runs after the subscriptions, so the start node's unlock is serialized into the
		// player state.
		UnlockFirstLevelNode(_config.startNodeId);
  	}

	void SetNodeStates<T>(IMatcher nodeMatcher, Dictionary<string, T> states, Action<Entity, string, T> addExistingState,
		Action<Entity> addDefaultState)
	{
		var nodeEntities = _worldPool.GetEntities(nodeMatcher);

  		foreach (var nodeEntity in nodeEntities)
		{
			var nodeId = nodeEntity.GetWorldNode().nodeId;
			// A node with no saved entry gets the default Locked state instead.
			if (states.ContainsKey(nodeId)) {
				addExistingState.Invoke(nodeEntity, nodeId, states[nodeId]);
			}
			else {
				addDefaultState.Invoke(nodeEntity);
			}
		}
	}

	void AddExistingLevelNodeState(Entity e, string nodeId, LevelNodeState state)
	{
		e.AddLevelNodeState(state);
                        
		// The just-won node gets the exact previous state saved with the session, and other nodes
		// opened from it get a previous state one enum step lower. If a node is both, only the
		// first branch applies.
		if (!_lastWonLevelNodeId.IsNullOrEmpty() && nodeId == _lastWonLevelNodeId) {
			e.AddPreviousLevelNodeState(_previousLevelNodeState);
		} else if (_unlockedWorldNodeIds != null && _unlockedWorldNodeIds.Contains(nodeId)) {
			e.AddPreviousLevelNodeState(new LevelNodeState { current = state.current - 1 }); // anything prior to this state
		}
	}

	void AddDefaultLevelNodeState(Entity e)
	{
		e.AddLevelNodeState(new LevelNodeState { current = LevelNodeState.States.Locked });
	}
  	
	void AddExistingTimerNodeState(Entity e, string nodeId, TimerNodeState state)
	{
		e.AddTimerNodeState(state);

		if (_unlockedWorldNodeIds != null && _unlockedWorldNodeIds.Contains(nodeId)) {
			e.AddPreviousTimerNodeState(state.current - 1); // anything prior to this state
		}
	}

	void AddDefaultTimerNodeState(Entity e)
	{
		// While the node is locked, completeTime is set to DateTime.MaxValue, which is later than
		// any real time.
		e.AddTimerNodeState(new TimerNodeState { current = TimerNodeState.States.Locked, completeTime = DateTime.MaxValue });
	}

	void AddExistingHabitatNodeState(Entity e, string nodeId, HabitatNodeState state)
	{
		e.AddHabitatNodeState(state);

		if (_unlockedWorldNodeIds != null && _unlockedWorldNodeIds.Contains(nodeId)) {
			e.AddPreviousHabitatNodeState(new HabitatNodeState { current = state.current - 1 }); // anything prior to this state
		}
	}
	
	void AddDefaultHabitatNodeState(Entity e)
	{
		// Habitat states reuse the timer state enum and start at upgrade level 0.
		e.AddHabitatNodeState(new HabitatNodeState { current = TimerNodeState.States.Locked, completeTime = DateTime.MaxValue, upgradeLevel = 0 });
	}

	void UnlockFirstLevelNode(string startNodeId)
	{
		var firstLevelNodeEntity = _worldPool.GetEntities(WorldMatcher.LevelNode)
			.FirstOrDefault(e => e.levelNode.instance.nodeId == startNodeId);

		// TrySetNodeState decides whether the transition applies. Only if it does is a Locked
		// previous state recorded and the component replaced, so the change is observed and
		// serialized.
		if (firstLevelNodeEntity != null &&
		    firstLevelNodeEntity.levelNodeState.nodeState.TrySetNodeState(LevelNodeState.States.Unlocked))
		{
			firstLevelNodeEntity.AddPreviousLevelNodeState(new LevelNodeState { current = LevelNodeState.States.Locked });
			firstLevelNodeEntity.ReplaceLevelNodeState(firstLevelNodeEntity.levelNodeState.nodeState);
		}
	}
	
	void SerializeLevelNodeStates(Group group, Entity entity, int index, IComponent component)
	{
		// The indexer adds the entry for this nodeId or overwrites the one already there.
		_playerState.levelNodeStates[entity.levelNode.instance.nodeId] = entity.levelNodeState.nodeState;
	}

	void SerializeTimerNodeStates(Group group, Entity entity, int index, IComponent component)
	{
		// An entity with none of these three node components is not written back.
		if (entity.hasCompanionNode) {
			_playerState.companionNodeStates.AddOrSet(entity.companionNode.instance.nodeId, entity.timerNodeState.nodeState);
		} else if (entity.hasBridgeNode) {
			_playerState.bridgeNodeStates.AddOrSet(entity.bridgeNode.instance.nodeId, entity.timerNodeState.nodeState);
		} else if (entity.hasExitNode) {
			_playerState.exitNodeStates.AddOrSet(entity.exitNode.instance.nodeId, entity.timerNodeState.nodeState);
		}
	}

	void SerializeHabitatNodeStates(Group group, Entity entity, int index, IComponent component)
	{
		_playerState.habitatNodeStates.AddOrSet(entity.habitatNode.instance.nodeId, entity.habitatNodeState.nodeState);
	}
}
