/*
 * Tags an entity with the collectable type it belongs to.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class CollectableComponent : IComponent
{
    public CollectableType type;
}
