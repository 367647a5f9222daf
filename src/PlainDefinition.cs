/*
 * Defines the '_' cell on the gems layer as a plain tile with no background of its own. It is
 * immune to both oil puddle and cover, and has no health or color to save.
 */
using Entitas;

public class PlainDefinition : BasePieceDefinition
{
    public PlainDefinition() : base('_', DefinitionLayer.Gems)
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceType(PieceType.Plain);
        entity.isPlain = true;
        entity.hasNoBackground = true;
        entity.hasBackgroundFillContiguous = true;
        entity.isGameboardElement = true;
        entity.AddImmuneToOil(OilImmunity.ImmuneToPuddleAndCover);
    }

    public override GemProperties GetProperties(Entity entity)
    {
        return new GemProperties(' ', ' ');
    }
}
