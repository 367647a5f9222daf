/*
 * Holds the slider's current transition state on one world entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
[SingleEntity]
public class SliderTransitionStateComponent : IComponent
{
    public SliderTransitionState current;
}
