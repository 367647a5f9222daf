/*
 * Core component storing an entity's PieceType, such as Gem or Frost.
 */
using Entitas;

[Core]
public class PieceTypeComponent : IComponent {
	public PieceType value;
}
