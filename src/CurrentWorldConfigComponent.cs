/*
 * Single meta-pool entity holding the world config currently in use.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class CurrentWorldConfigComponent : IComponent
{
    public WorldConfig config;
}
