/*
 * Entitas component, in the Core and World pools, that stores a companion type on an entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, World]
public class CompanionComponent : IComponent
{
    public CompanionType type;
}
