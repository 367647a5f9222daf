/*
 * Holds the single from-and-to pair of cells used as the tutorial move hint.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;

[Core][SingleEntity]
public class TutorialMoveHintComponent : IComponent {
	public IntVector2 from;
	public IntVector2 to;
}
