/*
 * System group that runs its child systems on each Execute only when the supplied guard returns
 * true for the pool; otherwise that call does nothing. SetPool must run before the first Execute
 * so the guard receives a pool.
 */
using System;
using Entitas;

public class GuardFeature : SagaFeature, ISetPool
{
    Pool _pool;

    readonly Func<Pool, bool> _guard;

    public GuardFeature(string name, Func<Pool, bool> guard) : base(name)
    {
        _guard = guard;
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public override void Execute()
    {
        if (_guard(_pool))
        {
            base.Execute();
        }
    }
}
