/*
 * Asks AddStaticBlockerViewControllerSystem to give the entity a static blocker view.
 */
using Entitas;

[Core]
public class StaticBlockerViewControllerInfoComponent : IComponent
{
}
