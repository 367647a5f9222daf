/*
 * Line-color megagem; the color given at construction becomes the entity's ColorId, which the base
 * GetProperties reads.
 */
using Entitas;

public class MegaGemLineColorDefinition : BaseMegaGemDefinition
{
    private int _color;

    public MegaGemLineColorDefinition(int color) : base()
    {
        _color = color;
    }

    protected override void AddSuperGemComponents(Entity entity)
    {
        entity.AddMegaGem(MegaGemType.LineColor);
        entity.ReplaceColorId(_color);
    }
}
