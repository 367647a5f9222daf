/*
 * Line-line megagem, adding only its MegaGem type to the base setup.
 */
using Entitas;

public class MegaGemLineLineDefinition : BaseMegaGemDefinition
{
    public MegaGemLineLineDefinition() : base() {}

    protected override void AddSuperGemComponents(Entity entity)
    {
        entity.AddMegaGem(MegaGemType.LineLine);
    }
}
