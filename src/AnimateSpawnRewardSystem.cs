/*
 * Queues a reward-spawn animation when an item becomes collected, provided it also has a grid
 * position and is marked for destruction. Bring-down items use the BringDown phase, are raised by
 * BRINGDOWN_Y_OFFSET and use their own delay. Every other item uses the Despawn phase at its own
 * cell.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AnimateSpawnRewardSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    const float BRINGDOWN_Y_OFFSET = 1.5f;

    Pool _pool;

    public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Destroy); } }
    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.Collected, CoreMatcher.Item).OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            // Boss entities animate only when they also carry the boss view-controller-info flag;
            // non-boss items always animate.
            if (!e.hasBoss || (e.hasBoss && e.isBossViewControllerInfo))
            {
                var phase = AnimationPhase.Despawn;
                var pos = new Vector2(e.gridPosition.position.x, e.gridPosition.position.y);
                var delay = AnimationDurations.instance.ItemSpawnDelay;
                if (e.isBringDown)
                {
                    phase = AnimationPhase.BringDown;
                    // For example, a bring-down item at (3,0) spawns its reward at (3,1.5).
                    pos.y += BRINGDOWN_Y_OFFSET;
                    delay = AnimationDurations.instance.BringdownItemSpawnDelay;
                }

                _pool.QueueAnimation(new SpawnRewardAnimation(pos, e.item.type, phase, delay));
            }
        }
    }
}
