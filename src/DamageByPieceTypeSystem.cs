/*
 * Reacts to entities gaining Destroy and damages any entity on the same grid cell whose
 * DamageByPieceType set holds the destroyed piece's type. SetPool builds the group of candidates
 * once. Execute indexes them by position for each batch. For each destroyed piece, it checks the
 * type and any proxy-damage guard, then calls DamagedBy with a fresh damager uid.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class DamageByPieceTypeSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents, IExcludeComponents
{

    Group _damagables;

    public TriggerOnEvent trigger { get { return CoreMatcher.Destroy.OnEntityAdded (); } }

    /// <summary>
    /// Destroyed entities lacking a piece type or grid position never reach Execute, so both are
    /// read there without checks.
    /// </summary>
    public IMatcher ensureComponents { get { return Matcher.AllOf (CoreMatcher.PieceType, CoreMatcher.GridPosition); } }

    /// <summary>
    /// A destroyed piece that is targeted by a companion deals no damage of this kind.
    /// </summary>
    public IMatcher excludeComponents { get { return Matcher.AnyOf (CoreMatcher.TargetedByCompanion); } }

    public void SetPool (Pool pool)
    {
        _damagables = pool.GetGroup (Matcher.AllOf (CoreMatcher.DamageByPieceType, CoreMatcher.GridPosition));
    }

    public void Execute (List<Entity> entities)
    {
        // A lookup allows several damagables per cell, and an absent key yields an empty sequence,
        // so cells without one are simply skipped.
        var damagablesByPosition = _damagables.GetEntities ().ToLookup (e => e.gridPosition.position);

        foreach (var destroyed in entities) {
            foreach (var damagable in damagablesByPosition[destroyed.gridPosition.position]) {

                if (!damagable.damageByPieceType.types.Contains (destroyed.pieceType.value)) {
                    continue;
                }

                if (damagable.hasPreventProxyDamage) {
                    var preventDamageBy = damagable.preventProxyDamage.by;
                    // Example: with preventProxyDamage.by equal to Neighbour, a destroyed piece
                    // carrying any Neighbour damager is ignored for this entity.
                    if (destroyed.hasDamaged && destroyed.damaged.by.Any (damager => damager.type == preventDamageBy)) {
                        continue;
                    }
                }

                // DamagedBy runs once for every qualifying destroyed piece on the cell, each time
                // with its own new uid.
                damagable.DamagedBy (DamagerType.ShapedMatch, DamagerUidGenerator.Next);
            }
        }
    }
}
