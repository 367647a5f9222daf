/*
 * Attaches a CompanionNode's config to a world-pool entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
public class CompanionNodeComponent : IComponent
{
    public CompanionNode instance;
}
