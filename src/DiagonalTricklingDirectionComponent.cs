/*
 * Which side pieces trickle in from diagonally next; TrickleSystem flips it after each settle.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class DiagonalTricklingDirectionComponent : IComponent
{
	public bool fromLeft;
}
