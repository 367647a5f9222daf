/*
 * Marker for entities that a bandit occupies when it hides on their cell.
 */
using Entitas;

[Core]
public class CarryableByBanditComponent : IComponent
{
}
