/*
 * Flag set on an entity after the teleport system moves it.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class TeleportedComponent : IComponent
{
}
