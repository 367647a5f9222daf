/*
 * Asks AddMovableBlockerViewControllerSystem to give the entity a movable blocker view.
 */
using Entitas;

[Core]
public class MovableBlockerViewControllerInfoComponent : IComponent
{
}
