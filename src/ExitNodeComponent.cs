/*
 * Attaches an ExitNode's config to a world-pool entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
public class ExitNodeComponent : IComponent
{
    public ExitNode instance;
}
