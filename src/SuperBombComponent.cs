/*
 * Data-free Core component; an entity is tagged simply by having it.
 */
using Entitas;
using Alsanor.Unity;

[Core]
public class SuperBombComponent : IComponent
{
}
