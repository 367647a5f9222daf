/*
 * Core flag component with no data; only whether an entity has it matters.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class SpawnsCompanionGemComponent : IComponent {
}
