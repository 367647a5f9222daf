/*
 * When a super gem eater gains a SuperGemEaterTarget, queues an EatSuperGemEaterAnimation from the
 * eater's view to the target controller. The animation is given the number of super gems collected
 * so far.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateEatSuperGemEaterSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    public TriggerOnEvent trigger { get { return CoreMatcher.SuperGemEaterTarget.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return CoreMatcher.SuperGemEater; } }

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            // The eater must also carry PieceViewController and SuperGemsCollected components,
            // which are read here without checks.
            var superGemEaterController = (ISuperGemEaterController)entity.pieceViewController.viewController;
            int piecesCollected = entity.superGemsCollected.superGemTypes.Count;
            _pool.QueueAnimation(new EatSuperGemEaterAnimation(superGemEaterController, entity.superGemEaterTarget.controller, piecesCollected));
        }
    }
}
