/*
 * When any swap is added while a mandatory-move view is shown, queues a Swap-phase fade-out of
 * that view. It removes the component right away, so later swaps find nothing to fade.
 */
using System.Collections.Generic;
using Entitas;

public class RemoveMandatoryMoveAnimationSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.Swap.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        if (_pool.hasMandatoryMoveView)
        {
            var viewGameObject = _pool.mandatoryMoveView.view;
            var anim = new FadeOutAnimation(viewGameObject, AnimationPhase.Swap);

            _pool.QueueAnimation(anim);

            _pool.RemoveMandatoryMoveView();
        }
    }
}
