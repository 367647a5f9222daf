/*
 * Links each WorldMapBossController found in the scene to a world entity. A new entity is created
 * only when no existing WorldMapBoss entity references that controller. Every controller is then
 * refreshed without a transition, with its previous level node state checked.
 */
using System.Linq;
using Entitas;
using UnityEngine;

public class SetupWorldMapBossSystem : ISetPool, IInitializeSystem
{
    Pool _worldPool;

    public SetupWorldMapBossSystem()
    {
    }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Initialize()
    {
        var worldMapBossControllers = GameObject.FindObjectsOfType<WorldMapBossController>();

        var worldMapBossEntities = _worldPool.GetEntities(WorldMatcher.WorldMapBoss);

        foreach (var worldMapBossController in worldMapBossControllers)
        {
            var boss = worldMapBossController;

            if (worldMapBossEntities.All(e => e.worldMapBoss.controller != boss))
            {
                var entity = _worldPool.CreateEntity();
                entity.AddWorldMapBoss(boss);
            }

            boss.UpdateState(checkPreviousLevelNodeState:true, playTransition:false);
        }
    }
}
