/*
 * Marks a piece that moves on its own (an item lover); the grid that input checks swaps on leaves it out.
 */
using Entitas;

[Core]
public class FollowerComponent : IComponent
{
}
