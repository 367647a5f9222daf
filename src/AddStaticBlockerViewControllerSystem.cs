/*
 * Reacts to StaticBlockerViewControllerInfo by instantiating the static blocker prefab and
 * initializing it with the entity's health. It parents the view under the board views container,
 * places it at the grid position when present and attaches it as the entity's PieceViewController.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddStaticBlockerViewControllerSystem : ISetPool, IReactiveSystem
{
    public TriggerOnEvent trigger { get { return CoreMatcher.StaticBlockerViewControllerInfo.OnEntityAdded(); } }

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var staticBlockerController = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/staticblocker.prefab").GetComponent<StaticBlockerController>();
            staticBlockerController.Init(entity.health.value);

            var boardContainer = _pool.gameboardView.gameboardViewsContainer;
            staticBlockerController.gameObject.transform.SetParent(boardContainer.transform, false);

            if (entity.hasGridPosition)
            {
                staticBlockerController.gameObject.transform.position = entity.gridPosition.position;
            }

            // Initial-spawn blockers are set idle. Unlike the movable blocker system, other
            // blockers get no state call here.
            if (entity.isInitialSpawn)
            {
                staticBlockerController.Idle();
            }

            entity.AddPieceViewController(staticBlockerController);
        }
    }
}
