/*
 * Holds the player's resource counts in a dictionary on a single meta entity and provides helpers
 * to add, spend and check them and to track modifiers. Additions and deductions change the
 * existing dictionary in place and then pass that same instance to ReplaceResources. Spending goes
 * through SubtractResources: the tracked overload records currency transactions, then the core
 * overload checks affordability, deducts and runs a callback. A separate ResourcesModifier
 * dictionary on the resources entity accumulates adjustments, which GetResource and HasResources
 * fold in when implyModifications is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Entitas.CodeGenerator;

[Meta]
[SingleEntity]
public class ResourcesComponent : IComponent
{
    public Dictionary<ResourceType, int> dict;
}

public static class ResourcesComponentExtension
{
    public static void AddResource(this Pool pool, ResourceType resource, int amount, bool addModifier = false)
    {
        Dictionary<ResourceType, int> dict = pool.resources.dict;

        if (!dict.ContainsKey(resource))
        {
            dict.Add(resource, 0);
        }

        dict[resource] += amount;

        pool.ReplaceResources(dict);

        // The modifier gets the negated amount: with 100 held, adding 50 stores 150 and a modifier
        // of -50, so GetResource with implyModifications still reads 100 if no other modifier
        // exists.
        if (addModifier)
            pool.AddResourceModification(resource, -amount);
    }

    public static void SpendCurrency(this Pool pool, int amountSpent, Tracker.HCT hct, string hci, int amountOfItem, string iid, bool addModifier, Action failedCallback, Action successCallback = null)
    {
        pool.SubtractResources(
            new Dictionary<ResourceType, int> { { ResourceType.Currency, amountSpent } }, hct, hci, iid,
            addModifier,
            missingResources =>
            {
                // The cost holds only currency, so every shortfall includes that key and
                // failedCallback runs on any failure.
                if (missingResources.ContainsKey(ResourceType.Currency))
                {
                    failedCallback?.Invoke();
                }
            }, successCallback, amountOfItem);
    }

    public static void AddCurrency(this Pool pool, int amount)
    {
        pool.AddResource(ResourceType.Currency, amount);
    }

    public static void AddResources(this Pool pool, Dictionary<ResourceType, int> resources, bool addModifier = false)
    {
        Dictionary<ResourceType, int> dict = pool.resources.dict;

        foreach (var kv in resources)
        {
            if (!dict.ContainsKey(kv.Key))
            {
                dict.Add(kv.Key, 0);
            }

            dict[kv.Key] += kv.Value;
        }

        pool.ReplaceResources(dict);

        if (addModifier)
            pool.AddResourceModification(resources.ToDictionary(kv => kv.Key, kv => -kv.Value));
    }

    public static void SubtractResources(this Pool pool, Dictionary<ResourceType, int> resources, Tracker.HCT transactionCallType, string transActionItem, string iid, bool addModifier, Action<Dictionary<ResourceType, int>> failCallback, Action successCallback = null, int amountOfItem = 1)
    {
        // The transaction is tracked before the affordability check, so it is recorded whether or
        // not the deduction then happens.
        if (resources.ContainsKey(ResourceType.Currency))
            Tracker.instance.TrackTransaction(transActionItem, resources[ResourceType.Currency], transactionCallType, iid, amountOfItem);
        SubtractResources(pool, resources, addModifier, failCallback, successCallback);
    }

    public static void SubtractResources(this Pool pool, Dictionary<ResourceType, int> cost, bool addModifier, Action<Dictionary<ResourceType, int>> failCallback, Action successCallback = null)
    {
        Dictionary<ResourceType, int> missingResources = CalculateMissingResources(pool.resources.dict, cost);

        // All or nothing: if any entry is short, nothing is deducted, no modifier is added and the
        // fail callback receives the shortfall map.
        if (missingResources.Count > 0)
        {
            failCallback?.Invoke(missingResources);
            return;
        }

        DeductFromInventory(pool, cost);

        if (addModifier)
            pool.AddResourceModification(cost);

        successCallback?.Invoke();
    }

    private static void DeductFromInventory(Pool pool, Dictionary<ResourceType, int> cost)
    {
        Dictionary<ResourceType, int> dict = pool.resources.dict;

        foreach (var kv in cost)
        {
            // Every key exists here because CalculateMissingResources found each entry affordable.
            dict[kv.Key] -= kv.Value;
        }

        pool.ReplaceResources(dict);
    }

    public static bool IsAffordable(this Pool pool, KeyValuePair<ResourceType, int> cost)
    {
        return pool.resources.dict.IsAffordable(cost);
    }
    public static int GetResource(this Pool metaPool, ResourceType resourceType, bool implyModifications=false)
    {
        // Returns 0 without a component, with a null dictionary or for an absent key.
        if (!metaPool.hasResources || metaPool.resources.dict == null) return 0;

        Dictionary<ResourceType, int> dict = metaPool.resources.dict;

        if (!dict.TryGetValue(resourceType, out int value))
            value = 0;

        // The modifier is added only when asked for and when it has this key.
        if (implyModifications && metaPool.resourcesEntity.hasResourcesModifier && metaPool.resourcesEntity.resourcesModifier.modification.ContainsKey(resourceType))
            value += metaPool.resourcesEntity.resourcesModifier.modification[resourceType];

        return value;
    }

    public static bool HasResources(this Pool metaPool, Dictionary<ResourceType, int> resources, bool implyModifications = false)
    {
        if (!metaPool.hasResources || metaPool.resources.dict == null)
            return resources.IsNullOrEmptyEnumerable() || resources.Values.All(v=>v == 0);

        return resources.All(kv =>
        {
            // Goes through GetResource, so an absent key counts as 0 and a request of 0 for it
            // passes; the single-type overload below instead requires the key to exist.
            return metaPool.GetResource(kv.Key, implyModifications) >= kv.Value;
        });
    }

    public static bool HasResources(this Pool metaPool, ResourceType resourceType, int amount = 1)
    {
        if (!metaPool.hasResources || metaPool.resources.dict == null) return false;

        var resources = metaPool.resources.dict;
        return resources.ContainsKey(resourceType) && resources[resourceType] >= amount;
    }

    public static void AddResourceModification(this Pool pool, Dictionary<ResourceType, int> resources)
    {
        if (!pool.resourcesEntity.hasResourcesModifier)
        {
            // The first modifier copies the input so later edits do not touch the caller's
            // dictionary; after that, entries are summed into the existing one.
            pool.resourcesEntity.AddResourcesModifier(resources.ToDictionary(kv => kv.Key, kv => kv.Value));
        }
        else
        {
            var dictionary = pool.resourcesEntity.resourcesModifier.modification;
            foreach (var kv in resources)
            {
                if (dictionary.ContainsKey(kv.Key))
                {
                    dictionary[kv.Key] += kv.Value;
                }
                else
                {
                    dictionary.Add(kv.Key, kv.Value);
                }
            }

            pool.resourcesEntity.ReplaceResourcesModifier(dictionary);
        }
    }

    public static void AddResourceModification(this Pool pool, ResourceType resource, int amount)
    {
        if (!pool.resourcesEntity.hasResourcesModifier)
        {
            pool.resourcesEntity.AddResourcesModifier(new Dictionary<ResourceType, int>
            {
                {resource, amount}
            });
        }
        else
        {
            var dictionary = pool.resourcesEntity.resourcesModifier.modification;
            if (dictionary.ContainsKey(resource))
            {
                dictionary[resource] += amount;
            }
            else
            {
                dictionary.Add(resource, amount);
            }
            pool.resourcesEntity.ReplaceResourcesModifier(dictionary);
        }
    }

    public static void RemoveResourceModification(this Pool pool, ResourceType resource)
    {
        if (pool.resourcesEntity.hasResourcesModifier && pool.resourcesEntity.resourcesModifier.modification.ContainsKey(resource))
        {
            // Edits the modifier dictionary directly without calling ReplaceResourcesModifier.
            pool.resourcesEntity.resourcesModifier.modification.Remove(resource);
        }
    }

    public static void RemoveAllResourceModifications(this Pool pool)
    {
        // Drops the whole modifier component; a missing resources entity leaves this a no-op.
        if (pool.resourcesEntity != null && pool.resourcesEntity.hasResourcesModifier)
            pool.resourcesEntity.RemoveResourcesModifier();
    }

    #region common stuff

    private static Dictionary<ResourceType, int> CalculateMissingResources(Dictionary<ResourceType, int> inventory, Dictionary<ResourceType, int> cost)
    {
        Dictionary<ResourceType, int> missing = new Dictionary<ResourceType, int>();

        foreach (var kv in cost)
        {
            if (inventory.IsAffordable(kv))
                continue;

            // Shortfall values differ by case: holding 20 against a cost of 50 records -30, while
            // an absent key records the cost itself, 50.
            missing.Add(
                kv.Key,
                !inventory.ContainsKey(kv.Key)
                    ? kv.Value
                    : inventory[kv.Key] - kv.Value);
        }

        return missing;
    }

    private static bool IsAffordable(this Dictionary<ResourceType, int> inventory, KeyValuePair<ResourceType, int> resource)
    {
        // An absent key is never affordable, even for a cost of 0.
        return inventory.ContainsKey(resource.Key) && inventory[resource.Key] >= resource.Value;
    }

    #endregion
}
