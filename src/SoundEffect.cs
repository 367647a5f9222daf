/// <summary>
/// Describes one sound effect: its name, resource path, an override setting, and the audio type,
/// which defaults to sound effect when not given.
/// </summary>
public class SoundEffect
{
    public SoundEffectName name;
    public string resource;
    public SoundEffectOverride overrideBehavior;
    public AudioType audioType = AudioType.SoundEffect;

    public SoundEffect(SoundEffectName name, string resource, SoundEffectOverride overrideBehavior, AudioType audioType = AudioType.SoundEffect)
    {
        this.name = name;
        this.resource = resource;
        this.overrideBehavior = overrideBehavior;
        this.audioType = audioType;
    }
}
