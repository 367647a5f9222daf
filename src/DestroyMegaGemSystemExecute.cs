/*
 * The rest of DestroyMegaGemSystem: a mega gem fires its combination once per phase when it
 * appears or is damaged (SuperGemActivated marks it), and takes a hit so that ApplyDamageSystem
 * destroys it; a bomb-bomb mega gem holds two health and fires again in the next round.
 */
using System.Collections.Generic;
using Entitas;

public partial class DestroyMegaGemSystem
{
    public void Execute(List<Entity> entities)
    {
        foreach (var megaGem in entities)
        {
            if (megaGem.isSuperGemActivated)
            {
                continue;
            }
            megaGem.isSuperGemActivated = true;
            _activator.Activate(GetHandler(megaGem), _pool.AddScoreEvent);
            if (!megaGem.hasDamaged)
            {
                megaGem.DamagedBy(DamagerType.SuperGem);
            }
        }
    }

    private ISupergemHandler GetHandler(Entity megaGem)
    {
        var position = megaGem.gridPosition.position;
        var colorId = megaGem.hasColorId ? megaGem.colorId.value : -1;
        switch (megaGem.megaGem.type)
        {
            case MegaGemType.LineBomb:
                return new LineBombCombinationHandler(_pool, position);
            case MegaGemType.LineColor:
                return new LineColorCombinationHandler(_pool, colorId, position);
            case MegaGemType.BombBomb:
                return new BombCombinationHandler(_pool, position);
            case MegaGemType.BombColor:
                if (megaGem.isSpawnedBySuperGemEater)
                {
                    return new ColorBombEaterCombinationHandler(_pool, position, colorId);
                }
                return new ColorBombCombinationHandler(_pool, colorId, position);
            case MegaGemType.ColorColor:
                return new ColorColorCombinationHandler(_pool, position);
            default:
                return SuperGemHelper.GetCombinationHandler(_pool, megaGem.megaGem.type, position);
        }
    }
}
