/*
 * Core component that stores a reference to another entity in replacedPiece.
 */
using Entitas;

[Core]
public class ReplacedPieceComponent : IComponent {
	public Entity replacedPiece;
}
