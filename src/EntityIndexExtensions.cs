/*
 * Registers the core pool's entity indices through one entry point.
 */
using Entitas;

public static class EntityIndexExtensions
{
    public static void AddEntityIndices(Pool corePool)
    {
        corePool.AddCorePoolEntityIndices();
    }
}
