/// <summary>
/// The three audio categories passed to IAudioPlayer.SetMuted.
/// </summary>
public enum AudioType
{
    BackgroundMusic,
    SoundEffect,
    Jingle
}
