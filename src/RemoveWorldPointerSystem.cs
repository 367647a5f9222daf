/*
 * Reactive system that runs when a Timer is added to an entity that also has WorldPointer. It
 * removes both the timer and the world pointer once the timer is at or below zero, which lets
 * WorldPointerSystem close the pointer.
 */
using Entitas;
using System.Collections.Generic;

public class RemoveWorldPointerSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents {

    private Pool _worldPool;

    public TriggerOnEvent trigger { get { return WorldMatcher.Timer.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return Matcher.AllOf(WorldMatcher.WorldPointer); } }

    public void Execute(List<Entity> entities) {
        var timerEntity = entities.SingleEntity();
        if (timerEntity.timer.time <= 0) {
            timerEntity.RemoveTimer();
            _worldPool.RemoveWorldPointer();
        }
    }

    public void SetPool(Pool pool) {
        _worldPool = pool;
    }
}
