/*
 * Attaches a HabitatNode to an entity and adds checks on whether the habitat's next upgrade is
 * affordable. MissingResourcesForUpgrading finds the habitat's entity in the world pool, reads the
 * costs of the level after its current one and collects each resource the meta pool can't afford.
 * CanUpgrade is true when that list is empty.
 */
using System.Linq;
using Entitas;
using Entitas.CodeGenerator;

[World]
public class HabitatNodeComponent : IComponent
{
    public HabitatNode instance;
}

public static class HabitatNodeComponentExtension
{
    public static bool CanUpgrade(this HabitatNodeComponent habitatNode, bool excludeCurrency = false)
    {
        var missingResources = habitatNode.MissingResourcesForUpgrading(excludeCurrency);
        return missingResources.Length == 0;
    }

    public static ResourceType[] MissingResourcesForUpgrading(this HabitatNodeComponent habitatNode, bool excludeCurrency = false)
    {
        var pool = Pools.world;

        var id = habitatNode.instance.habitatId;
        // SingleOrDefault throws if two matching entities share the habitat id; no match gives an
        // empty result, so CanUpgrade then returns true.
        var habitatEntity = pool.GetEntities(Matcher.AllOf(WorldMatcher.HabitatNode,
                WorldMatcher.HabitatConfig, WorldMatcher.HabitatNodeState)).
            SingleOrDefault(e => e.habitatNode.instance.habitatId == id);

        var missingResources = SagaPool.resourceType2Lists.Get();
        if (habitatEntity != null)
        {
            var metaPool = Pools.meta;
            var habitatConfig = habitatEntity.habitatConfig.instance;
            var currentUpgradeLevel = habitatEntity.habitatNodeState.nodeState.upgradeLevel;
            // At upgrade level 2 this reads the costs of upgrades[3].
            var upgrade = habitatConfig.upgrades[currentUpgradeLevel + 1];
            foreach (var pair in upgrade.costs)
            {
                if (excludeCurrency &&
                    pair.Key == ResourceType.Currency)
                {
                    continue;
                }

                if (!metaPool.IsAffordable(pair))
                {
                    missingResources.Add(pair.Key);
                }
            }
        }

        // Copies the result out, then clears the shared list so its contents don't carry into the
        // next call.
        var raw = missingResources.ToArray();
        missingResources.Clear();
        return raw;
    }
}
