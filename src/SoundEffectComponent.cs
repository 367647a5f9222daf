/*
 * Meta-pool component naming a sound effect; AddSoundEffect creates one entity per request.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta]
public class SoundEffectComponent : IComponent
{
    public SoundEffectName name;
}
