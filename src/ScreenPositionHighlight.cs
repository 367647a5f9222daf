/*
 * Names the single entity whose screen position gets highlighted, and the delay before the
 * highlight appears.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;
using UnityEngine;

[Core]
[SingleEntity]
public class ScreenPositionHighlight : IComponent {
	public Entity entityToHighlight;
    public float delay;
}
