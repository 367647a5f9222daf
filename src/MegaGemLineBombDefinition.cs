/*
 * Line-bomb megagem, adding only its MegaGem type to the base setup.
 */
using Entitas;

public class MegaGemLineBombDefinition : BaseMegaGemDefinition
{
    public MegaGemLineBombDefinition() : base() {}

    protected override void AddSuperGemComponents(Entity entity)
    {
        entity.AddMegaGem(MegaGemType.LineBomb);
    }
}
