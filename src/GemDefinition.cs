/*
 * Builds ordinary gems from the '*' symbol on the gems layer and reads them back as health and
 * color characters. The color is either fixed by the level or, for '#', drawn from the weights
 * given to the constructor. The same color id is passed to the gem's view info.
 */
using Entitas;

public class GemDefinition : BasePieceDefinition
{
    Weights _colorWeights;

    public GemDefinition(Weights colorWeigths) : base('*', DefinitionLayer.Gems)
    {
        _colorWeights = colorWeigths;
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceType(PieceType.Gem);
        entity.isSwappable = true;
        entity.isTrickleable = true;
        entity.isShuffleable = true;
        entity.isGem = true;
        entity.isGameboardElement = true;
        entity.isCompanionGemSpawnHost = true;
        entity.isCarryableByBandit = true;
        entity.isCageHost = true;
        entity.allowsSpawnSupergemInShapedMatch = true;

        var colorId = GetColorFrom(properties);
        entity.ReplaceColorId(colorId);
        entity.AddPieceViewControllerInfo(new GemViewControllerInfo ("assets/assetbundlesources/coregame/gemprefabs/default/gem.prefab", colorId));
        // A gem with no health character gets 1 health, so a blank cell still yields a one-hit
        // gem.
        if (properties.health != ' ')
        {
            entity.ReplaceHealth(GameBoardConverter.CharToInt(properties.health));
        }
        else
        {
            entity.ReplaceHealth(1);
        }

        // Marks gems placed with '#' as random without clearing a flag already set on the entity.
        entity.isRandomGem |= IsRandomColor(properties.color);
    }

    private int GetColorFrom(GemProperties properties)
    {

        int colorId;
        if (IsRandomColor(properties.color))
        {
            var randomFloat = GameRandom.core.RandomFloat();
            colorId = _colorWeights.GetIndex(randomFloat);
        } else 
        {
            colorId = GameBoardConverter.CharToInt(properties.color);
        }

        return colorId;
    }

    public static bool IsRandomColor(char color)
    {
        return color == '#';
    }

    public override GemProperties GetProperties(Entity entity)
    {
        // Writes the current health and color back as characters, so a random gem is saved with
        // its resolved color instead of '#'.
        var health = GameBoardConverter.IntToChar(entity.health.value);
        var color = GameBoardConverter.IntToChar(entity.colorId.value);
        return new GemProperties(health, color);
    }
}
