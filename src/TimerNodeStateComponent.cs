/*
 * World component that carries a timer node's TimerNodeState object.
 */
using UnityEngine.SocialPlatforms.Impl;
using Entitas;

[World]
public class TimerNodeStateComponent : IComponent
{
    public TimerNodeState nodeState;
}
