/*
 * Passes a queue of score values to the pool's score-queue component from a zero-length callback
 * sequence, and reports itself as fire-and-forget; the same queue reference is held from
 * construction until the callback runs.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Entitas;

/// <summary>
/// Queue the score on an fake system to be staggered out
/// </summary>
public class QueueScoreAnimation : TweenAnimation
{
    Queue<int> _scoreToBeQueued;
    Pool _pool;

    public override bool isFireAndForget { get { return true; } }

    public QueueScoreAnimation(AnimationPhase phase, Queue<int> scoreToBeQueued, Pool pool) : base(phase)
    {
        _pool = pool;
        _scoreToBeQueued = scoreToBeQueued;
    }
    protected override Tween CreateTweenerImpl()
    {
        var sequence = DOTween.Sequence();
        sequence.AppendCallback(ScoreCallback);
        return sequence;
    }

    private void ScoreCallback()
    {
        _pool.ReplaceScoreQueue(_scoreToBeQueued);
    }
}
