/*
 * Flag component with no data; only its presence matters to systems.
 */
using Entitas;

[Core]
public class DamagableByNeighborComponent : IComponent
{
}
