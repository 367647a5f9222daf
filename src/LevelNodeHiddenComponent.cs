/*
 * Marks a level node a tutorial hides on the world map.
 */
using Entitas;

[World]
public class LevelNodeHiddenComponent : IComponent
{
}
