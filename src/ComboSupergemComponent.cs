using Entitas;
using Entitas.CodeGenerator;
using FabulousMatch.EntitasCode;

/// Marks an entity as a combo super gem
/// Core component
[Core]
public class ComboSupergemComponent : IComponent
{
}
