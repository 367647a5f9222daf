/*
 * Hands out increasing damager uids, starting at 0, from shared static state.
 */
using Entitas;

public static class DamagerUidGenerator
{
    private static int _current = 0;

    public static int Next
    {
        get
        {
            return _current++;
        }
    }
}
