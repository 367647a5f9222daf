/*
 * Begins a music change when a SceneLoading component is added. The target scene name is looked up
 * in a fixed scene-to-audio-asset table and, if found, the current music fades out and the
 * matching track is scheduled; PlayBackgroundMusicSystem starts it when the SceneLoading component
 * is removed.
 */
using System.Collections.Generic;
using Entitas;

public class ScheduleBackgroundMusicSystem : IReactiveSystem
{
	private IAudioPlayer _audioPlayer;

	/// <summary>
	/// Keys pass through Scenes.GetSceneName just like the lookup in Execute, so both sides compare
	/// the same form of scene name.
	/// </summary>
	private Dictionary<string, string> _sceneToBackgroundMusic = new Dictionary<string, string>()
	{
        { Scenes.GetSceneName("Assets/AssetSources/Content/World_1/World_1.unity"), "assets/assetbundlesources/common/audio/map_music_main_theme.wav" },
        { Scenes.GetSceneName("Assets/AssetSources/Content/World_2/World_2.unity"), "assets/assetbundlesources/common/audio/map2_willow_wetlands_60sec_loop_v3.wav"},
        { Scenes.GetSceneName("Assets/AssetSources/Content/World_3/World_3.unity"), "assets/assetbundlesources/common/audio/winter_wonderland_v4.wav" },
        { Scenes.GetSceneName("Assets/Scenes/Core Game Scene.unity"), "assets/assetbundlesources/common/audio/core_game_music.wav" }
    };

    public ScheduleBackgroundMusicSystem(IAudioPlayer audioPlayer)
    {
        _audioPlayer = audioPlayer;
    }

	public TriggerOnEvent trigger => MetaMatcher.SceneLoading.OnEntityAdded();

	public void Execute(List<Entity> entities)
	{
		Entity sceneLoadingEntity = entities.SingleEntity();
		string sceneName = Scenes.GetSceneName(sceneLoadingEntity.sceneLoading.newSceneName);
		// Scenes without an entry leave the current music playing unchanged.
		if (_sceneToBackgroundMusic.ContainsKey(sceneName))
		{
            string assetName = _sceneToBackgroundMusic[sceneName];
            _audioPlayer.FadeOutAndScheduleNextMusic(assetName);
        }
	}
}
