/*
 * Core component holding an entity's current CompanionState, which SetCompanionStateSystem
 * replaces as moods change.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class CompanionStateComponent : IComponent {
	public CompanionState state;
}
