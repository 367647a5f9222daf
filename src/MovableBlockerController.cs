/*
 * Presents a movable blocker that can host other pieces, firing animator triggers for jumping on,
 * jumping off and swapping. Hide and Trickling turn its mesh renderer off and on. Damage and
 * Despawn pair particles with the blocker hit sound.
 */
using DG.Tweening;
using UnityEngine;

public class MovableBlockerController : PieceController, IDamagableControllerOLD, IHostControllerOLD, IInitWithHealthController,
    IMovableBlockerController
{
    [SerializeField]
    MeshRenderer _meshRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        if (_meshRenderer.sortingLayerName == layerName)
            _meshRenderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, _meshRenderer.sortingOrder);
    }

    public void Hide()
    {
        _meshRenderer.enabled = false;
    }

    public void Init(int health)
    {
        _animator.SetInteger("Spawn", health);
    }

    public void JumpOn()
    {
        _animator.SetTrigger("JumpIdle");
    }

    public void JumpOff()
    {
        _animator.SetTrigger("JumpOff");
    }

    public void JumpSwap()
    {
        _animator.SetTrigger("HostSwap");
    }

    public override void Trickling()
    {
        // Turns back on the mesh hidden by Hide, before the base trickle runs.
        _meshRenderer.enabled = true;
        base.Trickling();
    }

    public void Damage(int health, int initialHealth = -1)
    {
        _animator.SetTrigger("Damage body");
        // Both triggers fire; the second carries the health, e.g. health 3 fires "Lvl3".
        _animator.SetTrigger("Lvl" + health);
        _pfx_damage.InstantiatePfx(transform.position);
        Pools.meta.AddSoundEffect(SoundEffectName.MoveableBlockerHit);
    }

    public override void Despawn()
    {
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position);
        Pools.meta.AddSoundEffect(SoundEffectName.MoveableBlockerHit);
    }
}
