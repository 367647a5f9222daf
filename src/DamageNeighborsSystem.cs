/*
 * Reacts to entities gaining DamagesNeighbors by damaging whatever occupies their neighbouring
 * cells. Execute builds the damageable grid once per batch. For every source, it walks the
 * positions returned by GetNeighbors and hands each one to DamageNeumannNeighborInGrid, which maps
 * it into the grid and applies Neighbour damage.
 */
using System.Collections.Generic;
using Entitas;

public class DamageNeighborsSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem
{

    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.DamagesNeighbors.OnEntityAdded (); } }

    public void SetPool (Pool pool)
    {
        _pool = pool;
    }

    public void Execute (List<Entity> entities)
    {
        // Built once and shared by every source entity in this batch.
        var grid = DamageableGrid.CreateDamageNeighboutsGrid (_pool);

        foreach (var entity in entities) {
            var neighbors = entity.gridPosition.position.GetNeighbors ();
            // One uid for each source, shared by all of its neighbours when the source has no
            // damagers of its own.
            var damagerUid = DamagerUidGenerator.Next;

            foreach (var neighbor in neighbors) {
                // The source's own damagers are passed on so that neighbour hits reuse their uids;
                // null selects the single fresh uid instead.
                DamageNeumannNeighborInGrid (grid, neighbor, damagerUid, entity.hasDamaged ? entity.damaged.by : null);
            }
        }
    }

    static void DamageNeumannNeighborInGrid (FlatGrid flatGrid, IntVector2 pos, int damagerUid, List<Damager> damagedBy)
    {
        var localPosition = flatGrid.grid.GlobalToLocal (pos);
        // Positions that fall outside the grid are ignored.
        if (!localPosition.HasValue) {
            return;
        }

        var neighbor = flatGrid[localPosition.Value];
        // Empty cells are ignored.
        if (neighbor == null) {
            return;
        }

        if (damagedBy == null) {
            neighbor.DamagedBy (new Damager (DamagerType.Neighbour, damagerUid));
        } else {
            // Each damager of the source gives the neighbour one Neighbour hit with that damager's
            // uid; an empty list applies no damage at all.
            foreach (var damager in damagedBy) {
                neighbor.DamagedBy (new Damager (DamagerType.Neighbour, damager.uid));
            }
        }
    }
}
