/*
 * Groups trickling into one feature: the gem dispenser that fills the board is registered before
 * the trickle system, so it runs first on each pass.
 */
using Entitas;

public class TricklingFeature : SagaFeature, ISetPool {
    public TricklingFeature() : base("Trickling")
    {
    }

    public void SetPool(Pool pool)
    {
        Add(pool.CreateSystem(new FillBoardGemDispenserSystem()));
        Add(pool.CreateSystem(new TrickleSystem()));
    }
}
