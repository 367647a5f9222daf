/*
 * Despawn-phase animation that punches the boss view's scale once over 0.25 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class BossDamageAnimation : TweenAnimation
{
    readonly IBossController _viewController;

    public BossDamageAnimation(IBossController viewController, int health) : base(AnimationPhase.Despawn)
    {
        _viewController = viewController;
    }

    protected override Tween CreateTweenerImpl()
    {
        var gameObject = _viewController.gameObject;
        // The punch is one unit on every axis, with one vibration and full elasticity.
        var s = gameObject.transform.DOPunchScale(Vector3.one, 0.25f, 1, 1f);
        return s;
    }
}
