/*
 * Reports whether the meta pool holds at least the required amount of every resource in the bridge
 * node's costs; a node with no costs passes.
 */
using Entitas;

public static class BridgeNodeComponentExtension
{
    public static bool CanBeFinishedWithResources(this BridgeNodeComponent component, Pool metaPool)
    {
        BridgeNode node = component.instance;

        foreach (var cost in node.costs)
        {
            ResourceType resourceType = cost.Key;
            int amount = cost.Value;

            int currentAmount = metaPool.GetResource(resourceType, false);

            // The loop stops at the first resource that falls short.
            if (currentAmount < amount) {
                return false;
            }
        }
        return true;
    }
}
