/*
 * Drives a bandit piece's visuals through Animator parameters and triggers, and adds sound effects
 * to the meta pool on hit and on despawn. Init sets the state and health parameters before it
 * fires the Init trigger, so the animation that trigger starts already sees both values.
 */
using UnityEngine;

public class BanditController : PieceController, IDamagableController, IBanditController
{
    [SerializeField]
    private MeshRenderer _meshRenderer;

    [SerializeField]
    private GameObject[] _pfx_damage;
    [SerializeField]
    private GameObject[] _pfx_despawn;

    /// <summary>
    /// Only a mesh on the named layer is reordered; the new order is computed from the row and the
    /// renderer's current order.
    /// </summary>
    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        if (_meshRenderer.sortingLayerName == layerName)
        {
            _meshRenderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, _meshRenderer.sortingOrder);
        }
    }

    public void SetSortingLayer(string layerName)
    {
        _meshRenderer.sortingLayerName = layerName;
    }

    public void Init(BanditViewState state, int health)
    {
        SetState(state);
        SetHealth(health);
        _animator.SetTrigger("Init");
    }

    [Options(BanditViewState.Idle, BanditViewState.Hidden, BanditViewState.Caged, BanditViewState.Stun)]
    public void SetState(BanditViewState state)
    {
        _animator.SetInteger("State", (int) state);
    }

    [Options("Up", "Right", "Down", "Left")]
    public void Move(string direction)
    {
        // The trigger name is "Move" plus the direction, for example "MoveLeft".
        _animator.SetTrigger("Move" + direction);
    }

    [Options(1, 2, 3, 4, 5)]
    public void SetHealth(int health)
    {
        _animator.SetInteger("Health", health);
    }

    public void Damage()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.BanditHit);
        _animator.SetTrigger("Damage");
    }

    public override void Despawn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.BanditDead);
        _animator.SetTrigger("Despawn");
        // Despawn particles are spawned at the bandit's current position.
        _pfx_despawn.InstantiatePfx(transform.position);
    }
}
