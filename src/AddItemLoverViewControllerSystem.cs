/*
 * Reacts to ItemLoverViewControllerInfo by instantiating the item-lover prefab under the board
 * views container, placing it at the entity's grid position and attaching it as the entity's
 * PieceViewController. Entities with health that were not spawned by a boss are initialized with
 * that health. They then idle on a host, on the Itemlover sorting layer, when a host exists at
 * their cell, and plainly otherwise. Boss-spawned entities are instead registered with the boss
 * whose id matches.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class AddItemLoverViewControllerSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    public TriggerOnEvent trigger { get { return CoreMatcher.ItemLoverViewControllerInfo.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return CoreMatcher.ItemLoverViewControllerInfo; } }

    Pool _pool;

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var itemLoverController = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/itemlover.prefab").GetComponent<ItemLoverController>();
            var boardContainer = _pool.gameboardView.gameboardViewsContainer;
            itemLoverController.gameObject.transform.SetParent(boardContainer.transform, false);

            if (entity.hasGridPosition)
            {
                itemLoverController.gameObject.transform.position = entity.gridPosition.position;
            }

            // This branch also needs a GridPosition component, since the host lookup reads it
            // without a has check.
            if (entity.hasHealth && !entity.hasSpawnedByBoss)
            {
                itemLoverController.Init(entity.health.value);

                var host = _pool.GetItemLoverHost(entity.gridPosition.position);
                if (host != null)
                {
                    itemLoverController.IdleOnHost();
                    itemLoverController.SetSortingLayer("Itemlover");
                }
                else
                {
                    itemLoverController.Idle();
                }
            }

            // Added before the boss branch, so the entity already carries its PieceViewController
            // when it is passed to the boss.
            entity.AddPieceViewController(itemLoverController);

            // in case controller was created because of a boss system
            if (entity.hasSpawnedByBoss)
            {
                var bossType = entity.spawnedByBoss.bossId;
                // Single throws unless exactly one boss entity with a view has this id, so the
                // boss view must exist before its spawned children are processed.
                var bossEntity = _pool.GetEntities(Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.PieceViewController)).Single(b => b.boss.id == bossType);
                var boss = (BossController)bossEntity.pieceViewController.viewController;

                boss.RegisterChildToSpwan(entity, bossType);
            }
        }
    }
}
