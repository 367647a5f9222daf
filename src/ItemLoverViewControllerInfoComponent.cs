/*
 * Asks AddItemLoverViewControllerSystem to give the entity an item lover view.
 */
using Entitas;

[Core]
public class ItemLoverViewControllerInfoComponent : IComponent
{
}
