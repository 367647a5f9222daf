/*
 * The view object pools of the board, one per piece type.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class ViewObjectPoolsComponent : IComponent
{
	public Dictionary<PieceType, ObjectPool<ICoreGameViewController>> pools;
}
