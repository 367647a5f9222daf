/*
 * Runs the damage systems as one feature and repeats the whole pass until a pass adds no new
 * Damaged entity. A collector on the Damaged group is cleared before each pass, so it tells
 * whether that pass caused more damage. After the final quiet pass, the DamagedByGemThisTurn flag
 * is cleared from every entity that holds it.
 */
using Entitas;

public class DamagingFeature : Feature
{

    #region Properties

    Pool _corePool;

    Group _damagedByGems;

    EntityCollector _damageObserver;

    #endregion

    #region Construction

    public DamagingFeature(Pool corePool) : base ("Damaging Feature")
    {

        _corePool = corePool;

        _damagedByGems = _corePool.GetGroup (CoreMatcher.DamagedByGemThisTurn);

        // Systems execute in this order on every pass.
        Add(corePool.CreateSystem (new DamageMatchesSystem()));
        Add(corePool.CreateSystem (new ActivateSuperGemSystem(null)));
        Add(corePool.CreateSystem (new DestroyMegaGemSystem()));
        Add(corePool.CreateSystem (new ActivateCompanionAttackSystem ()));
        Add(corePool.CreateSystem (new ActivateSuperGemEaterSystem()));
        Add(corePool.CreateSystem (new DamageNeighborsSystem ()));
        Add(corePool.CreateSystem (new ActivateCompanionGemSystem()));
        Add(corePool.CreateSystem (new ApplyDamageSystem ()));
        Add(corePool.CreateSystem (new SetDamageInNextRoundSystem ()));
        Add(corePool.CreateSystem (new BossDamageSystem (Definitions.map)));
        Add (corePool.CreateSystem (new DamageByPieceTypeSystem ()));

        // Collects only entities entering the Damaged group, which is what decides whether another
        // pass is needed.
        _damageObserver = corePool.GetGroup (CoreMatcher.Damaged).CreateCollector (GroupEventType.OnEntityAdded);
    }

    #endregion

    #region Feature

    public override void Execute ()
    {
        // Clearing first means only damage added during the coming pass counts toward repeating.
        _damageObserver.ClearCollectedEntities ();

        base.Execute ();

        if (_damageObserver.collectedEntities.Count > 0) {
            // Recursion handles cascades, for example a destroyed piece damaging its neighbours,
            // and goes on until a pass adds nothing to Damaged.
            Execute ();
        } else {
            // Reached once, after the last pass that added no damage.
            CleanupDamagingFeature ();
        }
    }

    #endregion

    #region Private

    void CleanupDamagingFeature ()
    {
        // Iterates a snapshot array, because clearing the flag removes each entity from the group.
        foreach (var entity in _damagedByGems.GetEntities ()) {
            entity.isDamagedByGemThisTurn = false;
        }
    }

    #endregion
}
