/*
 * Loads resource counts from the saved player state into the meta pool at start-up and copies them
 * back each time the Resources group reports an added entity. Both directions build a new
 * dictionary, so the two sides don't share one instance through this code.
 */
using Entitas;
using System.Collections.Generic;

public class ResourcesSystem : ISetPool, IInitializeSystem
{
    private Pool _metaPool;
    public void SetPool(Pool pool)
    {
        _metaPool = pool;
        pool.GetGroup(MetaMatcher.Resources).OnEntityAdded += OnResources;
    }

    private void OnResources(Group @group, Entity entity, int index, IComponent component)
    {
        IPlayerStateService playerstateService = _metaPool.playerStateService.instance;
        playerstateService.GetPlayerState().resources = new Dictionary<ResourceType, int>(entity.resources.dict);
    }

    public void Initialize()
    {
        _metaPool.SetResources(
            new Dictionary<ResourceType, int>(_metaPool.playerStateService.instance.GetPlayerState().resources));
    }
}
