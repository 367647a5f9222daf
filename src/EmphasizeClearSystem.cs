/*
 * When ShapedMatches is added, clears all current emphasis. Every emphasized sprite gets a queued
 * fade-out and is flagged for destruction, and the single EmphasizePositions component is removed.
 * The entities that triggered the system are never read.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class EmphasizeClearSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem
{
    #region IReactiveSystem implementation

    public TriggerOnEvent trigger { get { return CoreMatcher.ShapedMatches.OnEntityAdded (); } }

    #endregion

    #region IReactiveExecuteSystem implementation

    Pool _pool;

    #endregion

    #region ISetPool implementation

    public void SetPool (Pool pool)
    {
        _pool = pool;
    }

    #endregion

    public void Execute (List<Entity> entities)
    {
        var sprites = _pool.GetEntities (CoreMatcher.EmphasizedSprite);

        foreach (var sprite in sprites) {
            _pool.QueueAnimation (new FadeOutAnimation (sprite.emphasizedSprite.gameObject, AnimationPhase.DeEmphasizing));
            // The entity is flagged at once, while the fade-out only waits in the animation queue.
            sprite.flagDestroy = true;
        }

        // Guarded because Entitas throws when removing a component that is absent.
        if (_pool.hasEmphasizePositions) {
            _pool.RemoveEmphasizePositions ();
        }
    }
}
