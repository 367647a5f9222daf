/*
 * Helpers that build a flat grid of the pool's positioned entities, limited to the active area,
 * and keep its top grid. The first overload ignores destroyed entities and base cell modifiers,
 * and the second lets the caller pass the fill options. CreateDamageNeighboutsGrid uses the
 * default options but matches DamagableByNeighbor instead of GridPosition.
 */
using Entitas;

public static class DamageableGrid
{
    public static FlatGrid Create(Pool pool)
    {
        return Grid
          .CreateGridForActiveArea(
            pool.GetEntities(CoreMatcher.GridPosition),
            pool.level.instance,
            pool.activeArea,
            GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier
          ).GetTopGrid(CoreMatcher.GridPosition);
    }

    public static FlatGrid Create(Pool pool, GridFillOption fillOptions) {
      return Grid.CreateGridForActiveArea(
        pool.GetEntities(CoreMatcher.GridPosition),
        pool.level.instance,
        pool.activeArea,
        fillOptions
      ).GetTopGrid(CoreMatcher.GridPosition);
    }

    public static FlatGrid CreateDamageNeighboutsGrid(Pool pool) {
      return Grid.CreateGridForActiveArea(
        pool.GetEntities(CoreMatcher.GridPosition),
        pool.level.instance,
        pool.activeArea,
        GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier
      ).GetTopGrid(CoreMatcher.DamagableByNeighbor);
    }
}
