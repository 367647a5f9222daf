/*
 * Holds a timer-driven node's state and completion time, with a copy constructor and value
 * equality over both fields.
 */
using System;
using Entitas;

public class TimerNodeState
{
    /// <summary>
    /// Declaration order gives the values TrySetNodeState compares, so reordering members changes
    /// which moves count as forward.
    /// </summary>
    public enum States
    {
        Locked,
        Unlocked,
        TimerRunning,
        Finished,
        Finishing,
        AnimateUnlocking,
        StartTimerDelayed
    }

    public States current;
    public DateTime completeTime;

    public TimerNodeState()
    { }

    public TimerNodeState(TimerNodeState other)
    {
        current = other.current;
        completeTime = other.completeTime;
    }

    public override bool Equals(object obj)
    {
        var other = obj as TimerNodeState;
        return other != null && current == other.current && completeTime.Equals(other.completeTime);
    }

    public override int GetHashCode()
    {
        int hash = 73437;
        hash += current.GetHashCode();
        hash += completeTime.GetHashCode();
        return hash;
    }

}
