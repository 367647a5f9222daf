/*
 * Flag marking an entity as collected toward the level's objective.
 */
using Entitas;

[Core]
public class CollectedComponent : IComponent {}
