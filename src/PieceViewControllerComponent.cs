/*
 * The view controller that shows a piece on the board.
 */
using Entitas;

[Core]
public class PieceViewControllerComponent : IComponent
{
	public IPieceController viewController;
}
