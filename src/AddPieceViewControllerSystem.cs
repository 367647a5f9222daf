/*
 * Builds views for generic pieces. On PieceViewControllerInfo it instantiates the prefab named by
 * the info, or the default gem prefab, then parents, positions and initializes it from the info.
 * Health-aware controllers are also initialized from the entity's health before the controller is
 * attached as the PieceViewController. Initialize finds or creates a container object that
 * survives scene loads in play mode, and TearDown asks each active PieceController under that
 * container to destroy its game object. A static dictionary keeps one object pool per prefab path
 * for GetControllerFromObjectPool.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;


public class AddPieceViewControllerSystem : ISetPool, IInitializeSystem, ITearDownSystem, IReactiveSystem
{
    const string containerName = "ViewObjectPool";

    /// <summary>
    /// Static, so these pools are shared by every instance of this system and outlive any one of
    /// them.
    /// </summary>
    static Dictionary<string, ObjectPool<IPieceController>> _objectPools = new Dictionary<string, ObjectPool<IPieceController>>();

    GameObject _container;

    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.PieceViewControllerInfo.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        _container = GameObject.Find(containerName);

        if (_container == null)
        {
            _container = new GameObject(containerName);

            // DontDestroyOnLoad is called only in play mode; in edit mode the container stays an
            // ordinary scene object.
            if (Application.isPlaying)
            {
                GameObject.DontDestroyOnLoad(_container);
            }
        }
    }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            string prefabName = "assets/assetbundlesources/coregame/gemprefabs/default/gem.prefab";
            // Only SimplePrefabViewControllerInfo and its subclasses name a prefab. Any other
            // info, such as SimpleViewControllerInfo, falls back to the default gem prefab.
            if(entity.pieceViewControllerInfo.info as SimplePrefabViewControllerInfo != null)
            {
                prefabName = (entity.pieceViewControllerInfo.info as SimplePrefabViewControllerInfo).prefabName;
            }

            IPieceController pieceController = null;
            IPieceViewControllerInfo info = entity.pieceViewControllerInfo.info;

            var pieceObject = Assets.Instantiate<GameObject>(prefabName);
            pieceController = pieceObject.GetComponent<IPieceController>();

            pieceController.gameObject.transform.SetParent(_pool.gameboardView.gameboardViewsContainer.transform, false);

            // A path takes precedence over the grid position: the view starts at the first path
            // point.
            if (entity.hasPath)
            {
                pieceController.gameObject.transform.position = (Vector3)entity.path.points[0];
            }
            else if (entity.hasGridPosition)
            {
                pieceController.gameObject.transform.position = entity.gridPosition.position;
            }

            if (pieceController != null)
            {
                pieceController.Init(info);
                // Health is read only for controllers implementing IInitWithHealthController, and
                // those entities then need a Health component.
                if (pieceController is IInitWithHealthController)
                {
                    var healthController = pieceController as IInitWithHealthController;
                    healthController.Init(entity.health.value);
                }
                // Only initial-spawn pieces are switched to idle here.
                if (entity.isInitialSpawn)
                {
                    pieceController.Idle();
                }

                entity.AddPieceViewController(pieceController);
            }

        }
    }

    public void TearDown()
    {
        if (_container != null)
        {
            // includeInactive: false means deactivated children are not handled.
            var pieceControllers = _container.GetComponentsInChildren<PieceController>(includeInactive: false);

            foreach (var pieceController in pieceControllers)
            {
                pieceController.HanldeDestroyGameObject();
            }
        }
    }

    /// <summary>
    /// Returns a piece from the pool for prefabName, creating that pool on first request with a
    /// factory that instantiates the prefab. The pool is recorded on the piece through its
    /// objectPool property.
    /// </summary>
    static IPieceController GetControllerFromObjectPool(string prefabName)
    {
        ObjectPool<IPieceController> objectPool;
        if (!_objectPools.TryGetValue(prefabName, out objectPool))
        {
            objectPool = new ObjectPool<IPieceController>(() =>
             {
                 var go = Assets.Instantiate<GameObject>(prefabName);
                 return go.GetComponent<IPieceController>();
             });
            _objectPools.Add(prefabName, objectPool);
        }

        var piece = objectPool.Get();
        piece.objectPool = objectPool;

        return piece;
    }
}
