/*
 * Core pool slot 196; nothing in the game sets or reads it.
 */
using Entitas;

[Core]
public class ViewInfoComponent : IComponent
{
}
