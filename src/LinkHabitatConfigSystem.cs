/*
 * On initialize, gives every habitat-node entity its Habitat config, looked up by the node's
 * habitat id. It needs the pool set first and must run after the habitat-node entities exist.
 */
using Entitas;

public class LinkHabitatConfigSystem : ISetPool, IInitializeSystem
{
    Pool _pool;
    HabitatConfig _config;

    public LinkHabitatConfigSystem(HabitatConfig config)
    {
        _config = config;
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        var entities = _pool.GetEntities(WorldMatcher.HabitatNode);
        foreach (var entity in entities)
        {
            var habitat = _config[entity.habitatNode.instance.habitatId];
            entity.AddHabitatConfig(habitat);
        }
    }
}
