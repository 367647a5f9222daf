/*
 * Moves node states forward only: each TrySetNodeState overload sets current just when the new
 * value is greater than the present one by enum order, and returns whether it changed.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI.Extensions;

public static class NodeStateExtensions
{
    public static bool TrySetNodeState(this LevelNodeState component, LevelNodeState.States newState)
    {
        if (newState > component.current)
        {
            component.current = newState;
            return true;
        }
        return false;
    }

    public static bool TrySetNodeState(this TimerNodeState component, TimerNodeState.States newState)
    {
        // With TimerNodeState.States, Finished comes before Finishing, so Finished to Finishing is
        // accepted but Finishing to Finished is refused.
        if (newState > component.current)
        {
            component.current = newState;
            return true;
        }
        return false;
    }

    public static bool TrySetNodeState(this HabitatNodeState component, TimerNodeState.States newState)
    {
        if (newState > component.current)
        {
            component.current = newState;
            return true;
        }
        return false;
    }
}
