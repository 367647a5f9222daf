/*
 * Stores the positions given at construction and writes them to the pool's SpawningAvoidPositions
 * on Initialize; SetPool must run first.
 */
using Entitas;

public class InitSpawningAvoidPositionsSystem : ISetPool, IInitializeSystem
{
    private Pool _pool;

    private readonly IntVector2[] _positionsToAvoid;

    public InitSpawningAvoidPositionsSystem(IntVector2[] positionsToAvoid)
    {
        // Null becomes an empty array, so the pool always receives an array.
        this._positionsToAvoid = positionsToAvoid ?? new IntVector2[0];
    }

    public void SetPool(Pool pool)
    {
        this._pool = pool;
    }

    public void Initialize()
    {
        InitComponent();
    }

    private void InitComponent()
    {
        _pool.SetSpawningAvoidPositions(_positionsToAvoid);
    }
}
