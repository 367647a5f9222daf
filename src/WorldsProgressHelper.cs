/*
 * Moves a player's saved map progress forward so that a given level node becomes playable, as if
 * the route to it had been played. UnlockLevel takes the world from the node id and finishes each
 * earlier world in the available-world list that is not yet finished. It then walks backward from
 * the target node to the world's start, winning or finishing each predecessor, and recomputes
 * resources. If any balance is negative, it wins more reachable levels and buys affordable bridges
 * until the balances recover. Node changes go into the shared PlayerState dictionaries: a helper
 * adds a new state entry, or calls TrySetNodeState on an entry that already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Entitas;

/// <summary>
/// Each instance is bound to one PlayerState, whose node dictionaries every instance method mutates
/// directly.
/// </summary>
public class WorldsProgressHelper
{
    public WorldsProgressHelper(Pool metaPool, WorldUnlocksConfig worldUnlocksConfig, PlayerState playerState)
    {
        this._metaPool = metaPool;
        // The world order is fixed here from the cheat-mode flag read at construction, and
        // UnlockWorld treats every world listed before the target as a prerequisite.
        this._worldIdList = worldUnlocksConfig.GetAvailableWorlds(metaPool.isCheatMode);
        this._playerState = playerState;
    }

    public void UnlockLevel(string levelNodeId)
    {
        // For an id such as "w3_12b" the world group captures "3", giving "world_3".
        string worldId = WorldsProgressHelper.GetWorldByLevelNodeId(levelNodeId);
        this.UnlockWorld(worldId);
        WorldConfig worldConfig = ConfigService.GetUncachedConfig<WorldConfig>(worldId);
        this.UnlockTillLevelNode(worldConfig, levelNodeId);
        // The first pass is called with true. Only when some balance ends below zero is more of
        // the map completed and the values recomputed with false. The pool therefore gets freshly
        // recomputed values, not the dictionary that CollectEnoughResources adjusted along the
        // way.
        var resources = WorldProgressGenerator.RecalculateEconomyValues(this._playerState, this._worldIdList, true);
        if (resources.Any(r => r.Value < 0))
        {
            this.CollectEnoughResources(resources, worldConfig, this._playerState);
            resources = WorldProgressGenerator.RecalculateEconomyValues(this._playerState, this._worldIdList, false);
        }
        this._metaPool.ReplaceResources(resources);
    }

    public void UnlockWorld(string worldId)
    {
        // IndexOf gives -1 for a world missing from the list and 0 for the first world, and in
        // both cases the loop does nothing. For an index of 2, worlds 0 and 1 are completed.
        var maxWorldIndex = Array.IndexOf(_worldIdList, worldId);
        for (int i = 0; i < maxWorldIndex; i++)
        {
            var currentWorldId = _worldIdList[i];
            // Worlds already marked finished are skipped, so their node states are not rewritten.
            if (this._metaPool.IsWorldFinished(currentWorldId))
            {
                continue;
            }
            WorldConfig worldConfig = ConfigService.GetUncachedConfig<WorldConfig>(currentWorldId);
            this.UnlockAllLevelNodesAndBridgeNodes(worldConfig);
            this._metaPool.FinishWorld(currentWorldId);
        }
    }

    private void UnlockTillLevelNode(WorldConfig worldConfig, string levelNodeId)
    {
        // The target node itself is only unlocked, not won, so it stays playable. Only its
        // predecessors are completed.
        this.UnlockLevelNode(levelNodeId);
        string text = levelNodeId;
        // The walk ends at the world's start node, or when no predecessor is found. If the target
        // is the start node, nothing behind it is touched.
        while (!text.IsNullOrEmpty() && text != worldConfig.startNodeId)
        {
            // FirstOrDefault follows a single predecessor. Where several level or bridge nodes
            // lead into the same node, only the first one in dictionary order is completed.
            IWorldNode worldNode = worldConfig.nodes.Values.FirstOrDefault(delegate(IWorldNode n)
            {
                return (n.type == WorldNodeType.LevelNode && (n as LevelNode).nextNodeIds.Contains(text)) || (n.type == WorldNodeType.BridgeNode && (n as BridgeNode).nextNodeIds.Contains(text));
            });
            // The reset guarantees the loop ends once no predecessor links to the current node.
            text = string.Empty;
            if (worldNode != null)
            {
                text = worldNode.nodeId;
                string[] array = new string[0];
                if (worldNode.type == WorldNodeType.LevelNode)
                {
                    this.WinLevelNode(text);
                    array = (worldNode as LevelNode).nextNodeIds;
                    foreach (string text2 in array)
                    {
                        IWorldNode worldNode2 = worldConfig.nodes[text2];
                        if (worldNode2.type == WorldNodeType.LevelNode)
                        {
                            // Unlocks nodes two steps past the won level, through each level
                            // successor, which can open nodes off the walked path.
                            WorldsProgressHelper.UnlockNextNodes(worldConfig, this._playerState, (worldNode2 as LevelNode).nextNodeIds, null);
                        }
                    }
                }
                else if (worldNode.type == WorldNodeType.BridgeNode)
                {
                    this.FinishBridgeNode(text);
                    array = (worldNode as BridgeNode).nextNodeIds;
                }
                // Opens the direct successors of the won level or finished bridge. For any other
                // node type the array stays empty and nothing is unlocked.
                WorldsProgressHelper.UnlockNextNodes(worldConfig, this._playerState, array, null);
            }
        }
    }

    /// <summary>
    /// Like the helpers below, this is an upsert: an existing entry is asked to change state
    /// through TrySetNodeState, and a missing entry is created already in the target state.
    /// </summary>
    private void UnlockLevelNode(string nodeId)
    {
        if (this._playerState.levelNodeStates.ContainsKey(nodeId))
        {
            this._playerState.levelNodeStates[nodeId].TrySetNodeState(LevelNodeState.States.Unlocked);
            return;
        }
        this._playerState.levelNodeStates.Add(nodeId, new LevelNodeState
        {
            current = LevelNodeState.States.Unlocked
        });
    }

    private void WinLevelNode(string nodeId)
    {
        if (this._playerState.levelNodeStates.ContainsKey(nodeId))
        {
            this._playerState.levelNodeStates[nodeId].TrySetNodeState(LevelNodeState.States.Won);
            return;
        }
        this._playerState.levelNodeStates.Add(nodeId, new LevelNodeState
        {
            current = LevelNodeState.States.Won
        });
    }

    private void FinishBridgeNode(string nodeId)
    {
        if (this._playerState.bridgeNodeStates.ContainsKey(nodeId))
        {
            this._playerState.bridgeNodeStates[nodeId].TrySetNodeState(TimerNodeState.States.Finished);
            return;
        }
        this._playerState.bridgeNodeStates.Add(nodeId, new TimerNodeState
        {
            current = TimerNodeState.States.Finished
        });
    }

    private void UnlockCompanion(string nodeId)
    {
        if (this._playerState.companionNodeStates.ContainsKey(nodeId))
        {
            this._playerState.companionNodeStates[nodeId].TrySetNodeState(TimerNodeState.States.Unlocked);
            return;
        }
        this._playerState.companionNodeStates.Add(nodeId, new TimerNodeState
        {
            current = TimerNodeState.States.Unlocked
        });
    }

    /// <summary>
    /// The entry is a HabitatNodeState, but its state value comes from TimerNodeState.States.
    /// </summary>
    private void UnlockHabitat(string nodeId)
    {
        if (this._playerState.habitatNodeStates.ContainsKey(nodeId))
        {
            this._playerState.habitatNodeStates[nodeId].TrySetNodeState(TimerNodeState.States.Unlocked);
            return;
        }
        this._playerState.habitatNodeStates.Add(nodeId, new HabitatNodeState
        {
            current = TimerNodeState.States.Unlocked
        });
    }

    /// <summary>
    /// Despite the name, this also finishes exit nodes and unlocks companion and habitat nodes.
    /// Inside the switch, continue and break have the same effect because nothing follows it in the
    /// loop. Other node types are ignored.
    /// </summary>
    private void UnlockAllLevelNodesAndBridgeNodes(WorldConfig worldConfig)
    {
        foreach (var item in worldConfig.nodes.Values)
        {
            switch (item.type)
            {
                case WorldNodeType.LevelNode:
                    this.WinLevelNode(item.nodeId);
                    WorldsProgressHelper.UnlockNextNodes(worldConfig, this._playerState, (item as LevelNode).nextNodeIds, null);
                    break;

                case WorldNodeType.BridgeNode:
                    this.FinishBridgeNode(item.nodeId);
                    continue;

                case WorldNodeType.ExitNode:
                    if (this._playerState.exitNodeStates.ContainsKey(item.nodeId))
                    {
                        this._playerState.exitNodeStates[item.nodeId].TrySetNodeState(TimerNodeState.States.Finished);
                    }
                    else
                    {
                        this._playerState.exitNodeStates.Add(item.nodeId, new TimerNodeState
                        {
                            current = TimerNodeState.States.Finished
                        });
                    }
                    continue;

                case WorldNodeType.CompanionNode:
                    this.UnlockCompanion(item.nodeId);
                    break;

                case WorldNodeType.HabitatNode:
                    this.UnlockHabitat(item.nodeId);
                    break;
            }
        }
    }

    private void CollectEnoughResources(Dictionary<ResourceType, int> resources, WorldConfig worldConfig, PlayerState playerState)
    {
        // The queues start from nodes that are currently in the Unlocked state, meaning they are
        // reachable but not yet won or finished.
        List<LevelNode> nextLevelNodesToUnlock = (from n in worldConfig.nodes.Values
                                                  where n.type == WorldNodeType.LevelNode && playerState.levelNodeStates.ContainsKey(n.nodeId) && playerState.levelNodeStates[n.nodeId].current == LevelNodeState.States.Unlocked
                                                  select n as LevelNode).ToList<LevelNode>();
        List<BridgeNode> nextBridgeNodesToUnlock = (from n in worldConfig.nodes.Values
                                                    where n.type == WorldNodeType.BridgeNode && playerState.bridgeNodeStates.ContainsKey(n.nodeId) && playerState.bridgeNodeStates[n.nodeId].current == TimerNodeState.States.Unlocked
                                                    select n as BridgeNode).ToList<BridgeNode>();
        // The loop stops once no balance is negative, or once both queues are empty.
        while (resources.Any((KeyValuePair<ResourceType, int> r) => r.Value < 0) && (!nextLevelNodesToUnlock.IsNullOrEmptyEnumerable<LevelNode>() || !nextBridgeNodesToUnlock.IsNullOrEmptyEnumerable<BridgeNode>()))
        {
            // Levels always go first, so every queued level is won before any bridge is bought.
            if (!nextLevelNodesToUnlock.IsNullOrEmptyEnumerable<LevelNode>())
            {
                var nextNode = nextLevelNodesToUnlock.FirstOrDefault();
                if (nextNode != null)
                {
                    nextLevelNodesToUnlock.RemoveAt(0);
                }
                // Rewards raise the balances. With Gold at -5 and a reward of 10 Gold, Gold
                // becomes 5 and the loop ends after this node.
                foreach (var item in nextNode.rewards)
                {
                    resources.AddToExistingValue(item.Key, item.Value);
                }
                this.WinLevelNode(nextNode.nodeId);
                // Only successors that have no entry yet, or are still Locked, are queued, so a
                // node already reachable is not queued twice.
                var nextLevelNodes = from i in nextNode.nextNodeIds
                                     where worldConfig.nodes[i].type == WorldNodeType.LevelNode
                                     select worldConfig.nodes[i] as LevelNode into n
                                     where !playerState.levelNodeStates.ContainsKey(n.nodeId) || playerState.levelNodeStates[n.nodeId].current == LevelNodeState.States.Locked
                                     select n;
                foreach (LevelNode item2 in nextLevelNodes)
                {
                    // Levels whose GetStage() is above zero go to the front and are taken next.
                    // Other levels wait at the back.
                    if (item2.GetStage() > 0)
                    {
                        nextLevelNodesToUnlock.Insert(0, item2);
                    }
                    else
                    {
                        nextLevelNodesToUnlock.Add(item2);
                    }
                }
                var nextBridgeNodes = from i in nextNode.nextNodeIds
                                      where worldConfig.nodes[i].type == WorldNodeType.BridgeNode
                                      select worldConfig.nodes[i] as BridgeNode into n
                                      where !playerState.bridgeNodeStates.ContainsKey(n.nodeId) || playerState.bridgeNodeStates[n.nodeId].current == TimerNodeState.States.Locked
                                      select n;
                nextBridgeNodesToUnlock.AddRange(nextBridgeNodes);
                WorldsProgressHelper.UnlockNextNodes(worldConfig, this._playerState, nextNode.nextNodeIds, null);
                continue;
            }
            // A bridge is affordable only if every cost key is present in the dictionary and its
            // balance covers the cost. A bridge with no costs always qualifies.
            BridgeNode foundNode = nextBridgeNodesToUnlock.FirstOrDefault(delegate (BridgeNode b)
            {
                return b.costs.All(delegate (KeyValuePair<ResourceType, int> kv)
                {
                    return resources.ContainsKey(kv.Key) && kv.Value <= resources[kv.Key];
                });
            });
            if (foundNode != null)
            {
                nextBridgeNodesToUnlock.Remove(foundNode);
                foreach (var item3 in foundNode.costs)
                {
                    // Costs are subtracted, so buying a bridge can lower another balance while it
                    // opens new levels that pay rewards.
                    resources.AddToExistingValue(item3.Key, -item3.Value);
                }
                this.FinishBridgeNode(foundNode.nodeId);
                var nextLevelNodes2 = from i in foundNode.nextNodeIds
                                      where worldConfig.nodes[i].type == WorldNodeType.LevelNode
                                      select worldConfig.nodes[i] as LevelNode into n
                                      where !playerState.levelNodeStates.ContainsKey(n.nodeId) || playerState.levelNodeStates[n.nodeId].current == LevelNodeState.States.Locked
                                      select n;
                foreach (LevelNode item4 in nextLevelNodes2)
                {
                    if (item4.GetStage() > 0)
                    {
                        nextLevelNodesToUnlock.Insert(0, item4);
                    }
                    else
                    {
                        nextLevelNodesToUnlock.Add(item4);
                    }
                }
                var nextBridgeNodes2 = from i in foundNode.nextNodeIds
                                       where worldConfig.nodes[i].type == WorldNodeType.BridgeNode
                                       select worldConfig.nodes[i] as BridgeNode into n
                                       where !playerState.bridgeNodeStates.ContainsKey(n.nodeId) || playerState.bridgeNodeStates[n.nodeId].current == TimerNodeState.States.Locked
                                       select n;
                nextBridgeNodesToUnlock.AddRange(nextBridgeNodes2);
                WorldsProgressHelper.UnlockNextNodes(worldConfig, this._playerState, foundNode.nextNodeIds, null);
                continue;
            }
            // With no levels queued and no bridge affordable, the method stops even if balances
            // are still negative.
            return;
        }
    }

    /// <summary>
    /// A null array does nothing. Each id is looked up in config.nodes before its node is unlocked.
    /// </summary>
    public static void UnlockNextNodes(WorldConfig config, PlayerState playerState, string[] nextNodeIds, WorldProgress worldProgress = null)
    {
        if (nextNodeIds != null)
        {
            foreach (string text in nextNodeIds)
            {
                IWorldNode node = config.nodes[text];
                WorldsProgressHelper.UnlockLevel(playerState, node, worldProgress);
            }
        }
    }

    /// <summary>
    /// The optional WorldProgress counters change only when a new state entry is created. Nodes
    /// that already have an entry return early and leave the counters as they are.
    /// </summary>
    private static void UnlockLevel(PlayerState playerState, IWorldNode node, WorldProgress worldProgress = null)
    {
        switch (node.type)
        {
            case WorldNodeType.LevelNode:
                if (playerState.levelNodeStates.ContainsKey(node.nodeId))
                {
                    playerState.levelNodeStates[node.nodeId].TrySetNodeState(LevelNodeState.States.Unlocked);
                    return;
                }
                playerState.levelNodeStates.Add(node.nodeId, new LevelNodeState
                {
                    current = LevelNodeState.States.Unlocked
                });
                if (worldProgress != null)
                {
                    // Moves one level from the locked count to the unlocked count. It runs only
                    // for a newly added level, so the same node is never counted twice.
                    worldProgress.lockedLevelNodes--;
                    worldProgress.unlockedLevelNodes++;
                    return;
                }
                break;

            case WorldNodeType.CompanionNode:
                if (playerState.companionNodeStates.ContainsKey(node.nodeId))
                {
                    playerState.companionNodeStates[node.nodeId].TrySetNodeState(TimerNodeState.States.Unlocked);
                    return;
                }
                playerState.companionNodeStates.Add(node.nodeId, new TimerNodeState
                {
                    current = TimerNodeState.States.Unlocked
                });
                return;

            case WorldNodeType.HabitatNode:
                if (playerState.habitatNodeStates.ContainsKey(node.nodeId))
                {
                    playerState.habitatNodeStates[node.nodeId].TrySetNodeState(TimerNodeState.States.Unlocked);
                    return;
                }
                playerState.habitatNodeStates.Add(node.nodeId, new HabitatNodeState
                {
                    current = TimerNodeState.States.Unlocked
                });
                if (worldProgress != null)
                {
                    // A newly reachable habitat is recorded with value 0 under its habitatId.
                    worldProgress.habitats[(node as HabitatNode).habitatId] = 0;
                    return;
                }
                break;

            case WorldNodeType.BridgeNode:
                if (playerState.bridgeNodeStates.ContainsKey(node.nodeId))
                {
                    playerState.bridgeNodeStates[node.nodeId].TrySetNodeState(TimerNodeState.States.Unlocked);
                    return;
                }
                playerState.bridgeNodeStates.Add(node.nodeId, new TimerNodeState
                {
                    current = TimerNodeState.States.Unlocked
                });
                return;

            case WorldNodeType.ExitNode:
                if (playerState.exitNodeStates.ContainsKey(node.nodeId))
                {
                    playerState.exitNodeStates[node.nodeId].TrySetNodeState(TimerNodeState.States.Unlocked);
                    return;
                }
                playerState.exitNodeStates.Add(node.nodeId, new TimerNodeState
                {
                    current = TimerNodeState.States.Unlocked
                });
                break;

            default:
                return;
        }
    }

    /// <summary>
    /// Unlike UnlockLevel, this writes the recomputed resources straight into the player state, not
    /// the pool. It also stamps both the local and the synchronized validated economy version with
    /// the given number.
    /// </summary>
    public static void RecalculateEconomyValues(PlayerState playerState, string[] worldIdList, int economyVersion)
    {
        Alsanor.Services.ErrorAnalytics.ErrorAnalytics.AddBreadcrumb("Recalculcate economy values");
        Dictionary<ResourceType, int> resources = WorldProgressGenerator.RecalculateEconomyValues(playerState, worldIdList, false);
        playerState.resources = resources;
        playerState.localValidatedEconomyVersion = economyVersion;
        playerState.synchronizedValidatedEconomyVersion = economyVersion;
    }

    private static string GetWorldByLevelNodeId(string levelNodeId)
    {
        // The pattern is unanchored and each group allows zero characters. An id with no match
        // leaves the world group empty.
        var match = Regex.Match(levelNodeId, "w(?<world>[0-9]*)_(?<level>[0-9]*)(?<stage>[a-c]*)");
        var worldGroup = match.Groups["world"];
        // Concatenation uses the group's string form, which is its captured value, so an empty
        // capture yields "world_".
        return "world_" + worldGroup;
    }

    /// <summary>
    /// Read for cheat mode and finished worlds, and receives the final resources.
    /// </summary>
    private Pool _metaPool;
    /// <summary>
    /// An ordered list of world ids, where the position of a world defines which worlds must be
    /// finished before it.
    /// </summary>
    private string[] _worldIdList;
    private PlayerState _playerState;
}
