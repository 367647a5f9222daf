/*
 * When the ScoreBonus component is added, loads the score bonus screen, shows its bonus and
 * additional values, and queues a Swap-phase delay of scoreBonusDelay on the pool's animation
 * queue.
 */
using System.Collections.Generic;
using Entitas;


public class RenderScoreBonusSystem : ISetPool, IReactiveSystem
{
    private Pool _corePool;

    public TriggerOnEvent trigger { get { return CoreMatcher.ScoreBonus.OnEntityAdded(); } }

    public void SetPool(Pool corePool)
    {
        _corePool = corePool;
    }

    public void Execute(List<Entity> entities)
    {
        var scoreBonusEntity = entities.SingleEntity();
        var scoreBonus = scoreBonusEntity.scoreBonus;

        var scoreBonusScreen = UIScreenLoader.Load<ScoreBonusController>("Generated/UIScreens/ScoreBonusScreen");

        scoreBonusScreen.SetScore(scoreBonus.bonusValue, scoreBonus.additionalScoreValue);

        _corePool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.Swap, AnimationDurations.instance.scoreBonusDelay));
    }
}
