/*
 * Keeps one pool-wide array of grid positions where spawning should be avoided, plus an extension
 * method that checks a position against it by linear scan.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Core, SingleEntity]
public class SpawningAvoidPositionsComponent : IComponent
{
    public IntVector2[] positions;
}

public static class SpawnRestrictionComponentExtension
{
    public static bool ShouldAvoidSpawningAt(this Pool pool, IntVector2 position)
    {
        // Both checks are needed: the component may be absent, or present with a null array.
        if (pool.hasSpawningAvoidPositions &&
            pool.spawningAvoidPositions.positions != null)
        {
            var avoidPositions = pool.spawningAvoidPositions.positions;

            foreach (var avoidPos in avoidPositions)
            {
                if (avoidPos == position)
                {
                    // Returns on the first match, so a position listed twice is still treated the
                    // same.
                    return true;
                }
            }
        }
        // Also reached when the component is absent, the array is null or empty, or no position
        // matches.
        return false;
    }
}
