/*
 * Tag component with no fields that marks an entity as a color blob.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class ColorBlobComponent : IComponent
{
}
