/*
 * Base of the board pieces' view controllers (gems, supergems, blockers, bandits, bosses, ...). A
 * piece's prefab holds one controller and an Animator whose states are driven through the trigger
 * extensions of AnimatorExtensions: Spawn, Idle, Trickling, Land, Hint<Direction> and Despawn.
 * The despawn clip ends with an animation event that AnimationEventHandler passes on to
 * HanldeDestroyGameObject, which tells the listeners of onControllerDestroyed and then gives the
 * piece back to its object pool (deactivated) or, without one, destroys its GameObject.
 */
using System;
using UnityEngine;

public class PieceController : MonoBehaviour, IPieceController
{
    [SerializeField]
    protected Animator _animator;

    public event Action<PieceController> onControllerDestroyed;

    public ObjectPool<IPieceController> objectPool { get; set; }

    public Vector2 position
    {
        get { return transform.position; }
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Makes the piece ready to be shown; a piece taken from an object pool comes back deactivated.
    /// </summary>
    public virtual void Init(IPieceViewControllerInfo info)
    {
        Activate();
    }

    /// <summary>
    /// Sorts every renderer of the piece that is on the given layer by its row, so lower rows are
    /// drawn in front of higher ones.
    /// </summary>
    public virtual void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        foreach (var renderer in GetComponentsInChildren<Renderer>(true))
        {
            if (renderer.sortingLayerName == layerName)
            {
                renderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, renderer.sortingOrder);
            }
        }
    }

    // Pieces without animations (bridge tiles, oil puddles) have no animator to drive.
    public virtual void Spawn()
    {
        if (_animator != null)
            _animator.Spawn();
    }

    public virtual void Idle()
    {
        if (_animator != null)
            _animator.Idle();
    }

    public virtual void Trickling()
    {
        if (_animator != null)
            _animator.Trickling();
    }

    public virtual void Land()
    {
        if (_animator != null)
            _animator.Land();
    }

    /// <summary>
    /// direction is "Up", "Right", "Down" or "Left": the way the hinted move goes.
    /// </summary>
    public virtual void Hint(string direction)
    {
        if (_animator != null)
            _animator.Hint(direction);
    }

    public virtual void Despawn()
    {
        if (_animator != null)
            _animator.Despawn();
    }

    /// <summary>
    /// Ends the piece's life on the board. The listeners are told once and then dropped, so a pooled
    /// piece starts its next life without them.
    /// </summary>
    public virtual void HanldeDestroyGameObject()
    {
        var handler = onControllerDestroyed;
        onControllerDestroyed = null;
        if (handler != null)
            handler(this);

        if (objectPool != null)
        {
            Deactivate();
            objectPool.Push(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
