/*
 * Turns health changes on oil pieces into queued view animations. Oil spawned by the boss plays a
 * spawn-from-boss animation, primary or secondary, and any other oil animates to its new health.
 * Entities being destroyed or targeted by the companion are skipped. Each callback waits for the
 * entity's animation delay, or zero when it has none. Health, transformed state and direction are
 * copied into locals before queueing, so the callbacks use values from queue time, but the boss
 * position is looked up only when the primary spawn callback runs.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;

public class AnimateOilViewSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents {
    Pool _corePool;

    public TriggerOnEvent trigger {
        get { return CoreMatcher.Health.OnEntityAdded(); }
    }

    public IMatcher excludeComponents {
        get { return Matcher.AnyOf(CoreMatcher.TargetedByCompanion, CoreMatcher.Destroy); }
    }

    public IMatcher ensureComponents {
        get { return Matcher.AllOf(CoreMatcher.Health, CoreMatcher.Oil, CoreMatcher.PieceViewController); }
    }

    public void SetPool (Pool pool)
    {
        _corePool = pool;
    }

    public void Execute (List<Entity> entities)
    {
        foreach (var entity in entities) {
            // The cast assumes the view controller of every oil piece implements IOilController;
            // any other controller type fails here.
            var oilViewController = (IOilController)entity.pieceViewController.viewController;
            var health = entity.health.value;
            float delay = entity.hasAnimationDelay ? entity.animationDelay.value : 0f;

            // spawn from boss vs growing through health change
            if (entity.hasOilSpawnedByBoss) {
                bool transformed = entity.oilSpawnedByBoss.isTranformed;
                if (entity.oilSpawnedByBoss.isPrimary)
                    _corePool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.OilSpawnFromBoss, delay, () => oilViewController.SpawnPrimaryFromBoss(transformed, GetBossPosition())));
                else {
                    var spawnDirection = entity.oilSpawnedByBoss.spawnToDirection;
                    _corePool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.OilSpawnFromBoss, delay, () => oilViewController.SpawnSecondaryFromBoss(transformed, spawnDirection)));
                }
            } else {
                _corePool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.OilGrow, delay, () => oilViewController.SetHealth(health)));
            }
        }
    }

    /// <summary>
    /// Finds the boss entity that has view info and a grid position and isn't being destroyed, and
    /// returns its view's local position plus the configured child spawn offset, the point the
    /// primary oil appears from.
    /// </summary>
    UnityEngine.Vector3 GetBossPosition ()
    {
        var bosses = _corePool.GetGroup(Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.BossViewControllerInfo, CoreMatcher.GridPosition)
            .NoneOf(CoreMatcher.Destroy)).GetEntities();

        Entity boss = bosses.SingleEntity(); // there should be only one active non-destroy boss at a time
        var bossController = (BossController)boss.pieceViewController.viewController;
        return bossController.transform.localPosition + AnimationDurations.instance.boss3SpawnChildOffset; ;
    }
}
