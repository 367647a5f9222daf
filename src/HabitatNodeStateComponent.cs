/*
 * Stores a habitat node's timer state plus an upgrade level as a world component, and adds an
 * entity extension that changes only the state. UpdateHabitatState edits the existing
 * HabitatNodeState object in place and passes that same object to ReplaceHabitatNodeState.
 */
using System;
using Entitas;
using UnityEngine;
using TimerState = TimerNodeState.States;

[World]
public class HabitatNodeStateComponent : IComponent
{
    public HabitatNodeState nodeState;
}

public static class HabitatNodeStateComponentExt
{
    public static void UpdateHabitatState(this Entity e, TimerState newState)
    {
        HabitatNodeState state = e.habitatNodeState.nodeState;
        state.current = newState;
        e.ReplaceHabitatNodeState(state);
    }
}

public class HabitatNodeState : TimerNodeState
{
    public int upgradeLevel;

    public HabitatNodeState()
    { }

    public HabitatNodeState(HabitatNodeState original)
    {
        current = original.current;
        completeTime = original.completeTime;
        upgradeLevel = original.upgradeLevel;
    }

    public override bool Equals(object obj)
    {
        HabitatNodeState other = obj as HabitatNodeState;
        // The exact runtime type must match, so an instance of a subclass never equals a plain
        // HabitatNodeState.
        return other != null && other.GetType() == GetType()
            && object.Equals(current, other.current)
            && object.Equals(completeTime, other.completeTime)
            && upgradeLevel == other.upgradeLevel;
    }

    public override int GetHashCode()
    {
        // Sums the field hashes, so objects that are equal here get the same hash.
        int hash = 73437;
        hash += current.GetHashCode();
        hash += completeTime.GetHashCode();
        hash += upgradeLevel.GetHashCode();
        return hash;
    }
}
