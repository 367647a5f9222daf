/*
 * Field-less flag that the base megagem definition sets on every megagem it builds.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class MegaGemViewControllerInfoComponent : IComponent
{
}
