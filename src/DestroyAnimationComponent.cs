/*
 * Entitas component in the Core pool that holds a tween animation on an entity.
 */
using Entitas;

[Core]
public class DestroyAnimationComponent : IComponent
{
    public ITweenAnimation value;
}
