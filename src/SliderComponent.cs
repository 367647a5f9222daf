/*
 * Holds the slider controller reference on one world entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
[SingleEntity]
public class SliderComponent : IComponent
{
    public SliderController controller;
}
