using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Implments ITweenAnimation to be used to run custom code.
/// For example, throw a confetti after some animation is finished.
/// </summary>
public class GenericActionAnimation : TweenAnimation
{
    private Action _action;

    public GenericActionAnimation(AnimationPhase phase, Action action) : base(phase)
    {
        _action = action;
    }
    protected override Tween CreateTweenerImpl()
    {
        var sequence = DOTween.Sequence();
        sequence.InsertCallback(0,
            () =>
            {
                _action.Invoke();
            });
        return sequence;
    }
}
