/*
 * Maps each included collectable type to the given level's count of that type, so the caller sees
 * how much of each kind this objective covers.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectCollectablesObjective : Objective {

    public int moves;
    public List<CollectableType> includeCollectables;

    public CollectCollectablesObjective() {
        type = ObjectiveType.Collectables;
    }

    public Dictionary<CollectableType, int> GetCollectablesToCollect(Level level) {
        var collectibles = new Dictionary<CollectableType, int>();
        // Each type should appear only once in includeCollectables, since Dictionary.Add throws on
        // a repeated key.
        foreach (var key in includeCollectables)
            collectibles.Add(key, level.GetCollectableCount(key));
        return collectibles;
    }
}
