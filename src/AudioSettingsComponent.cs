/*
 * Single meta-pool component with separate flags for music and sound effects.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class AudioSettingsComponent : IComponent
{
    public bool musicEnabled;
    public bool soundEffectsEnabled;
}
