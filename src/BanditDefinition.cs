/*
 * Turns a 't' cell on the bandits layer into a bandit entity, and reads its health back out as a
 * level character. The bandit is a mob with health and a collectable type, can host a cage and
 * uses the bandit grid priority.
 */
using Entitas;

public class BanditDefinition : BasePieceDefinition
{
    public BanditDefinition() : base('t', DefinitionLayer.Bandits)
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceType(PieceType.Bandit);
        // A blank health character means the level gave no value, so the bandit starts with 1
        // health.
        int startingHealth = properties.health != ' ' ? GameBoardConverter.CharToInt(properties.health) : 1;
        entity.AddHealth(startingHealth);
        entity.AddCollectable(CollectableType.Bandit);

        //Mobs
        entity.isMobs = true;
        entity.isDamagableByNeighbor = true;
        entity.isCompanionTarget5 = true;

        //Bandit Specifics
        entity.isBandit = true;
        entity.isBanditViewControllerInfo = true;

        entity.isActiveAreaAnchor = true;
        entity.isCageHost = true;

        entity.ReplaceGridLayerPriority((int)GridLayerPriority.Bandit);

        entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);
    }

    public override GemProperties GetProperties(Entity entity)
    {
        var health = GameBoardConverter.IntToChar(entity.health.value);
        return new GemProperties(health, ' ');
    }
}
