/*
 * Reactive system that removes from the pool each entity that gains the Destroy component; Entitas
 * collects those entities and passes them to Execute. SetPool must run before Execute so the pool
 * is set.
 */
using System.Collections.Generic;
using Entitas;

public class DestroyEntitySystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public TriggerOnEvent trigger { get { return CoreMatcher.Destroy.OnEntityAdded (); } }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            _pool.DestroyEntity(entity);
        }
    }
}
