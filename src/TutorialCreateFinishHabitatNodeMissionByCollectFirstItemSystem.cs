/*
 * Creates cross-world "finish habitat node" missions once the player holds the habitat item that a
 * habitat's first upgrade costs. Initialize must run first: it records which habitat items the
 * player already owns and creates missions for habitats already unlocked this way. After that,
 * Execute runs each time a game session entity is added. When a closed session rewards a habitat
 * item that was not seen before, Execute finds the matching habitat through the config and creates
 * its mission. Missions that are already finished or already present are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class TutorialCreateFinishHabitatNodeMissionByCollectFirstItemSystem : IInitializeSystem, IReactiveSystem
{
	string worldId;
	Pool _worldPool;
	Dictionary<string, string> _habitatWorldIdMapping;
	/// <summary>
	/// Holds the habitat items already seen. ShouldTriggerMission adds to it, so each item triggers
	/// a mission at most once; it is null until Initialize runs.
	/// </summary>
	List<ResourceType> _habitatResourcesAtStart;

	readonly PlayerState _playerState;
	readonly HabitatConfig _habitatConfig;
	readonly string _worldId;

	public TutorialCreateFinishHabitatNodeMissionByCollectFirstItemSystem(Pool worldPool, PlayerState playerState, HabitatConfig habitatConfig)
	{
		_playerState = playerState;
		_worldPool = worldPool;
		_habitatConfig = habitatConfig;
	}

	public TriggerOnEvent trigger
	{
		get
		{ return MetaMatcher.GameSession.OnEntityAdded(); }
	}

	MissionType missionType
	{
		get { return MissionType.FinishHabitatNode; }
	}

	bool isCrossWorldMission
	{
		get
		{ return true;}
	}


	public void Initialize()
	{
		// The null check makes the start-up scan run only once per instance.
		if (_habitatResourcesAtStart == null)
		{
			_habitatResourcesAtStart = new List<ResourceType>();
			var resources = _playerState.resources;
			foreach (var kv in resources)
			{
				if (kv.Key.GetItemCategory() == ResourceItemCategory.HabitatItems)
				{
					_habitatResourcesAtStart.Add(kv.Key);
				}
			}

			// Only habitat entities that have node, state and config components are checked.
			Entity[] habitatEntitiesAtStart = _worldPool.GetEntities(Matcher.AllOf(WorldMatcher.HabitatNode,
																							WorldMatcher.HabitatNodeState,
																							WorldMatcher.HabitatConfig));
			var finishedMissionIds = _playerState.finishedMissions;
			var crossWorldMissionIds = _playerState.crossWorldMissions.Select(e => e.id).ToList();

			foreach (var habitatEntity in habitatEntitiesAtStart)
			{
				var associatedResource = AssociatedResourceFor(habitatEntity.habitatConfig.instance);

				int amount = 0;
				// A habitat qualifies only if its first upgrade needs a habitat item and the
				// player holds more than zero of it.
				if (associatedResource != ResourceType.Undefined && resources.TryGetValue(associatedResource, out amount) && amount > 0)
				{
					// This id is built from the entity's nodeId at level 1 and is checked against
					// finished missions and against cross-world missions already stored in the
					// player state.
					string id = GetMissionId(missionType, habitatEntity.habitatNode.instance.nodeId, 1);
					bool finished = finishedMissionIds.Contains(id);
					bool registered = crossWorldMissionIds.Contains(id);
					if (!registered && !finished)
					{
						CreateMission(habitatEntity);
					}
				}
			}
		}
	}

	public void Execute(List<Entity> entities)
	{
		// Mission ids are collected before any mission is created, so a mission made in this call
		// is not in the list.
		List<string> existingMissionIds = ExisitingMissions();
		// SingleEntity expects exactly one added game session entity per batch.
		var gameSessionEntity = entities.SingleEntity();

		bool shouldTrigger = ShouldTriggerMission(gameSessionEntity);

		if (shouldTrigger)
		{
			var habitatWithResourceReward = GetHabitatFromLevelReward(gameSessionEntity.gameSession.rewards);
			// A default pair with a null key means no configured habitat's first upgrade costs the
			// rewarded item.
			if (habitatWithResourceReward.Key == null)
			{
				return;
			}
			var habitatEntity = GetHabitatEntity(habitatWithResourceReward.Key);
			if (habitatEntity == null)
			{
				return;
			}

			string habitatId = habitatEntity.habitatNode.instance.habitatId;
			string nodeId = GetWorldNodeIdToObserve(habitatId);
			int habitatUpgradeLevel = GetUpgradeLevelOfHabitatNode(habitatEntity);
			// The id uses the next upgrade level. For example, a node at upgradeLevel 0 gives a
			// mission for level 1.
			var missionId = GetMissionId(missionType, nodeId, habitatUpgradeLevel);

			bool missionFinished = _playerState.finishedMissions.Contains(missionId);
			bool isMissionInProgess = existingMissionIds.Any(id => missionId == id);
			if (!missionFinished && !isMissionInProgess)
			{
				CreateMission(habitatEntity);
			}
		}
	}

	List<string> ExisitingMissions()
	{
		return _worldPool.GetGroup(WorldMatcher.Mission)
							   .GetEntities()
							   .Where(e => e.mission.type == missionType)
							   .Select(e => e.mission.id)
							   .ToList();
	}

	bool ShouldTriggerMission(Entity entity)
	{
		if (entity.hasGameSession && entity.gameSession.state == GameSessionState.Close && entity.gameSession.rewards != null)
		{
			var rewards = entity.gameSession.rewards;

			// Only the first habitat-category reward is considered.
			var habitatResourceType = rewards.FirstOrDefault(r => r.Key.GetItemCategory() == ResourceItemCategory.HabitatItems).Key;

			if (habitatResourceType != ResourceType.Undefined && !_habitatResourcesAtStart.Contains(habitatResourceType))
			{
				_habitatResourcesAtStart.Add(habitatResourceType);
				return true;
			}
		}
		return false;
	}

	void CreateMission(Entity habitatEntity)
	{
		var nodeId = habitatEntity.habitatNode.instance.nodeId;
		var habitatId = habitatEntity.habitatNode.instance.habitatId;
		string nodeIdToFinish = GetWorldNodeIdToObserve(habitatId);
		// The mission id, target node and cost use the same next-level rule as Execute, so its
		// duplicate check matches what is created here.
		var mission = new Mission(GetMissionId(missionType, nodeIdToFinish, GetUpgradeLevelOfHabitatNode(habitatEntity)),
										HabitatAssociatedWorldId(habitatId),
										nodeIdToFinish,
										missionType,
										GetUpgradeCosts(habitatEntity),
										GetAdditionalData(habitatEntity));
		Debug.Log("Created mission: " + mission);
		var entity = _worldPool.CreateEntity();
		// The mission starts in the Added state with 0 as its third argument and is flagged as
		// cross-world.
		entity.AddMission(mission, MissionChangedState.Added, 0, isCrossWorldMission);

		// A node that is still Locked has its current state written into the synced player state
		// under its nodeId.
		bool habitatIsAtStartClosed = habitatEntity.habitatNodeState.nodeState.current == HabitatNodeState.States.Locked;
		if (habitatIsAtStartClosed)
		{
			_playerState.GetSyncedPlayerState().habitatNodeStates.AddOrSet(nodeId, habitatEntity.habitatNodeState.nodeState);
		}
	}

	string GetMissionId(MissionType type, string worldNodeIdToObserver, int habitatUpgradeLevel)
	{
		return CreateFinishHabitatNodeMissionSystem.MissionId(type, worldNodeIdToObserver, habitatUpgradeLevel);
	}

	string GetWorldNodeIdToObserve(string habitatId)
	{
		return GetHabitatNodeIdFromHabitatId(habitatId);
	}

	Dictionary<ResourceType, int> GetUpgradeCosts(Entity habitatEntity)
	{
		// Costs come from the entry for the next level, so upgrades must contain key upgradeLevel
		// + 1 or the dictionary indexer throws.
		int nextHabitatNodeLevel = habitatEntity.habitatNodeState.nodeState.upgradeLevel + 1;
		return habitatEntity.habitatConfig.instance.upgrades[nextHabitatNodeLevel].costs;
	}

	Entity GetHabitatEntity(string habitatId)
	{
		string nodeId = GetHabitatNodeIdFromHabitatId(habitatId);
		var habitatEntities = _worldPool.GetEntities(Matcher.AllOf(WorldMatcher.HabitatNode,
																		WorldMatcher.HabitatNodeState,
																		WorldMatcher.HabitatConfig));
		foreach (var habitatEntity in habitatEntities)
		{
			string nId = habitatEntity.habitatNode.instance.nodeId;
			if (nodeId == nId)
			{
				return habitatEntity;
			}
		}

		return null;
	}

	int GetUpgradeLevelOfHabitatNode(Entity habitatEntity)
	{
		return habitatEntity.habitatNodeState.nodeState.upgradeLevel + 1;
	}


	Dictionary<string, string> GetAdditionalData(Entity habitatEntity)
	{
		int upgradeLevel = GetUpgradeLevelOfHabitatNode(habitatEntity);
		string companionFamily = habitatEntity.habitatConfig.instance.companionFamily;
		string habitatId = habitatEntity.habitatNode.instance.habitatId;
		return new Dictionary<string, string> {
                   { "upgrade_level", upgradeLevel.ToString()},
                   { "companion_family", companionFamily},
                   { "habitatId", habitatId }
        };
	}

	string HabitatAssociatedWorldId(string nodeId)
	{
		// The habitat-to-world map is built lazily on first use from worldProgresses and is not
		// rebuilt afterwards.
		if (_habitatWorldIdMapping == null)
		{
			_habitatWorldIdMapping = new Dictionary<string, string>();
			foreach (var pair in _playerState.worldProgresses)
			{
				foreach (var nodeIdHab in pair.Value.habitats.Keys)
				{
					_habitatWorldIdMapping.AddOrSet(nodeIdHab, pair.Key);
				}
			}
		}

		string worldId;
		if (_habitatWorldIdMapping.TryGetValue(nodeId, out worldId))
		{
			return worldId;
		}
		// An empty string is returned when no world lists the id.
		return string.Empty;
	}

	KeyValuePair<string, Habitat> GetHabitatFromLevelReward(Dictionary<ResourceType, int> rewards)
	{
		var item = ResourceType.Undefined;
		foreach (var kv in rewards)
		{
			var resourceType = kv.Key;
			if (resourceType.GetItemCategory() == ResourceItemCategory.HabitatItems)
			{
				item = resourceType;
				break;
			}
		}

		if (item != ResourceType.Undefined)
		{
			// Each habitat is matched by the costs of the first entry in its upgrades, which is
			// taken as its unlocking cost.
			foreach (var entry in _habitatConfig)
			{
				var upgrade = entry.Value.upgrades.Values.First();
				var resourceType = upgrade.costs.Keys.FirstOrDefault(r => r == item);
				if (resourceType != ResourceType.Undefined)
				{
					return entry;
				}
			}
		}

		return new KeyValuePair<string, Habitat>();
	}

	ResourceType AssociatedResourceFor(Habitat habitat)
	{
		var upgrade = habitat.upgrades.Values.First();
		ResourceType resourceType = upgrade.costs.Keys.FirstOrDefault(r => r.GetItemCategory() == ResourceItemCategory.HabitatItems);
		return resourceType;
	}

	string GetHabitatNodeIdFromHabitatId(string habitatId)
	{
		// Turns a habitat id into a node id by text substitution, for example "habitat_3" becomes
		// "h_3".
		return habitatId.Replace("habitat", "h");
	}
}
