/*
 * Syncs the meta pool's companions with player state. Initialize loads the saved companions, or an
 * empty list, into the pool. Each later add or replace of the component writes an array copy back
 * to the player state.
 */
using System.Linq;
using Entitas;

public class CompanionsSystem : ISetPool, IInitializeSystem
{
    private Pool _metaPool;

    public void SetPool(Pool metaPool)
    {
        _metaPool = metaPool;
        // The handler is attached in SetPool, before Initialize, so the Set in Initialize also
        // writes back.
        metaPool.GetGroup(MetaMatcher.Companions).OnEntityAdded += OnCompanionsChanged;
    }

    private void OnCompanionsChanged(Group group, Entity entity, int index, IComponent component)
    {
        _metaPool.playerStateService.instance.GetPlayerState().companions = entity.companions.list.ToArray();
    }

    public void Initialize()
    {
        var playerState = _metaPool.playerStateService.instance.GetPlayerState();
        if (playerState.companions != null)
        {
            _metaPool.SetCompanions(playerState.companions.ToList());
        }
        else
        {
            _metaPool.SetCompanions(new System.Collections.Generic.List<CompanionType>());
        }
    }
}
