/*
 * Core component, generated for a single entity, that holds an array of shaped matches.
 */
using Entitas;

[Core]
[Entitas.CodeGenerator.SingleEntity]
public class PreshapedMatchesComponent : IComponent
{
    public ShapedMatch[] matches;
}
