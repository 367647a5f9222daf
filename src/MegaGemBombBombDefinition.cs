/*
 * Bomb-bomb megagem: it trickles, and it overrides the base health of 1 with 2 because this hook
 * runs after the base setup.
 */
using Entitas;

public class MegaGemBombBombDefinition : BaseMegaGemDefinition
{
    public MegaGemBombBombDefinition() : base() {}

    protected override void AddSuperGemComponents(Entity entity)
    {
        entity.AddMegaGem(MegaGemType.BombBomb);
        entity.isTrickleable = true;
        entity.ReplaceHealth(2);
    }
}
