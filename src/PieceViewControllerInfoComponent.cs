/*
 * What AddPieceViewControllerSystem needs to build a piece's view (prefab or sprite, colour).
 */
using Entitas;

[Core]
public class PieceViewControllerInfoComponent : IComponent
{
	public IPieceViewControllerInfo info;
}
