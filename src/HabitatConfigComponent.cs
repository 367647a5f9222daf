/*
 * Attaches the Habitat config, with its upgrades, to a world-pool entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
public class HabitatConfigComponent : IComponent
{
    public Habitat instance;
}
