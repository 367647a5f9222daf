/*
 * Flag for entities the teleport system may move down into the active area.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class TeleportableComponent : IComponent
{
}
