/*
 * The running score value, kept on a single entity.
 */
using Entitas;
using UnityEngine;

[Core, Entitas.CodeGenerator.SingleEntity]
public class ScoreComponent : IComponent {
	public int value;
}
