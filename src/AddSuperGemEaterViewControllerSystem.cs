/*
 * Reacts to SuperGemEaterViewControllerInfo by instantiating the super gem eater prefab under the
 * board views container. It places the view at the grid position if there is one and attaches it
 * as the entity's PieceViewController.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddSuperGemEaterViewControllerSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    public TriggerOnEvent trigger { get { return CoreMatcher.SuperGemEaterViewControllerInfo.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return CoreMatcher.SuperGemEaterViewControllerInfo; } }

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var superGemEaterController = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/supergemeater.prefab").GetComponent<SuperGemEaterController>();
            var boardContainer = _pool.gameboardView.gameboardViewsContainer;
            superGemEaterController.gameObject.transform.SetParent(boardContainer.transform, false);

            if (entity.hasGridPosition)
            {
                superGemEaterController.gameObject.transform.position = entity.gridPosition.position;
            }

            // Init runs only when Health is present and starts the view in the Idle state with
            // that health. Unlike the item lover and oil systems, there is no boss-spawn check.
            if (entity.hasHealth)
            {
                superGemEaterController.Init(SuperGemEaterViewState.Idle, entity.health.value);
            }

            entity.AddPieceViewController(superGemEaterController);
        }
    }
}
