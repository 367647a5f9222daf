/*
 * Gems of a partial match and its candidate center cells.
 */
using System.Collections.Generic;
using Entitas;

[Core]
public class PartialMatchComponent : IComponent
{
	public Entity[] gems;

	public List<MatchIntersection> intersections;
}
