/*
 * Core pool slot 106; nothing in the game sets or reads it.
 */
using Entitas;

[Core]
public class ItemViewComponent : IComponent
{
}
