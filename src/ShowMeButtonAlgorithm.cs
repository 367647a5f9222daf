/*
 * Picks the level a "show me" button leads to: among the open, visible levels that reward any of
 * the wanted resources, the one that gives the most of them, the higher world priority breaking
 * ties. A won level gives no rewards again, so only unlocked levels count.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class ShowMeButtonAlgorithm
{
    /// <summary>
    /// What the levels are ranked by: Items ranks them by the amount of the wanted items.
    /// </summary>
    public enum ResultBias
    {
        Items
    }

    public static ShowMeButtonAlgorithm instance { get; } = new ShowMeButtonAlgorithm();

    /// <summary>
    /// Null when no open level rewards any of the resources.
    /// </summary>
    public Entity FindNextLevelForResources(Pool worldPool, ResourceType[] resources, ResultBias bias)
    {
        return OpenLevels(worldPool)
            .Select(e => new { entity = e, amount = e.levelNode.instance.rewards.Where(r => resources.Contains(r.Key)).Sum(r => r.Value) })
            .Where(c => c.amount > 0)
            .OrderByDescending(c => c.amount)
            .ThenByDescending(c => c.entity.levelNode.instance.priority)
            .Select(c => c.entity)
            .FirstOrDefault();
    }

    /// <summary>
    /// Unlocked level nodes on the map that no tutorial hides.
    /// </summary>
    public static IEnumerable<Entity> OpenLevels(Pool worldPool)
    {
        return worldPool.GetEntities(Matcher.AllOf(WorldMatcher.LevelNode, WorldMatcher.LevelNodeState, WorldMatcher.WorldNodeButtonLink))
            .Where(e => e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked && !e.isLevelNodeHidden);
    }
}
