/*
 * Helpers over the meta pool's finished-worlds list, plus a world unlock rule built on that list.
 * Adding skips duplicates, and the queries return false or zero when the pool, component or list
 * is missing.
 */
using System.Linq;
using Entitas;

public static class FinishedWorldsComponentExtension
{
    public static void FinishWorld(this Pool metaPool, string worldId)
    {
        // Throws if the component is missing. The list is changed in place and then replaced so
        // the pool announces the change.
        var finishedWorlds = metaPool.finishedWorlds.list;
        finishedWorlds.AddIfNotAlreadyPresent(worldId);
        metaPool.ReplaceFinishedWorlds(finishedWorlds);
    }

    public static bool IsWorldFinished(this Pool metaPool, string worldId)
    {
        return metaPool != null
               && metaPool.hasFinishedWorlds
               && metaPool.finishedWorlds.list != null
               && metaPool.finishedWorlds.list.Contains(worldId);
    }

    public static int GetFinishedWorldsCount(this Pool metaPool)
    {
        return metaPool == null || !metaPool.hasFinishedWorlds || metaPool.finishedWorlds.list == null
            ? 0
            : metaPool.finishedWorlds.list.Count;
    }

    public static bool IsWorldUnlocked(this Pool metaPool, string worldId)
    {
        var unlocks = ConfigService.GetConfig<WorldUnlocksConfig>().GetAvailableWorlds();
        // A world is unlocked if it comes first in the configured order or if the world right
        // before it is finished. For example, with order A, B, C, world C needs only B finished.
        // Ids not in the order are locked.
        for (var i = 0; i < unlocks.Length; i++)
        {
            if (unlocks[i] == worldId)
            {
                if (i == 0)
                {
                    return true;
                }

                var previousWorldId = unlocks[i - 1];
                return IsWorldFinished(metaPool, previousWorldId);
            }
        }

        return false;
    }
}
