/*
 * Gives each entity that gains UseViewObjectPool a view taken from an object pool keyed by piece
 * type. The view is recorded on the entity together with the pool it came from, and is parented
 * under one shared container. Initialize must run before Execute, because it stores the empty
 * dictionary of pools on the Core pool, and Execute reads it back. Each view is then passed to
 * every registered view initializer that handles its runtime type.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddViewFromObjectPoolSystem : ISetPool, IInitializeSystem, IReactiveSystem, IReactiveExecuteSystem {
    private Pool _pool;
    private Group _viewInitializers;
    private Transform _container;

	public TriggerOnEvent trigger { get { return CoreMatcher.UseViewObjectPool.OnEntityAdded(); } }

    /// <summary>
    /// Looks up the pool for a piece type and caches a newly created one on a miss.
    /// CreateObjectPool always throws, so a piece type only works if its pool is already in the
    /// shared dictionary.
    /// </summary>
    static ObjectPool<ICoreGameViewController> GetObjectPool(PieceType pieceType, Dictionary<PieceType, ObjectPool<ICoreGameViewController>> objectPools)
    {
        ObjectPool<ICoreGameViewController> pool;
        if (!objectPools.TryGetValue( pieceType, out pool))
        {
            pool = CreateObjectPool(pieceType);
            objectPools.Add(pieceType, pool);
        }

        return pool;
    }

    static ObjectPool<ICoreGameViewController> CreateObjectPool(PieceType pieceType)
    {
        throw new Exception("Cannot create object pool for pieceType " + pieceType);
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
        _viewInitializers = pool.GetGroup(CoreMatcher.ViewInitializer);
        // One GameObject named after the pool plus " Views" serves as the parent for all pooled
        // views.
        _container = new GameObject(pool.metaData.poolName + " Views").transform;
    }

    public void Initialize()
    {
        var objectPools = new Dictionary<PieceType, ObjectPool<ICoreGameViewController>>();
        _pool.SetViewObjectPools(objectPools);
    }

    public void Execute(List<Entity> entities)
    {
        var objectPools = _pool.viewObjectPools.pools;
        var viewInitializers = _viewInitializers.GetEntities();
        foreach (var e in entities)
        {
            // The identifier from UseViewObjectPool is used as the PieceType key.
            var objectPool = GetObjectPool(e.useViewObjectPool.identifier, objectPools);
            var view = objectPool.Get();
            e.AddView(view);
            e.AddViewObjectPool(objectPool);
            view.SetParent(_container);

            var viewType = view.GetType();
            // We iterate over an array here, because a view initializer might enable/disable other view initializers
            // and that may break because entities are added/removed while we iterate over the group 
            foreach (var viewInitializerEntity in viewInitializers)
            {
                var viewInitializer = viewInitializerEntity.viewInitializer.value;
                // Every matching initializer runs, so one view can be set up by several
                // initializers in group order.
                if (viewInitializer.HandlesType(viewType))
                {
                    viewInitializer.InitializeView(e, _pool, view);
                }
            }
        }
    }

}
