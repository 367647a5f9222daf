/*
 * Queues companion-rescue sound effects on the meta pool, one or two per public method, so each
 * step of the rescue is voiced by its own call. The pool is cached in Start, so Start must have
 * run before any of these methods is called.
 */
using UnityEngine;

public class CompanionTrapSoundEventHandler : MonoBehaviour
{
    private Entitas.Pool _metaPool;

    public CompanionTrapSoundEventHandler()
    {
    }

    public void Start()
    {
        _metaPool = Pools.meta;
    }

    public void PlaySoundKeyInsert()
    {
        _metaPool.AddSoundEffect(SoundEffectName.CompanionRescueInsertKey);
    }

    public void PlaySoundHoverLiftOff()
    {
        _metaPool.AddSoundEffect(SoundEffectName.CompanionRescueStartWaitTimer);
    }

    public void PlaySoundPop()
    {
        _metaPool.AddSoundEffect(SoundEffectName.CompanionRescuePuddingPops);
        _metaPool.AddSoundEffect(SoundEffectName.CompanionRescueMagicParticle);
    }

    public void PlaySoundTrappedCompanionFallsDown()
    {
        _metaPool.AddSoundEffect(SoundEffectName.CompanionRescueSparklesFlyUp);
    }

    public void PlaySoundTrappedCompanionHitsGround()
    {
        _metaPool.AddSoundEffect(SoundEffectName.CompanionRescueCompanionLands);
        _metaPool.AddSoundEffect(SoundEffectName.CompanionRescueGodRay);
    }
}
