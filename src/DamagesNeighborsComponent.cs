/*
 * Data-less flag whose addition triggers DamageNeighborsSystem for the entity.
 */
using Entitas;

[Core]
public class DamagesNeighborsComponent : IComponent
{
}
