/*
 * The view of a static blocker: a blocker with health that stays where it is. Its animator shows
 * the health it has left; each hit plays the hit sound and damage particles, the last one the
 * despawn particles.
 */
using UnityEngine;

public class StaticBlockerController : PieceController, IDamagableControllerOLD, IInitWithHealthController
{
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    public void Init(int health)
    {
        _animator.SetInteger("Spawn", health);
    }

    public void Damage(int health, int initialHealth = -1)
    {
        Pools.meta.AddSoundEffect(SoundEffectName.StaticBlockerHit);
        _animator.SetTrigger("Lvl" + health);
        _pfx_damage.InstantiatePfx(transform.position);
    }

    public override void Despawn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.StaticBlockerHit);
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position);
    }
}
