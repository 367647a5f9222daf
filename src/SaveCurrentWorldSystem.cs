/*
 * Records the world id in the player state whenever a CurrentWorldConfig component is added on the
 * meta pool. Only the first collected entity is read, and nothing is written until the pool has a
 * player state service.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;
using Timber;
using UnityEngine;


public class SaveCurrentWorldSystem : ISetPool, IReactiveSystem
{
    private Pool _metaPool;

    public TriggerOnEvent trigger => MetaMatcher.CurrentWorldConfig.OnEntityAdded();

    public void Execute(List<Entity> entities)
    {
        Entity currentWorldConfigEntity = entities.FirstOrDefault();

        if (currentWorldConfigEntity != null)
        {
            if (_metaPool.hasPlayerStateService)
            {
                _metaPool.playerStateService.instance.GetPlayerState().currentWorld =
                        currentWorldConfigEntity.currentWorldConfig.config.worldId;
            }
        }
    }

    public void SetPool(Pool metaPool)
    {
        _metaPool = metaPool;
    }
}
