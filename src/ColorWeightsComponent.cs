/*
 * Marks one entity as the sole holder of the color weights component.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
[SingleEntity]
public class ColorWeightsComponent : IComponent
{
	public Weights weights;
}
