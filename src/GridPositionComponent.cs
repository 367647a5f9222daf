/*
 * Core component holding an entity's board cell as an IntVector2 position.
 */
using Entitas;

[Core]
public class GridPositionComponent : IComponent {
	public IntVector2 position;
}
