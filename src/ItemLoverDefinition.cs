/*
 * Turns an 'l' cell on the item lovers layer into an item lover mob that follows, can be carried
 * by a bandit and counts as a collectable. Its health is written back as a character and its color
 * as a blank.
 */
using Entitas;

public class ItemLoverDefinition : BasePieceDefinition
{
    public ItemLoverDefinition() : base('l', DefinitionLayer.ItemLovers)
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceType(PieceType.ItemLover);
        // A blank health character sets the starting health to 1.
        int startingHealth = properties.health != ' ' ? GameBoardConverter.CharToInt(properties.health) : 1;
        entity.AddHealth(startingHealth);
        entity.isCarryableByBandit = true;
        entity.AddCollectable(CollectableType.ItemLover);

        //Mobs
        entity.isMobs = true;
        entity.isDamagableByNeighbor = true;

        //ItemLover Specifics
        entity.isItemLover = true;
        entity.isFollower = true;
        entity.isCompanionTarget3 = true;
        entity.isItemLoverViewControllerInfo = true;
        entity.isActiveAreaAnchor = true;

        entity.ReplaceGridLayerPriority((int)GridLayerPriority.Itemlover);

        entity.isLevelEditorBanditHost = true;
        entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);
    }

    public override GemProperties GetProperties(Entity entity)
    {
        var health = GameBoardConverter.IntToChar(entity.health.value);
        // Item lovers have no color, so a blank fills that slot.
        return new GemProperties(health, ' ');
    }
}
