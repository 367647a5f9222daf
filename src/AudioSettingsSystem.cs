/*
 * Keeps background-music and sound-effect muting in line with the saved player state. Initialize
 * reads the stored flags, puts them on the meta pool through SetAudioSettings and mutes the audio
 * player to match. Whenever an AudioSettings component is added afterwards, Execute copies the new
 * flags back into the player state, saves it and applies the muting again, so the component is the
 * way other code changes audio settings.
 */
using Entitas;
using System.Collections.Generic;

public class AudioSettingsSystem : ISetPool, IInitializeSystem, IReactiveSystem
{
    Pool _metaPool;
    private IAudioPlayer _audioPlayer;

    public AudioSettingsSystem(IAudioPlayer audioPlayer)
    {
        _audioPlayer = audioPlayer;
    }

    public TriggerOnEvent trigger => MetaMatcher.AudioSettings.OnEntityAdded();

    public void SetPool(Pool pool)
    {
        _metaPool = pool;
    }

    public void Initialize()
    {
        IPlayerStateService playerStateService = _metaPool.playerStateService.instance;
        PlayerState playerState = playerStateService.GetPlayerState();

        _metaPool.SetAudioSettings(playerState.musicEnabled, playerState.soundEffectsEnabled);
        UpdateAudioPlayer(playerState.musicEnabled, playerState.soundEffectsEnabled);
    }

    public void Execute(List<Entity> entities)
    {
        // The settings live on one unique entity, so only that single entity is read.
        Entity entity = entities.SingleEntity();
        IPlayerStateService playerStateService = _metaPool.playerStateService.instance;
        PlayerState playerState = playerStateService.GetPlayerState();

        var setting = entity.audioSettings;
        playerState.musicEnabled = setting.musicEnabled;
        playerState.soundEffectsEnabled = setting.soundEffectsEnabled;
        playerStateService.SavePlayerState();
        UpdateAudioPlayer(setting.musicEnabled, setting.soundEffectsEnabled);
    }

    private void UpdateAudioPlayer(bool musicEnabled, bool soundEffectsEnabled)
    {
        // The flags mean enabled, so they are inverted: music disabled means background music
        // muted.
        _audioPlayer.SetMuted(!musicEnabled, AudioType.BackgroundMusic);
        _audioPlayer.SetMuted(!soundEffectsEnabled, AudioType.SoundEffect);
    }
}
