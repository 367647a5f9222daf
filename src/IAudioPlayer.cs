/// <summary>
/// Audio playback: FadeOutAndScheduleNextMusic queues a music resource and PlayScheduledMusic
/// starts it; sound effects and per-category muting are separate calls.
/// </summary>
public interface IAudioPlayer
{
    void FadeOutMusic();
    void FadeOutAndScheduleNextMusic(string audioResource);
    void PlayScheduledMusic();
    void PlaySoundEffect(SoundEffectName soundEffect);
    void SetMuted(bool isMuted, AudioType type);

}
