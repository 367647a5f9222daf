/*
 * Works out, for every world, which resources the player can still earn there: the rewards of the
 * level nodes not yet won, summed per resource type. Initialize is given the configs of all worlds
 * at start.
 */
using System.Collections.Generic;

public class RemainingItemsCalculator : IRemainingItemsCalculator
{
	public static readonly IRemainingItemsCalculator instance = new RemainingItemsCalculator();

	private List<IWorldConfig> _worldConfigs = new List<IWorldConfig>();

	public void Initialize(List<IWorldConfig> configs)
	{
		_worldConfigs = configs;
	}

	public Dictionary<string, Dictionary<ResourceType, int>> GetRemainingResources(PlayerState playerState)
	{
		var remainingResources = new Dictionary<string, Dictionary<ResourceType, int>>();
		foreach (var worldConfig in _worldConfigs)
		{
			var remaining = new Dictionary<ResourceType, int>();
			foreach (var node in worldConfig.nodes.Values)
			{
				var levelNode = node as LevelNode;
				if (levelNode == null || levelNode.rewards == null || IsWon(playerState, levelNode.nodeId))
					continue;

				foreach (var reward in levelNode.rewards)
				{
					int amount;
					remaining.TryGetValue(reward.Key, out amount);
					remaining[reward.Key] = amount + reward.Value;
				}
			}
			remainingResources[worldConfig.worldId] = remaining;
		}
		return remainingResources;
	}

	private static bool IsWon(PlayerState playerState, string nodeId)
	{
		LevelNodeState state;
		return playerState.levelNodeStates.TryGetValue(nodeId, out state) && state.current == LevelNodeState.States.Won;
	}
}
