/*
 * View for a core-game entity, initialised with its entity, its pool and the object pool it
 * belongs to. It can be shown or hidden, with or without animation, and is returned to that pool
 * through PushToObjectPool.
 */
using UnityEngine;
using Entitas;

public interface ICoreGameViewController
{
    GameObject gameObject { get; }
    IntVector2 position { get; set; }
    void Init(Entity entity, Pool pool, ObjectPool<ICoreGameViewController> objectPool);
    void SetParent(Transform transform);
    void Show(bool animated);
    void Hide(bool animated);
    void SetSortingLayer(string layerName);
    void SetSortingOrderForSpecificLayer(int sortingOrder, string layerName);
    void Reset();
    void PushToObjectPool();
}
