/*
 * Reacts when MegaGem or Damaged is added, keeping only entities that still have MegaGem. It
 * creates its SupergemActivator when the pool is assigned.
 */
using Entitas;


public partial class DestroyMegaGemSystem :  ISetPool, IMultiReactiveSystem,IEnsureComponents
{
    private Pool _pool;
    private ISupergemActivator _activator;

    public TriggerOnEvent[] triggers { get {return new[] {CoreMatcher.MegaGem.OnEntityAdded(), CoreMatcher.Damaged.OnEntityAdded()};} }

    public IMatcher ensureComponents { get { return CoreMatcher.MegaGem; } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
        _activator = new SupergemActivator();
    }
}
