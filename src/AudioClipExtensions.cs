/*
 * Queues a sound effect by creating a new meta-pool entity that carries the effect name.
 */
using UnityEngine;

public static class AudioClipExtensions
{
    public static void AddSoundEffect(this Entitas.Pool metaPool, SoundEffectName fxName)
    {
        var entity = metaPool.CreateEntity();
        entity.AddSoundEffect(fxName);
    }
}
