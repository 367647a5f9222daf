/*
 * Core component carrying an integer priority value for an entity.
 */
using Entitas;

[Core]
public class GridLayerPriorityComponent : IComponent {
	public int priority;
}
