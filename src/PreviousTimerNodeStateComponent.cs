/*
 * World component holding a timer node state value plus a locked flag.
 */
using Entitas;

[World]
public class PreviousTimerNodeStateComponent : IComponent
{
    public TimerNodeState.States state;
    public bool locked;
}
