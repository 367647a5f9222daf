/*
 * Rebuilds a WorldProgress summary for one world from its node config and the player's saved node
 * states, and adds to a caller-owned dictionary what the player has gained and spent there.
 * Regenerate walks every configured node once. Level nodes feed either the rewards still available
 * or, when won, the collected totals and mastery. Companion, bridge, exit and habitat nodes
 * subtract the costs already paid, and each node also marks its zone as locked or unlocked through
 * AddZone. RecalculateEconomyValues runs Regenerate over the worlds the player has reached,
 * sharing one collected dictionary, and stores each world's result in the player state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldProgressGenerator
{
	WorldConfig _config;

	public WorldProgressGenerator (WorldConfig config)
	{
		_config = config;
	}

	/// <summary>
	/// collectedResources is never reset here, so calls for several worlds add to one running
	/// total; the returned resources count only this world's rewards that are not yet won.
	/// </summary>
	public WorldProgress Regenerate (PlayerState playerState, ref Dictionary<ResourceType, int> collectedResources)
	{
		var resources = new Dictionary<ResourceType, int>();
		var worldProgress = new WorldProgress();

		var habitatConfig = ConfigService.GetConfig<HabitatConfig>();

		var unlockedCompanions  = new List<CompanionType>();
		var habitats            = new Dictionary<string, int>();
		var lockedZones         = new List<string>();
		var unlockedZones       = new List<string>();

		var lockedLevels    = 0;
		var unlockedLevels  = 0;
		var wonLevels       = 0;
		var mastery         = 0;
		var unchartedNodeIds = new List<string>();
		var bridgeNodes = new List<BridgeNode>();
		
		// A first pass gathers the level node ids and bridge nodes, so bridge ends can be built
		// before any costs are charged.
		foreach (var kv in _config.nodes) {
			if (kv.Value.type == WorldNodeType.LevelNode) {
				unchartedNodeIds.Add(kv.Value.nodeId);
			} else if (kv.Value.type == WorldNodeType.BridgeNode) {
				bridgeNodes.Add(kv.Value as BridgeNode);
			}
		}
		
		// This list holds the bridge ends whose cost has not been charged yet; ends are removed
		// from it once they are paid.
		var bridgeEnds = BridgeEndNodeHelper.CreateBridgeEndNodesFromBridgeNodes(bridgeNodes, unchartedNodeIds).ToList();

		foreach (var nodeKV in _config.nodes) {
			var worldNode = nodeKV.Value;
			
			switch (worldNode.type) {
			case WorldNodeType.LevelNode:
				var levelNode = worldNode as LevelNode;
				LevelNodeState levelNodeState;
				// Locked and Unlocked both count the rewards as still obtainable, and only Won
				// moves them into collectedResources.
				if (playerState.levelNodeStates.TryGetValue(nodeKV.Key, out levelNodeState)) {
					switch (levelNodeState.current) {
					case LevelNodeState.States.Locked:
						lockedLevels++;
						foreach (var reward in levelNode.rewards) {
							resources.AddToExistingValue(reward.Key, reward.Value);
						}
						break;
					case LevelNodeState.States.Unlocked:
						unlockedLevels++;
						foreach (var reward in levelNode.rewards) {
							resources.AddToExistingValue(reward.Key, reward.Value);
						}
						break;
					case LevelNodeState.States.Won:
						// Assign collected rewards
						foreach (var reward in levelNode.rewards) {
							collectedResources.AddToExistingValue(reward.Key, reward.Value);
						}
						
						mastery += levelNodeState.mastery;
						wonLevels++;
						break;
					}
				}
				else {
					// Without a saved state, the start node counts as unlocked and every other
					// level as locked; either way its rewards stay in resources.
					if (nodeKV.Key != _config.startNodeId) {
						lockedLevels++;
						foreach (var reward in levelNode.rewards) {
							resources.AddToExistingValue(reward.Key, reward.Value);
						}
					} else {
						unlockedLevels++;
						foreach (var reward in levelNode.rewards) {
							resources.AddToExistingValue(reward.Key, reward.Value);
						}
					}
				}
				
				// Create zones 
				AddZone(ref unlockedZones, ref lockedZones, worldNode, 
					nodeKV.Key != _config.startNodeId &&
					(levelNodeState == null || levelNodeState.current == LevelNodeState.States.Locked));

				break;
			case WorldNodeType.CompanionNode:
				var companionNode = worldNode as CompanionNode;

				// Add creature, it doesn't matter if its locked or unlocked
				unlockedCompanions.Add(companionNode.companion);

				TimerNodeState companionNodeState;
				// Costs count as paid once the timer is running or finished, so a companion with
				// no saved state or a locked one costs nothing.
				if (playerState.companionNodeStates.TryGetValue(nodeKV.Key, out companionNodeState)) {
					if (companionNodeState.current == TimerNodeState.States.TimerRunning ||
						companionNodeState.current == TimerNodeState.States.Finished) {
						foreach (var cost in companionNode.costs) {
							collectedResources.AddToExistingValue(
								cost.Key, -cost.Value);
						}
					}
				}
				
				// Create zones 
				AddZone(ref unlockedZones, ref lockedZones, worldNode, 
					companionNodeState == null || companionNodeState.current == TimerNodeState.States.Locked);

				break;
			case WorldNodeType.HabitatNode:
				var habitatNode = worldNode as HabitatNode;
				HabitatNodeState habitatNodeState;
				playerState.habitatNodeStates.TryGetValue(nodeKV.Key, out habitatNodeState);
				// A value of -1 marks a habitat that is locked or has no saved state; otherwise
				// the saved upgrade level is used.
				var currentUpgradeLevel = habitatNodeState != null && habitatNodeState.current != TimerNodeState.States.Locked ? 
					habitatNodeState.upgradeLevel : -1;
				// Dictionary.Add throws on a repeated key, so each habitatId may belong to only
				// one habitat node per world.
				habitats.Add(habitatNode.habitatId, currentUpgradeLevel);
				
				// build total costs of upgrades to be now subtracted from collectedResources
				var habitat = habitatConfig[habitatNode.habitatId];
				// A running timer means the next upgrade is already paid for. For example, a saved
				// level of 2 with TimerRunning gives 3, so the costs of upgrades 1, 2 and 3 are
				// subtracted; a locked habitat gives -1, and nothing is subtracted.
				var paidUpgradeLevel = currentUpgradeLevel + 
				                       (habitatNodeState != null && habitatNodeState.current == TimerNodeState.States.TimerRunning ? 
					                       1 : 0);
				for (var upgradeLevel = 1; 
					upgradeLevel <= paidUpgradeLevel; 
					upgradeLevel++) {
					// Upgrade index 0 is never charged, so reaching the base level costs nothing.
					foreach (var cost in habitat.upgrades[upgradeLevel].costs) {
						collectedResources.AddToExistingValue(cost.Key, -cost.Value);
					}
				}

				// Create zones 
				AddZone(ref unlockedZones, ref lockedZones, worldNode, 
					currentUpgradeLevel == -1);

				break;
			case WorldNodeType.BridgeNode:
				var bridgeNode = worldNode as BridgeNode;
				TimerNodeState bridgeNodeState;
				if (playerState.bridgeNodeStates.TryGetValue(nodeKV.Key, out bridgeNodeState)) {
					if (bridgeNodeState.current == TimerNodeState.States.TimerRunning ||
					    bridgeNodeState.current == TimerNodeState.States.Finished) {
						// Several bridge nodes can share one bridge end. The first paid node found
						// charges its own costs and removes the end, so later nodes for that end
						// cost nothing. For example, if A and B share an end and both are
						// finished, only the costs of whichever comes first in node order are
						// subtracted. A paid bridge with no matching end charges nothing.
						var bridgeEndNodeForCost = bridgeEnds.FirstOrDefault(b => b.bridgeNodeIds.Contains(nodeKV.Key));
						if (bridgeEndNodeForCost != null) {
							foreach (var cost in bridgeNode.costs) {
								collectedResources.AddToExistingValue(
									cost.Key, -cost.Value);
							}
							
							bridgeEnds.Remove(bridgeEndNodeForCost);
						}
					}
				}
				
				// Create zones 
				AddZone(ref unlockedZones, ref lockedZones, worldNode, 
					bridgeNodeState == null || bridgeNodeState.current == TimerNodeState.States.Locked);

				break;
			case WorldNodeType.ExitNode:
				var exitNode = worldNode as ExitNode;
				TimerNodeState exitNodeState;
				if (playerState.exitNodeStates.TryGetValue(nodeKV.Key, out exitNodeState)) {
					// Exit costs follow the same rule as companions and are charged only while the
					// timer is running or finished.
					if (exitNodeState.current == TimerNodeState.States.TimerRunning ||
					    exitNodeState.current == TimerNodeState.States.Finished) {
						foreach (var cost in exitNode.costs) {
							collectedResources.AddToExistingValue(
								cost.Key, -cost.Value);
						}
					}
				}
				// Create zones 
				AddZone(ref unlockedZones, ref lockedZones, worldNode, 
					exitNodeState == null || exitNodeState.current == TimerNodeState.States.Locked);

				break;
			}
		}

		worldProgress.resources = resources;
		worldProgress.companions = unlockedCompanions.ToArray();
		worldProgress.habitats = habitats;
		worldProgress.lockedZones = lockedZones;
		worldProgress.unlockedZones = unlockedZones;
		worldProgress.lockedLevelNodes = lockedLevels;
		worldProgress.unlockedLevelNodes = unlockedLevels;
		worldProgress.wonLevelNodes = wonLevels;
		worldProgress.mastery = mastery;
		
		return worldProgress;
	}

	public void AddZone(ref List<string> unlockedZones, ref List<string> lockedZones, IWorldNode worldNode, bool locked)
	{
		// A zone counts as unlocked once any of its nodes is unlocked. Unlocking takes the zone
		// out of the locked list, and a zone already unlocked is never added back to it. For
		// example, a zone with nodes that are locked, unlocked and locked ends up only in
		// unlockedZones.
		if (locked) {
			if (!unlockedZones.Contains(worldNode.zoneId)) {
				lockedZones.AddIfNotAlreadyPresent(worldNode.zoneId);
			}
		} else {
			if (lockedZones.Contains(worldNode.zoneId)) {
				lockedZones.Remove(worldNode.zoneId);
			}
			unlockedZones.AddIfNotAlreadyPresent(worldNode.zoneId);
		}
	}

	public static Dictionary<ResourceType, int> RecalculateEconomyValues (
		PlayerState playerState,
		string[] worldIdList,
		bool negativeValuesAllowed = false)
	{
		var collectedResources = new Dictionary<ResourceType, int>();
		// This counts the finished worlds plus the current one, capped by the list length. For
		// example, two finished ids and a list of five process the first three; with none
		// finished, only the first is processed.
		var finishedWorldCount = !playerState.finishedWorldIds.IsNullOrEmptyEnumerable() ? playerState.finishedWorldIds.Length + 1 : 1;

		for (var i = 0; i < finishedWorldCount && i < worldIdList.Length; i++) {
			var worldId = worldIdList [i];
			// Each world's config is loaded uncached and gets its own generator, while
			// collectedResources is shared across the loop by ref.
			var worldConfig = ConfigService.GetUncachedConfig<WorldConfig>(worldId);
			var worldProgressGenerator = new WorldProgressGenerator(worldConfig);
			var worldProgress = worldProgressGenerator.Regenerate(playerState, ref collectedResources);
			// The new result overwrites any progress already stored for that world id.
			playerState.worldProgresses [worldId] = worldProgress;
		}

		// Just in case of there's a future+now server change by planning
		collectedResources.AddOrSet(ResourceType.Currency, !playerState.resources.ContainsKey(ResourceType.Currency) ? 0 : playerState.resources[ResourceType.Currency]);

		// Costs can exceed the collected rewards and leave negative totals, which are clamped to 0
		// unless negatives are allowed. The keys are copied to an array first because the
		// dictionary is written while the loop runs.
		if (!negativeValuesAllowed) {
			foreach (var resourceType in collectedResources.Keys.ToArray()) {
				collectedResources [resourceType] = Mathf.Max(0, collectedResources [resourceType]);
			}
		}

		return collectedResources;
	}
}
