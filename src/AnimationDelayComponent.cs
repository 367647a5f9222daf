/*
 * Entitas component, marked with the Core attribute, that gives an entity one float field named
 * value.
 */
using Entitas;

[Core]
public class AnimationDelayComponent : IComponent
{
    public float value;
}
