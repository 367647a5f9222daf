/// <summary>
/// Holds the core, meta and world pools as lazily created shared instances. Each pool is built on
/// first read from its id tables, and allPools exposes all three together.
/// </summary>
public static class Pools {
    private static Entitas.Pool[] _allPools;

    public static Entitas.Pool[] allPools {
        get {
            if(_allPools == null) {
                // The first read creates all three pools and caches the array. A pool replaced
                // through a setter afterwards is not reflected here, so assign any replacements
                // before the first read.
                _allPools = new Entitas.Pool[] {
                    core,
                    meta,
                    world
                };
            }
            return _allPools;
        }
    }

    private static Entitas.Pool _core;

    public static Entitas.Pool core {
        get {
            if(_core == null) {
                _core = new Entitas.Pool(CoreComponentIds.TotalComponents, 0, new Entitas.PoolMetaData("Core Pool", CoreComponentIds.componentNames, CoreComponentIds.componentTypes));
            }
            return _core;
        }
        // Assigning null makes the next read build a fresh pool.
        set { _core = value; }
    }

    private static Entitas.Pool _meta;

    public static Entitas.Pool meta {
        get {
            if(_meta == null) {
                _meta = new Entitas.Pool(MetaComponentIds.TotalComponents, 0, new Entitas.PoolMetaData("Meta Pool", MetaComponentIds.componentNames, MetaComponentIds.componentTypes));
            }
            return _meta;
        }
        set { _meta = value; }
    }

    private static Entitas.Pool _world;

    public static Entitas.Pool world {
        get {
            if(_world == null) {
                _world = new Entitas.Pool(43, 0, new Entitas.PoolMetaData("World Pool", WorldComponentIds.componentNames, WorldComponentIds.componentTypes));
            }
            return _world;
        }
        set { _world = value; }
    }
}
