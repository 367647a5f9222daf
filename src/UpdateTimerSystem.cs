/*
 * Each frame, lowers every timer in the World group by that frame's delta time and replaces the
 * component. The group is fetched once in SetPool, which must run before Execute.
 */
using System.Linq;
using Entitas;
using UnityEngine;

public class UpdateTimerSystem: ISetPool, IExecuteSystem
{
    Group _timerGroup;

    public void SetPool(Pool pool)
    {
        _timerGroup = pool.GetGroup (WorldMatcher.Timer);
    }

    public void Execute()
    {
        foreach (var timer in _timerGroup.GetEntities())
        {
            // The value is clamped at zero, so time 0.01 with delta 0.016 becomes 0 rather than
            // -0.006.
            timer.ReplaceTimer (Mathf.Max(0, timer.timer.time - Time.deltaTime));
        }
    }
}
