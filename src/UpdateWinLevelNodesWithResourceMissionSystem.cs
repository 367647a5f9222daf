/*
 * Re-evaluates every WinLevelNodesWithResource mission whenever a level node gains a state. Each
 * mission is marked finished once every level node that rewards Resource1 or Resource2 has been
 * won. The static helper does the work in two steps: it picks out the relevant level nodes, then
 * adds up the rewards still pending on nodes that are not yet won.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class UpdateWinLevelNodesWithResourceMissionSystem : ISetPool, IReactiveSystem
{
	Pool _worldPool;

	public TriggerOnEvent trigger
	{
		get { return WorldMatcher.LevelNodeState.OnEntityAdded(); }
	}

	public void SetPool(Pool pool)
	{
		_worldPool = pool;
	}

	public void Execute(List<Entity> entities)
	{
		var missionEntities = _worldPool.GetEntities(WorldMatcher.Mission)
			.Where(e => e.mission.type == MissionType.WinLevelNodesWithResource);

		foreach (var missionEntity in missionEntities)
		{
			// The node totals do not depend on the mission, so every such mission gets the same
			// result.
			var levelNodeEntities = WinLevelNodesWithResourceHelper.GetLevelNodeEntities(_worldPool);
			var neededResources = WinLevelNodesWithResourceHelper.GetNeededResources(levelNodeEntities);
			// If no relevant nodes exist, the dictionary is empty and All returns true, so the
			// mission is marked finished.
			missionEntity.isMissionFinished = neededResources.Values.All(v => v <= 0);
		}
	}
}

public static class WinLevelNodesWithResourceHelper
{
	static ResourceType[] _relevantResources = { ResourceType.Resource1, ResourceType.Resource2 };

	public static Entity[] GetLevelNodeEntities(Pool worldPool)
	{
		var allLevelNodeEntities = worldPool.GetEntities(WorldMatcher.LevelNode);
		var relevantLevelNodeEntities = allLevelNodeEntities.Where(e =>
		{
			var rewards = e.levelNode.instance.rewards;
			return rewards.Any(kv => _relevantResources.Contains(kv.Key));
		});
		return relevantLevelNodeEntities.ToArray();
	}

	public static Dictionary<ResourceType, int> GetNeededResources(Entity[] levelNodeEntities)
	{
		var neededResources = new Dictionary<ResourceType, int>();
		foreach (var entity in levelNodeEntities)
		{
			var rewards = entity.levelNode.instance.rewards;
			var state = entity.levelNodeState.nodeState.current;
			foreach (var resourceType in _relevantResources)
			{
				if (rewards.ContainsKey(resourceType))
				{
					// A key is added at 0 even when its node is Won, so a resource whose nodes are
					// all won stays in the result at 0.
					if (!neededResources.ContainsKey(resourceType))
					{
						neededResources.Add(resourceType, 0);
					}

					if (state != LevelNodeState.States.Won)
					{
						// Pending amounts add up across unwon nodes. For example, a won node
						// rewarding 3 of Resource1 and an unwon node rewarding 2 give Resource1 =
						// 2, so the mission is not finished.
						neededResources[resourceType] += rewards.GetValueOrDefault(resourceType);
					}
				}
			}
		}
		return neededResources;
	}
}
