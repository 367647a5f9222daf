/*
 * Shared setup for all megagem definitions. Each one is registered as '*' on the gem layer and
 * gets the SuperGemEater type, 1 health, layer priority 8 and the megagem view flag. The subclass
 * hook runs after these, so subclasses can override those values.
 */
using Entitas;

public abstract class BaseMegaGemDefinition : BasePieceDefinition
{
    protected BaseMegaGemDefinition()
        : base('*', DefinitionLayer.Gems)
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceType(PieceType.SuperGemEater);
        entity.ReplaceHealth(1);
        entity.ReplaceGridLayerPriority(8);
        entity.isMegaGemViewControllerInfo = true;

        AddSuperGemComponents(entity);
    }

    public override GemProperties GetProperties(Entity entity)
    {
        // Reads colorId, so the entity must already have one.
        return new GemProperties(' ', GameBoardConverter.IntToChar(entity.colorId.value));
    }

    protected abstract void AddSuperGemComponents(Entity megaGemEntity);
}
