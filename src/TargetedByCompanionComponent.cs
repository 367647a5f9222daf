/*
 * Flag set on entities chosen as companion attack targets by FindCompanionTargetsSystem.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class TargetedByCompanionComponent : IComponent {
}
