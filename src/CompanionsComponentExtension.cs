/*
 * Helpers over the meta pool's single companions list: adding without duplicates, checking by
 * companion or by family, and counting.
 */
using System.Linq;
using Entitas;

public static class CompanionsComponentExtension
{
    public static void AddCompanion(this Pool metaPool, CompanionType companion)
    {
        // Throws if the component is missing, unlike the queries below. The list is changed in
        // place and then replaced, so the pool announces the change.
        var companions = metaPool.companions.list;
        companions.AddIfNotAlreadyPresent(companion);
        metaPool.ReplaceCompanions(companions);
    }

    public static bool HasCompanion(this Pool metaPool, CompanionType companion)
    {
        return metaPool != null
            && metaPool.hasCompanions
            && metaPool.companions.list != null
            && metaPool.companions.list.Contains(companion);
    }

    public static bool HasCompanionFamily(this Pool metaPool, CompanionFamily companionFamily)
    {
        return metaPool != null
               && metaPool.hasCompanions
               && metaPool.companions.list != null
               && metaPool.companions.list.Any(c => c.GetCompanionFamily() == companionFamily);
    }

    public static int SumCompanionsUnlocked(this Pool metaPool)
    {
        // Here the list is assumed non-null, unlike in HasCompanion.
        return metaPool.hasCompanions ? metaPool.companions.list.Count : 0;
    }

}
