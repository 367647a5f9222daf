/*
 * Base contract for pooled board piece views. It holds an object pool property and an Init that
 * takes view info. It covers activation and the spawn-to-despawn animation calls, and raises an
 * event with the destroyed controller.
 */
using System;
using UnityEngine;

public interface IPieceController
{
    event Action<PieceController> onControllerDestroyed;
    ObjectPool<IPieceController> objectPool { get; set; }
    GameObject gameObject { get; }
    Vector2 position { get; }
    void Activate();
    void Deactivate();
    void Init(IPieceViewControllerInfo info);
    void SetSortingOrderForSpecificLayer(int yPosition, string layerName);
    void Spawn();
    void Idle();
    void Trickling();
    void Land();
    void Hint(string direction);
    void Despawn();
}
