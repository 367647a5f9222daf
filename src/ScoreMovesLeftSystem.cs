/*
 * When the last hurrah starts, turns each move still left into a MovesLeftOver score event worth
 * one and queues one zero-delay despawn-phase callback per move. Each callback captures the same
 * movesLeft, so 3 moves left give three events and three callbacks that each set the display
 * modifier to -3.
 */
using Entitas;
using DG.Tweening;
using FabulousMatch;
using FabulousMatch.Debug;
using FabulousMatch.EntitasCode;
using FabulousMatch.Sound;
using FabulousMatch.UI;
using FabulousMatch.UI.Panels;

/// <summary>
/// Scores the remaining moves after winning
/// </summary>
public class ScoreMovesLeftSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.LastHurrah.OnEntityAdded(); }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        var movesLeft = _pool.lastHurrah.movesLeft;

        if (movesLeft > 0)
        {
            for (int m = 0; m < movesLeft; m++)
            {
                var scoreEvent = new ScoreEvent(ScoreEventType.MovesLeftOver,1);

                _pool.AddScoreEvent(scoreEvent);

                _pool.QueueAnimation( new DelayedCallbackAnimation(AnimationPhase.Despawn, 0, ()=>
                {
                    _pool.ReplaceMovesCountDisplayModifier(-movesLeft);
                }));
            }
        }
    }
}
