/*
 * Core component that attaches a single integer value to an entity.
 */
using Entitas;

[Core]
public class ColorIdComponent : IComponent {
	public int value;
}
