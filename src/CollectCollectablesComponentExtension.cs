/*
 * Reads and updates the pool's collection goal, and maps collectable types to icon sprites. The
 * counting methods read the collect and collected dictionaries of the single
 * CollectCollectablesComponent. The lookups treat a missing type as zero. AddCollectedCollectables
 * and DidCollectAllCollectables index directly, so every type they touch must already be present
 * in collected.
 */
using Entitas;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public static class CollectCollectablesComponentExtension
{
	/// <summary>
	/// Icon asset path for each collectable type; a type missing here makes ToAssetName and
	/// GetAsset throw KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<CollectableType, string> _assetNames = new Dictionary<CollectableType, string> {
		{ CollectableType.MovableBlocker, "assets/assetbundlesources/common/sprites_icons/movableblocker1.png"},
		{ CollectableType.StaticBlocker, "assets/assetbundlesources/common/sprites_icons/staticblocker1.png"},
		{ CollectableType.Boss1, "assets/assetbundlesources/common/sprites_icons/boss1.png"},
		{ CollectableType.Boss2, "assets/assetbundlesources/common/sprites_icons/boss2.png"},
		{ CollectableType.Boss3, "assets/assetbundlesources/common/sprites_icons/boss3.png"},
		{ CollectableType.BringDown, "assets/assetbundlesources/common/sprites_icons/bringdown.png"},
		{ CollectableType.ItemLover, "assets/assetbundlesources/common/sprites_icons/itemlover1.png"},
		{ CollectableType.Cage, "assets/assetbundlesources/common/sprites_icons/cage1.png"},
		{ CollectableType.Frost, "assets/assetbundlesources/common/sprites_icons/frosting.png"},
		{ CollectableType.Bandit, "assets/assetbundlesources/common/sprites_icons/bandit1.png"},
		{ CollectableType.ColorBlob, "assets/assetbundlesources/common/sprites_icons/colorblobs1.png"},
		{ CollectableType.SuperGemEater, "assets/assetbundlesources/common/sprites_icons/supergemeater1.png"},
	    { CollectableType.Oil, "assets/assetbundlesources/common/sprites_icons/oil.png"}
	};

    public static void AddCollectedCollectables(this Pool pool, CollectableType identifier, int amount = 1)
    {
        var collectableGoal = pool.collectCollectables;

        var collectedDict = collectableGoal.collected;
        // The type must already be in collected, or the indexer throws KeyNotFoundException.
        collectedDict[identifier] = collectedDict[identifier] + amount;

        // The goal dictionary is passed back unchanged; only collected was edited in place.
        pool.ReplaceCollectCollectables(collectableGoal.collect, collectedDict);
    }

    public static int TotalNeededCollectables(this Pool pool, CollectableType identifier)
    {
        var collectableGoal = pool.collectCollectables;
        var toCollect = 0;
        // TryGetValue leaves the count at 0 when the type is not a goal.
        collectableGoal.collect.TryGetValue(identifier, out toCollect);
        return toCollect;
    }

    public static int RemainingCollectables(this Pool pool, CollectableType identifier)
    {
        var collectableGoal = pool.collectCollectables;

        var totalNeeded = pool.TotalNeededCollectables(identifier);
        var collected = 0;
        collectableGoal.collected.TryGetValue(identifier, out collected);
        // The result is clamped at zero: needing 5 with 7 collected gives 0, and needing 5 with 2
        // collected gives 3.
        return Mathf.Max(0, totalNeeded - collected);
    }

    public static int TotalCollectedCollectables(this Pool pool, CollectableType identifier)
    {
        var alreadyCollected = 0;
        var collectableGoal = pool.collectCollectables;

        collectableGoal.collected.TryGetValue(identifier, out alreadyCollected);
        return alreadyCollected;
    }

    public static bool DidCollectAllCollectables(this Pool pool)
    {
        var collectableGoals = pool.collectCollectables;
        var toCollectDict = collectableGoals.collect;
        var didCollectedDict = collectableGoals.collected;

        var didCollectAll = true;
        // Stops at the first type that falls short. An empty goal returns true, and every goal
        // type must exist in collected.
        foreach (var item in toCollectDict)
        {
            if (didCollectedDict[item.Key] < item.Value)
            {
                didCollectAll = false;
                break;
            }
        }

        return didCollectAll;
    }

	public static string ToAssetName(this CollectableType collectable)
	{
		return _assetNames[collectable];
	}

	public static Sprite GetAsset(this CollectableType collectable)
	{
		var path = ToAssetName(collectable);
		// Loads the sprite at the mapped path through Assets.GetAsset.
		return Assets.GetAsset<Sprite>(path);
	}

}
