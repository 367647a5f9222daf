/*
 * A component that stores a list of grid points.
 */
using System.Collections.Generic;
using Entitas;

[Core]
public class PathComponent : IComponent {
	public List<IntVector2> points;
}
