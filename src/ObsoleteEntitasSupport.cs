/*
 * Creates an Entitas system from its type: the generic form forwards to the Type form, which
 * builds it with the parameterless constructor and hands the instance to CreateSystem.
 */
using Entitas;
using System;

public static class ObsoleteEntitasSupport
{
    [Obsolete("Use CreateSystem(mySystem) instead!")]
    public static ISystem CreateSystem<T>(this Pool pool) where T : ISystem, new()
    {
        return pool.CreateSystem(typeof(T));
    }

    [Obsolete("Use CreateSystem(mySystem) instead!")]
    public static ISystem CreateSystem(this Pool pool, Type systemType)
    {
        ISystem system = (ISystem)Activator.CreateInstance(systemType);
        
        return pool.CreateSystem(system);
    }
}
