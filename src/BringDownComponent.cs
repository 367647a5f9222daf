/*
 * Field-less flag component in the Core pool that marks an entity as a bring-down piece.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class BringDownComponent : IComponent
{
    
}
