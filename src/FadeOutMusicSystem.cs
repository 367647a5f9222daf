/*
 * Handles FadeOutMusic requests with one fade-out call per batch, however many arrived, then
 * destroys each request entity so it works as a one-shot event.
 */
using Entitas;
using System.Collections.Generic;

public class FadeOutMusicSystem : ISetPool, IReactiveSystem
{
	Pool _metaPool;
	private IAudioPlayer _audioPlayer;

	public FadeOutMusicSystem(IAudioPlayer audioPlayer)
	{
		_audioPlayer = audioPlayer;
	}

	public TriggerOnEvent trigger => MetaMatcher.FadeOutMusic.OnEntityAdded();

	public void SetPool(Pool pool)
	{
		_metaPool = pool;
	}

	public void Execute(List<Entity> entities)
	{
		_audioPlayer.FadeOutMusic();

		foreach (var e in entities)
		{
            _metaPool.DestroyEntity(e);
        }
    }
}
