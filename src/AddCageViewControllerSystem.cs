/*
 * Creates a cage view for each entity that gains CageViewControllerInfo, puts it on the board, and
 * attaches it as the entity's PieceViewController. An ordinary cage is initialised with its health
 * and set idle. A cage with SpawnedByBoss is instead registered with the view controller of the
 * boss that spawned it.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class AddCageViewControllerSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents {
    private Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.CageViewControllerInfo.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return CoreMatcher.CageViewControllerInfo; } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities) {
            var rootGO = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/cage.prefab");

            var cageController = rootGO.GetComponent<CageController>();

            var boardGO = _pool.gameboardView.gameboardViewsContainer;

            cageController.gameObject.transform.SetParent(boardGO.transform, false);

            if (e.hasGridPosition)
            {
                var pos = e.gridPosition.position;
                cageController.gameObject.transform.position = new Vector3(pos.x, pos.y);
            }

            // Boss-spawned cages skip Init and Idle here, leaving their display to the boss
            // controller they are registered with below.
            if(e.hasHealth && !e.hasSpawnedByBoss)
            {
                cageController.Init(e.health.value);
                cageController.Idle();
            }

            e.AddPieceViewController(cageController);


            if (e.hasSpawnedByBoss)
            {
                var bossType = e.spawnedByBoss.bossId;
                // Single throws unless exactly one boss entity with this id already has a view
                // controller, so the boss view must be created before its spawned cages.
                var bossEntity = _pool.GetEntities(Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.PieceViewController)).Single(b => b.boss.id == bossType);
                var boss = (BossController) bossEntity.pieceViewController.viewController;

                boss.RegisterChildToSpwan(e, bossType);
            }
        }
    }
}
