/*
 * Waits for the coroutines of the core game's screens, reached through the core pool: until a
 * condition holds, checked once per frame, or for a number of seconds of game time.
 */
using System;
using System.Collections;
using Entitas;
using UnityEngine;

public static class PoolWaitExtensions
{
    public static IEnumerator WaitForCondition(this Pool pool, Func<bool> condition)
    {
        while (!condition())
        {
            yield return null;
        }
    }

    public static IEnumerator WaitForSeconds(this Pool pool, float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }
}
