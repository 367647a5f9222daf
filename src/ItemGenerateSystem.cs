/*
 * Gives each newly collected collectable the next resource type from the pool's spawnable-item
 * queue, as an Item component. Entities must still have a grid position and Destroy when executed.
 * Each entity consumes one queue entry; an Undefined entry is consumed without adding an item, and
 * an empty queue adds nothing.
 */
using Entitas;
using System.Collections.Generic;
using FabulousMatch.Debug;
using FabulousMatch.Sound;
using FabulousMatch.UI;
using FabulousMatch.UI.Panels;
using DG.Tweening;
using FabulousMatch.EntitasCode;

public class ItemGenerateSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    Pool _pool;

    public IMatcher ensureComponents
    {
        get { return Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Destroy); }
    }


    public TriggerOnEvent trigger
    {
        get { return Matcher.AllOf(CoreMatcher.Collectable, CoreMatcher.Collected).OnEntityAdded(); }

    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            if (_pool.spawnableItems.queue.Count > 0)
            {
                var item = _pool.spawnableItems.queue.Dequeue();
                if (item != ResourceType.Undefined)
                {
                    entity.AddItem(item);
                }
            }
        }
    }
}
