/*
 * Reacts to MovableBlockerViewControllerInfo by instantiating the movable blocker prefab,
 * initializing it with the entity's health and parenting it under the board views container. The
 * view is placed at the grid position if there is one. Blockers from the initial spawn start idle
 * and all others start hidden. The controller is then attached as the entity's
 * PieceViewController.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddMovableBlockerViewControllerSystem : ISetPool, IReactiveSystem
{
    public TriggerOnEvent trigger { get { return CoreMatcher.MovableBlockerViewControllerInfo.OnEntityAdded(); } }

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var movableBlockerController = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/movableblocker.prefab").GetComponent<MovableBlockerController>();
            // Health is read without a has check, so triggering entities must carry a Health
            // component.
            movableBlockerController.Init(entity.health.value);

            var boardContainer = _pool.gameboardView.gameboardViewsContainer;
            movableBlockerController.gameObject.transform.SetParent(boardContainer.transform, false);

            if (entity.hasGridPosition)
            {
                movableBlockerController.gameObject.transform.position = entity.gridPosition.position;
            }

            if (entity.isInitialSpawn)
            {
                movableBlockerController.Idle();
            }
            else
            {
                movableBlockerController.Hide();
            }

            entity.AddPieceViewController(movableBlockerController);
        }
    }
}
