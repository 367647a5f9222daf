/*
 * Presents a frosting piece whose animator state follows its health, playing the frosting hit
 * sound with damage and despawn particles at its position. The layer call never changes its sort
 * order.
 */
using DG.Tweening;
using UnityEngine;

public class FrostingController : PieceController, IDamagableControllerOLD, IInitWithHealthController, IFrostingController
{
    [SerializeField]
    MeshRenderer _meshRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
    }

    public void Init(int health)
    {
        _animator.SetInteger("Spawn", health);
    }

    public void Damage(int health, int initialHealth = -1)
    {
        Pools.meta.AddSoundEffect(SoundEffectName.FrostingHit);
        // The trigger name carries the remaining health, e.g. health 1 fires "Lvl1".
        _animator.SetTrigger("Lvl" + health);
        _pfx_damage.InstantiatePfx(transform.position);
    }

    public override void Despawn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.FrostingHit);
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position);
    }
}
