/*
 * When the last hurrah starts, marks every super gem with a board position to be damaged in the
 * next round and stops it from spawning a companion gem. The group is built in SetPool, so SetPool
 * must run before Execute.
 */
using Entitas;

/// Fires all super gems in play after the LastHurrah has been triggered.
/// Entities: LastHurrahComponent
public class FireSupergemsOnLastHurrahSystem : ISetPool, IReactiveSystem
{
    Pool _pool;
    Group _supergemsToBeFired;

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.LastHurrah.OnEntityAdded(); }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
        _supergemsToBeFired = _pool.GetGroup(Matcher.AllOf(CoreMatcher.SuperGem, CoreMatcher.GridPosition));
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        var lastHurrahSupergems = _supergemsToBeFired.GetEntities();

        foreach (var supergem in lastHurrahSupergems)
        {
            supergem.isDamagedInNextRound = true;
            supergem.isSpawnsCompanionGem = false;
        }
    }
}
