/*
 * The finger animation that shows the move a tutorial step requires.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Core, SingleEntity]
public class MandatoryMoveViewComponent : IComponent
{
	public GameObject view;
}
