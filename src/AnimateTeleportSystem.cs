/*
 * Queues a teleport animation with the super gem teleport sound whenever an entity is teleported.
 * Entities marked for destruction are skipped, and both a view controller and a grid position are
 * required.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateTeleportSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.Teleported.OnEntityAdded(); } }

    public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.PieceViewController, CoreMatcher.GridPosition); } }
    public IMatcher excludeComponents { get { return CoreMatcher.Destroy; } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            // The grid position read at Execute time is the target the view moves to.
            var anim = new TeleportAnimation(e.gridPosition.position, e.pieceViewController.viewController);
            anim.sound = SoundEffectName.SuperGemTeleport;
            _pool.QueueAnimation(anim);
        }
    }
}
