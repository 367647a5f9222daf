/*
 * Starts the music queued by ScheduleBackgroundMusicSystem once a SceneLoading component is
 * removed; the entity list is not used.
 */
using Entitas;
using System.Collections.Generic;

public class PlayBackgroundMusicSystem : IReactiveSystem
{
	private IAudioPlayer _audioPlayer;

	public PlayBackgroundMusicSystem(IAudioPlayer audioPlayer)
	{
		_audioPlayer = audioPlayer;
	}

	public TriggerOnEvent trigger => MetaMatcher.SceneLoading.OnEntityRemoved();

	public void Execute(List<Entity> otherEntities)
	{
        _audioPlayer.PlayScheduledMusic();
    }
}
