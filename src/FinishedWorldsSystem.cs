/*
 * Syncs the finished worlds with player state. Initialize loads the saved ids, or an empty list,
 * into the pool. Each later add or replace writes an array copy back.
 */
using System.Linq;
using Entitas;

public class FinishedWorldsSystem : ISetPool, IInitializeSystem
{
    private Pool _metaPool;

    public void SetPool(Pool metaPool)
    {
        _metaPool = metaPool;
        // The handler is attached in SetPool, before Initialize, so the initial Set is written
        // back as well.
        metaPool.GetGroup(MetaMatcher.FinishedWorlds).OnEntityAdded += OnUnlockedWorldsChanged;
    }

    private void OnUnlockedWorldsChanged(Group group, Entity entity, int index, IComponent component)
    {
        _metaPool.playerStateService.instance.GetPlayerState().finishedWorldIds = entity.finishedWorlds.list.ToArray();
    }

    public void Initialize()
    {
        var playerState = _metaPool.playerStateService.instance.GetPlayerState();
        if (playerState.finishedWorldIds != null)
        {
            _metaPool.SetFinishedWorlds(playerState.finishedWorldIds.ToList());
        }
        else
        {
            _metaPool.SetFinishedWorlds(new System.Collections.Generic.List<string>());
        }
    }
}
