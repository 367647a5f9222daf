/*
 * Counts cascades: Initialize sets the pool counter to zero, and each batch of added shaped
 * matches raises it by one. Initialize must run first, because Execute reads the existing counter.
 */
using System.Collections.Generic;
using Entitas;

public class CascadeSystem : ISetPool, IInitializeSystem, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.ShapedMatches.OnEntityAdded(); }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        _pool.SetCascades(0);
    }

    public void Execute(List<Entity> entities)
    {
        var accumulated = _pool.cascades.accumulated;
        _pool.ReplaceCascades(accumulated + 1);
    }
}
