/*
 * Single-entity Core component holding the current Level instance, read through the pool.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class LevelComponent : IComponent {
	public Level instance;
}
