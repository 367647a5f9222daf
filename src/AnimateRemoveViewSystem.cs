/*
 * Reacts when entities gain the Destroy component, and passes to Execute only those that still
 * have a View; the pool arrives through SetPool.
 */
using Entitas;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;

public class AnimateRemoveViewSystem : IReactiveSystem, ISetPool, IEnsureComponents {
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.Destroy.OnEntityAdded(); } }

    public IMatcher ensureComponents { get { return CoreMatcher.View; } }

    public void SetPool(Pool pool) { _pool = pool; }

    public void Execute(List<Entity> entities) {
        foreach (Entity entity in entities) {
        }
    }
}
