/*
 * Single-entity Core component carrying the current array of shaped matches.
 */
using Entitas;

[Core]
[Entitas.CodeGenerator.SingleEntity]
public class ShapedMatchesComponent : IComponent
{
    public ShapedMatch[] matches;
}
