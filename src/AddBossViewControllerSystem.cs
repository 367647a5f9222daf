/*
 * Creates a boss view from the prefab for the entity's boss id, places it on the board at the
 * entity's grid position, and stores the controller as the entity's PieceViewController.
 * AddCageViewControllerSystem later looks up this controller to hand it cages that the boss
 * spawns.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddBossViewControllerSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents {
    private Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.BossViewControllerInfo.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { 
            // Requiring all four components lets Execute read grid position, health and boss id
            // without has-checks.
            return Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Health, CoreMatcher.BossViewControllerInfo, CoreMatcher.Boss); 
    }}

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities) {
            var bossType = e.boss.id;
            var rootGO = Assets.Instantiate<GameObject>(BossViewPrefab(bossType));

            var bossController = rootGO.GetComponent<BossController>();

            var boardGO = _pool.gameboardView.gameboardViewsContainer;

            bossController.gameObject.transform.SetParent(boardGO.transform, false);

            var pos = e.gridPosition.position;
            bossController.gameObject.transform.position = new Vector3(pos.x, pos.y);
            
            // The boss type is set before Init receives the starting health value.
            bossController.SetBoss(bossType);
            bossController.Init(e.health.value);
            
            e.AddPieceViewController(bossController);



        }
    }
    /// <summary>
    /// Only Boss1, Boss2 and Boss3 map to prefab paths. Any other value yields an empty string.
    /// </summary>
    static string BossViewPrefab(BossType type) {
        switch (type) {
            case BossType.Boss1:
                return "assets/assetbundlesources/coregame/bosses/boss1.prefab";
            case BossType.Boss2:
                return "assets/assetbundlesources/coregame/bosses/boss2.prefab";
            case BossType.Boss3:
                return "assets/assetbundlesources/coregame/bosses/boss3.prefab";
            default:
                return string.Empty;
        }
    }
}
