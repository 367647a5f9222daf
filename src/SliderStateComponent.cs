/*
 * Holds the slider's current state and category on one world entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
[SingleEntity]
public class SliderStateComponent : IComponent
{
    public SliderState current;
    public SliderCategory category;
}
