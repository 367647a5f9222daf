/*
 * Flag component marking an entity as activated, set by the companion systems.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class ActivatedComponent : IComponent
{
}
