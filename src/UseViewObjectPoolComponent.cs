/*
 * Asks AddViewFromObjectPoolSystem for a view from the object pool of this piece type.
 */
using Entitas;

[Core]
public class UseViewObjectPoolComponent : IComponent
{
	public PieceType identifier;
}
