/*
 * Plays the named sound effect for every added SoundEffect entity, one call per entity.
 */
using Entitas;
using System.Collections.Generic;

public class PlayAudioSystem : ISetPool, IReactiveSystem
{
	IAudioPlayer _audioPlayer;
	Pool _metaPool;

	public PlayAudioSystem(IAudioPlayer audioPlayer)
	{
		_audioPlayer = audioPlayer;
	}

	public TriggerOnEvent trigger => MetaMatcher.SoundEffect.OnEntityAdded();

	public void SetPool(Pool pool)
	{
		_metaPool = pool;
	}

	public void Execute(List<Entity> entities)
	{
		foreach(var e in entities)
		{
			var soundEffect = e.soundEffect;
			_audioPlayer.PlaySoundEffect(soundEffect.name);
            // Destroying the entity consumes the request so it is not played again.
            _metaPool.DestroyEntity(e);
        }
	}
}
