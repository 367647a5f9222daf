/*
 * Reacts to OilViewControllerInfo by instantiating the oil prefab under the board views container,
 * moving it to the entity's grid position when one exists and attaching it as the entity's
 * PieceViewController.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class AddOilViewControllerSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    public TriggerOnEvent trigger { get { return CoreMatcher.OilViewControllerInfo.OnEntityAdded(); } }

    public IMatcher ensureComponents { get { return CoreMatcher.OilViewControllerInfo; } }

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var controller = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/oil.prefab").GetComponent<OilController>();
            var boardContainer = _pool.gameboardView.gameboardViewsContainer;
            controller.gameObject.transform.SetParent(boardContainer.transform, false);

            if (entity.hasGridPosition)
            {
                controller.gameObject.transform.position = entity.gridPosition.position;
            }

            // Only entities with health that were not spawned by a boss get Init. Boss-spawned oil
            // views are attached without it.
            if (entity.hasHealth && !entity.hasSpawnedByBoss)
            {
                controller.Init(entity.health.value);
            }

            entity.AddPieceViewController(controller);
        }
    }
}
