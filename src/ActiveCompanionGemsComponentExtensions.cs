/*
 * Raises a companion type's tally by count. On first use it creates the dictionary and the type's
 * zero entry, so two default calls for one type give 2.
 */
using Entitas;
using System.Collections.Generic;

public static class ActiveCompanionGemsComponentExtensions {
    public static void AddActiveCompanionGem(this Pool pool, CompanionType type, int count = 1) {
        if (!pool.hasActiveCompanionGems) {
            pool.SetActiveCompanionGems(new Dictionary<CompanionType, int>());
        }

        var counts = pool.activeCompanionGems.attackCountPerType;

        if (!counts.ContainsKey(type)) {
            counts[type] = 0;
        }

        counts[type] += count;

        // The dictionary was edited in place; replacing the component makes that edit go through
        // as a component change.
        pool.ReplaceActiveCompanionGems(counts);

    }
}
