/*
 * Marker component with no fields; only its presence on an entity matters.
 */
using Entitas;

[Core]
public class BlastHolderComponent : IComponent
{
}
