/*
 * Turns an 'e' cell on its own layer into a mob that tracks super gems in a SuperGemsCollected
 * list, can be carried by a bandit or caged, and counts as a collectable. Its health is saved back
 * as a character.
 */
using System.Collections.Generic;
using Entitas;

public class SuperGemEaterDefinition : BasePieceDefinition
{
    public SuperGemEaterDefinition() : base('e', DefinitionLayer.SuperGemEater)
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceType(PieceType.SuperGemEater);
        // A blank health character sets the starting health to 1.
        int startingHealth = properties.health != ' ' ? GameBoardConverter.CharToInt(properties.health) : 1;
        entity.AddHealth(startingHealth);
        entity.isCarryableByBandit = true;
        entity.isItemLoverHost = true;
        entity.AddCollectable(CollectableType.SuperGemEater);

        // Mobs
        entity.isMobs = true;
        entity.isDamagableByNeighbor = true;

        // SuperGem Eater specifics
        entity.AddSuperGemEater(2);
        entity.isCageHost = true;
        // The list starts empty with room for 2 entries, the same 2 passed to AddSuperGemEater.
        entity.AddSuperGemsCollected(new List<SuperGemType>(2), false, -1, 2);
        entity.isCompanionTarget7 = true;
        entity.isSuperGemEaterViewControllerInfo = true;
        entity.isActiveAreaAnchor = true;
        // It uses the gems grid priority rather than one of its own.
        entity.ReplaceGridLayerPriority((int)GridLayerPriority.Gems);
        entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);

        entity.isLevelEditorBanditHost = true;
    }

    public override GemProperties GetProperties(Entity entity)
    {
        var health = GameBoardConverter.IntToChar(entity.health.value);
        return new GemProperties(health, ' ');
    }
}
