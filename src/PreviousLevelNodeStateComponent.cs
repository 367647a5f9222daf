/*
 * World component that stores a LevelNodeState object in its nodeState field.
 */
using Entitas;

[World]
public class PreviousLevelNodeStateComponent : IComponent
{
    public LevelNodeState nodeState;
}
