/*
 * Queues a spawn animation with the super gem sound when a super gem gets its view controller.
 * Gems from the initial board spawn skip the animation and just go idle. Combo super gems are
 * excluded, and a grid position is required.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateSpawnSuperGemSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.SuperGem, CoreMatcher.PieceViewController).OnEntityAdded(); } }

    public IMatcher ensureComponents { get { return CoreMatcher.GridPosition; } }
    public IMatcher excludeComponents { get { return CoreMatcher.ComboSupergem; } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            if (!e.isInitialSpawn)
            {
                // A piece arriving along a path appears at the path's first point, the start of
                // its route, instead of at its current cell.
                var pos = e.hasPath ? e.path.points[0] : e.gridPosition.position;
                var anim = new SpawnAnimation(pos, e.pieceViewController.viewController, AnimationPhase.Despawn, SoundEffectName.CreateSuperGem);

                _pool.QueueAnimation(anim);
            }
            else
            {
                e.pieceViewController.viewController.Idle();
            }
        }
    }
}
