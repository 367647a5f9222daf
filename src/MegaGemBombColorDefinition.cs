/*
 * Bomb-color megagem; the color given at construction is written as ColorId, which the base
 * GetProperties reads.
 */
using Entitas;

public class MegaGemBombColorDefinition : BaseMegaGemDefinition
{
    private int _color;

    public MegaGemBombColorDefinition(int color) : base()
    {
        _color = color;
    }

    protected override void AddSuperGemComponents(Entity entity)
    {
        entity.AddMegaGem(MegaGemType.BombColor);
        entity.ReplaceColorId(_color);
    }
}
