/*
 * Core component that attaches a single integer value to an entity.
 */
using Entitas;

[Core]
public class IdComponent : IComponent {
	public int value;
}
