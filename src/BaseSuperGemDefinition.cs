/*
 * Gives every super gem the plain-gem behaviour flags and health 1, then lets the subclass add its
 * own parts; GetProperties saves only the color.
 */
using Entitas;

public abstract class BaseSuperGemDefinition : BasePieceDefinition
{
    protected BaseSuperGemDefinition(char symbol) : base( symbol, DefinitionLayer.Gems)
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceType(PieceType.Gem);
        entity.isTrickleable = true;
        entity.isSwappable = true;
        entity.isCarryableByBandit = true;
        entity.isTeleportable = true;
        entity.isSpawnsCompanionGem = true;
        entity.isCageHost = true;
        entity.allowsSpawnSupergemInShapedMatch = true;
        entity.ReplaceHealth(1);
        entity.isSuperGemEaterEatable = true;

        // Called last so a subclass can override shared values, as the bomb does when it raises
        // health to 2.
        AddSuperGemComponents(entity, properties);
    }

    public override GemProperties GetProperties(Entity entity)
    {
        // The health slot stays blank, so reloading reapplies the fixed health.
        return new GemProperties(' ', GameBoardConverter.IntToChar(entity.colorId.value));
    }

    protected abstract void AddSuperGemComponents(Entity entity, GemProperties properties);
}
