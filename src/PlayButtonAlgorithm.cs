/*
 * Picks the level the world map's play button leads to. The needed items are what the player lacks
 * for the nodes open now: unlocked bridges, companions and exit, and the next upgrade of unlocked
 * habitats (coins left out). The level is the open one giving the most of them, or else the open
 * level with the highest world priority; null when every level is won or locked.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class PlayButtonAlgorithm
{
    public static PlayButtonAlgorithm instance { get; } = new PlayButtonAlgorithm();

    public ResourceType[] GetCurrentlyNeededItems(Pool worldPool)
    {
        var needed = new Dictionary<ResourceType, int>();
        foreach (var e in worldPool.GetEntities(WorldMatcher.TimerNodeState))
        {
            if (e.timerNodeState.nodeState.current == TimerNodeState.States.Unlocked && e.GetTimerNode() != null)
            {
                AddCosts(needed, e.GetTimerNode().costs);
            }
        }

        foreach (var e in worldPool.GetEntities(Matcher.AllOf(WorldMatcher.HabitatNodeState, WorldMatcher.HabitatConfig)))
        {
            HabitatUpgrade upgrade;
            if (e.habitatNodeState.nodeState.current == TimerNodeState.States.Unlocked &&
                e.habitatConfig.instance.upgrades.TryGetValue(e.habitatNodeState.nodeState.upgradeLevel + 1, out upgrade))
            {
                AddCosts(needed, upgrade.costs);
            }
        }

        var metaPool = Pools.meta;
        return needed
            .Where(kv => !kv.Key.IsCurrencyResource() && metaPool.GetResource(kv.Key) < kv.Value)
            .Select(kv => kv.Key)
            .ToArray();
    }

    public Entity GetLevelWithMostNeededResources(Pool worldPool, ResourceType[] neededResources)
    {
        return ShowMeButtonAlgorithm.instance.FindNextLevelForResources(worldPool, neededResources, ShowMeButtonAlgorithm.ResultBias.Items)
            ?? ShowMeButtonAlgorithm.OpenLevels(worldPool).OrderByDescending(e => e.levelNode.instance.priority).FirstOrDefault();
    }

    private static void AddCosts(Dictionary<ResourceType, int> needed, Dictionary<ResourceType, int> costs)
    {
        foreach (var cost in costs)
        {
            int amount;
            needed.TryGetValue(cost.Key, out amount);
            needed[cost.Key] = amount + cost.Value;
        }
    }
}
