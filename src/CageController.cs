/*
 * Drives a cage piece's look and sound through its animator, renderer and particle prefabs, with
 * the health value picking animator states. Init sets the resting state. Damage and Despawn each
 * play the cage hit sound and spawn their particle effect at the piece's position.
 */
using DG.Tweening;
using UnityEngine;

public class CageController : PieceController, IDamagableControllerOLD, IInitWithHealthController, ICageController
{
    [SerializeField]
    MeshRenderer _meshRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;
    [SerializeField]
    GameObject[] _pfx_spawn_from_boss;

    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        // Only a renderer already on the requested layer is re-sorted; on any other layer it keeps
        // its order.
        if (_meshRenderer.sortingLayerName == layerName)
            _meshRenderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, _meshRenderer.sortingOrder);
    }

    public void Init(int health)
    {
        _animator.SetInteger("Idle", health);
    }

    public void Damage(int health, int initialHealth = -1)
    {
        Pools.meta.AddSoundEffect(SoundEffectName.CageHit);
        // The trigger name carries the remaining health, e.g. health 2 fires "Lvl2".
        _animator.SetTrigger("Lvl" + health);
        _pfx_damage.InstantiatePfx(transform.position);
    }

    public override void Despawn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.CageHit);
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position);
    }

    public void SpawnFromBoss(Vector3 fromPos, int health)
    {
        _animator.SetInteger("Spawn", health);
        _pfx_spawn_from_boss.InstantiatePfx(transform.position);
    }
}
