/*
 * Reacts to an EmphasizePositions component by covering every board cell that is not listed. For
 * each such cell it creates an entity that holds a sprite overlay and queues a fade-in animation
 * for it. Initialize must run first so the overlays have a parent container: it reuses a scene
 * object with the container name, or creates one under the gameboard's extras container.
 */
using UnityEngine;
using System.Collections.Generic;
using Entitas;
using System;


public class AddEmphasizePositionsViewSystem : ISetPool, IReactiveSystem, IInitializeSystem
{
    /// <summary>
    /// Looked up with GameObject.Find, so a container already present in the scene is reused rather
    /// than duplicated.
    /// </summary>
    public const string VIEW_CONTAINER_NAME = "Emphasize-Views";
    public TriggerOnEvent trigger { get { return CoreMatcher.EmphasizePositions.OnEntityAdded(); } }

    Pool _corePool;
    Transform _viewContainer;
    Group _instantHighlight;

    public void SetPool(Pool pool)
    {
        _corePool = pool;
    }

    public void Initialize()
    {
        SetViewContainer();
    }

    void SetViewContainer()
    {
        var transformContainer = GameObject.Find(VIEW_CONTAINER_NAME);

        if (transformContainer == null)
        {
            _viewContainer = new GameObject(VIEW_CONTAINER_NAME).transform;

            _viewContainer.SetParent(_corePool.gameboardView.extrasContainer.transform);

        }
        else
        {
            _viewContainer = transformContainer.transform;
        }
    }

    public void Execute(List<Entity> entities)
    {
        // SingleEntity assumes the collected list holds exactly one entity; only that entity's
        // positions are used.
        var emphasizePositions = entities.SingleEntity().emphasizePositions;

        EmphasizePositions(emphasizePositions.positions);
    }

    void EmphasizePositions(IntVector2[] toBeEmphasized)
    {
        var columnCount = _corePool.level.instance.columns;
        var rowCount = _corePool.level.instance.rows;

        // Scans the full level grid. With a 9x9 level and 3 listed positions, 78 overlay entities
        // and sprites are created.
        for (int x = 0; x < columnCount; x++)
        {
            for (int y = 0; y < rowCount; y++)
            {
                var intVec = new IntVector2(x, y);
                // Array.IndexOf compares with Equals, so a cell equal to any listed position gets
                // no overlay.
                if (Array.IndexOf(toBeEmphasized, intVec) != -1) { continue; }

                var _emphasizedEntity = _corePool.CreateEntity();

                var emphasizeSprite = Assets.GetAsset<Sprite>("assets/assetbundlesources/coregame/emphasizeoverlay.png");

                var spriteView = new GameObject("assets/assetbundlesources/coregame/emphasizeoverlay.png");

                spriteView.ApplyMaskMaterial();

                var spriteRenderer = spriteView.AddComponent<SpriteRenderer>();

                spriteRenderer.sprite = emphasizeSprite;

                spriteView.transform.SetParent(_viewContainer, false);

                spriteView.GetComponent<SpriteRenderer>().sortingLayerName = "Foreground";

                _emphasizedEntity.AddEmphasizedSprite(spriteView);

                // World position equals the grid coordinates, one unit per cell. The second
                // SetParent keeps this world position because worldPositionStays defaults to true.
                spriteView.transform.position = new Vector3(x, y);
                spriteView.transform.SetParent(_viewContainer);
                spriteView.name = "emphasizedView";

                // Fade 'em in
                _corePool.QueueAnimation(new FadeInAnimation(spriteView, AnimationPhase.Emphasizing, 0.75f));

            }
        }
    }

    void SetAlpha(GameObject gameObject, float alpha)
    {
        var spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        var color = spriteRenderer.color;

        color.a = alpha;

        spriteRenderer.color = color;
    }
}
