/*
 * A factor that scales every scored event value.
 */
using Entitas;
using UnityEngine;

[Core, Entitas.CodeGenerator.SingleEntity]
public class ScoreMultiplierComponent : IComponent {
	public float multiplier;
}
