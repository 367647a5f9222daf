/*
 * Set while a world map animation flow runs, so input and other flows wait for it.
 */
using Entitas;
using Entitas.CodeGenerator;

[World, SingleEntity]
public class AnimationFlowRunningComponent : IComponent
{
}
