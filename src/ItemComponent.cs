using Entitas;
using Entitas.CodeGenerator;
using FabulousMatch.EntitasCode;

/// Marks an entity as a resource item entity, a single piece for an item pile
/// View component
[Core]
public class ItemComponent : IComponent
{
    public ResourceType type;
}
