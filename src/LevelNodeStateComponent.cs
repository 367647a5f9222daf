/*
 * World component that carries a level node's LevelNodeState object.
 */
using Entitas;
using UnityEngine;

[World]
public class LevelNodeStateComponent : IComponent
{
    public LevelNodeState nodeState;
}
