/*
 * Queues view animations for bandit pieces after a user move. It reacts when a bandit becomes
 * hidden or unhidden, becomes stunned or unstunned, gets a grid position, or is caged. Execute
 * takes one of three paths per bandit. A caged bandit gets a cage move. A stunned bandit whose
 * view has not moved switches to the stun state at once. Every other bandit gets a hidden or plain
 * move, with the pieces it occupies animated too and a delayed stun cue if it is stunned.
 * DetermineMoveOrientation names the direction that each path passes to the controller's Move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class AnimateBanditSystem : ISetPool, IMultiReactiveSystem, IEnsureComponents
{
    Pool _pool;

    /// <summary>
    /// Entities lacking any of these components never reach Execute, so pieceViewController is
    /// always present there.
    /// </summary>
    public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.Bandit, CoreMatcher.PieceViewController, CoreMatcher.Health); } }

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new TriggerOnEvent[]
            {
                CoreMatcher.BanditHidden.OnEntityAddedOrRemoved(),
                CoreMatcher.Stunned.OnEntityAddedOrRemoved(),
                CoreMatcher.GridPosition.OnEntityAdded(),
                CoreMatcher.Caged.OnEntityAdded()
            };
        }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        // When no user move has happened, these triggers produce no animation at all.
        if (_pool.HasUserMoved())
        {
            foreach (var bandit in entities)
            {
                // The cast requires the view controller to be a BanditController; any other type
                // throws InvalidCastException.
                var viewController = (BanditController)bandit.pieceViewController.viewController;
                // The direction is computed now, from where the view currently stands, before any
                // queued animation has played.
                var direction = DetermineMoveOrientation(bandit, viewController);

                if (bandit.hasCaged)
                {
                    _pool.QueueAnimation(new MoveBanditAnimation(bandit.gridPosition.position, viewController,
                        () => {
                            // The state change sits inside the callback, so it happens when the
                            // animation plays, not when it is queued.
                            viewController.SetState(BanditViewState.Caged);
                            viewController.Move(direction);
                        }, AnimationDurations.instance.banditMoveDuration));
                }
                else if (bandit.hasStunned && direction == null)
                {
                    viewController.SetState(BanditViewState.Stun);
                    Pools.meta.AddSoundEffect(SoundEffectName.BanditStunned);
                }
                else
                {
                    var pieces = _pool.GetEntitiesWithPosition(bandit.gridPosition.position);
                    // Removing the bandit leaves only the other pieces sharing its cell.
                    pieces.Remove(bandit);
                    // move all occupied game pieces
                    foreach (var occupiedPiece in pieces.Where(e => e.isOccupiedByBandit))
                    {
                        var pos = occupiedPiece.gridPosition.position;
                        var anim = new OccupiedByBanditAnimation(pos, occupiedPiece.pieceViewController.viewController, AnimationDurations.instance.banditMoveToHiddenDuration);
                        _pool.QueueAnimation(anim);
                    }

                    // This records how long the queued move lasts, so the stun cue can start after
                    // it.
                    var delay = 0.0f;
                    if (bandit.isBanditHidden)
                    {
                        var anim = new MoveBanditAnimation(bandit.gridPosition.position, viewController, () =>
                        {
                            viewController.SetState(BanditViewState.Hidden);
                            viewController.Move(direction);
                        }, AnimationDurations.instance.banditMoveToHiddenDuration);
                        // The steal sound plays when the bandit took over a piece; otherwise the
                        // squeeze sound plays.
                        anim.sound = bandit.isBanditDidOccupy ? SoundEffectName.BanditSteal : SoundEffectName.BanditSqueeze;
                        _pool.QueueAnimation(anim);
                        delay = AnimationDurations.instance.banditMoveToHiddenDuration;
                    }
                    else
                    {
                        var anim = new MoveBanditAnimation(bandit.gridPosition.position, viewController, () => viewController.Move(direction), AnimationDurations.instance.banditMoveDuration);
                        anim.sound = SoundEffectName.BanditMove;
                        _pool.QueueAnimation(anim);
                        delay = AnimationDurations.instance.banditMoveDuration;
                    }
                    if (bandit.hasStunned)
                    {
                        // The stun cue starts 0.1 s after the move's length; for example, a 0.3 s
                        // move gives a 0.4 s delay.
                        var anim = new DelayedCallbackAnimation(AnimationPhase.MoveItemLover, delay + 0.1f, () =>
                        {
                            viewController.SetState(BanditViewState.Stun);
                            Pools.meta.AddSoundEffect(SoundEffectName.BanditStunned);
                        });
                        _pool.QueueAnimation(anim);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Returns null when the view is exactly on the grid position; otherwise the larger axis of the
    /// difference decides. For example, a difference of (2,-1) gives "Right", (0,-3) gives "Down",
    /// and a tie such as (1,1) falls to the vertical axis and gives "Up".
    /// </summary>
    static string DetermineMoveOrientation(Entity bandit, BanditController viewController)
    {
        var pos = viewController.gameObject.transform.position;
        var v2 = (Vector3)bandit.gridPosition.position;
        var diff = v2 - pos;
        if (diff == Vector3.zero)
        {
            return null;
        }
        if (Mathf.Abs(diff.x) > Mathf.Abs(diff.y))
        {
            return Math.Sign(diff.x) <= 0 ? "Left" : "Right";
        }

        return Math.Sign(diff.y) <= 0 ? "Down" : "Up";
    }
}
