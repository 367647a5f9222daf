/*
 * World component that stores a HabitatNodeState object in its nodeState field.
 */
using Entitas;

[World]
public class PreviousHabitatNodeStateComponent : IComponent
{
    public HabitatNodeState nodeState;
}
