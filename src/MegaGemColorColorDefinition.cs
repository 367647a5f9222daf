/*
 * Color-color megagem, adding only its MegaGem type to the base setup.
 */
using Entitas;

public class MegaGemColorColorDefinition : BaseMegaGemDefinition
{
    public MegaGemColorColorDefinition() : base() {}

    protected override void AddSuperGemComponents(Entity entity)
    {
        entity.AddMegaGem(MegaGemType.ColorColor);
    }
}
