/*
 * Marker component with no data, used as a flag on Core entities.
 */
using Entitas;

[Core]
public class MobsMovementDisabledComponent : IComponent {
}
