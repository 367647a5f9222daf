/*
 * Builds color blob pieces from the 'o' symbol on the gems layer and writes them back as
 * characters. The color comes from the level's color character or, for '#', from a weighted random
 * pick, and that color id also chooses the blob's drop material.
 */
using Entitas;

public class ColorBlobDefinition : BasePieceDefinition
{
    /// <summary>
    /// Weights passed in by the caller and used only when the color character is '#'.
    /// </summary>
    Weights _colorWeights;

    public ColorBlobDefinition(Weights colorWeigths) : base('o', DefinitionLayer.Gems)
    {
        _colorWeights = colorWeigths;
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.ReplacePieceType(PieceType.ColorBlob);
        entity.isSwappable = true;
        entity.isTrickleable = true;
        entity.isActiveAreaAnchor = true;
        entity.isColorBlob = true;
        entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);
        entity.doesBlockSpawnSupergems = true;
        entity.isCompanionTarget6 = true;
        entity.AddCollectable(CollectableType.ColorBlob);
        entity.isItemLoverHost = true;
        entity.isCageHost = true;
        entity.isCarryableByBandit = true;
        entity.isLevelEditorBanditHost = true;

        var colorId = GetColorFrom(properties);
        entity.ReplaceColorId(colorId);
        // The color id replaces the trailing 0 of the material file name, so color 3 loads
        // mat_pfx_goodrop3.mat.
        entity.AddColorBlobViewControllerInfo(new SimpleColoredViewControllerInfo("assets/assetbundlesources/coregame/colorblob0.prefab", null, "assets/assetbundlesources/coregame/materials/mat_pfx_goodrop0.mat".Replace("mat_pfx_goodrop0.mat", "mat_pfx_goodrop" + colorId + ".mat")));

        entity.ReplaceHealth(GameBoardConverter.CharToInt(properties.health));
        // The or-assignment keeps an isRandomGem flag that was already set, and adds it for '#'
        // cells.
        entity.isRandomGem |= IsRandomColor(properties.color);
    }

    private int GetColorFrom(GemProperties properties)
    {
        int colorId;
        if (IsRandomColor(properties.color))
        {
            // Draws from the shared core game random source, so each random blob advances it once.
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
        var health = GameBoardConverter.IntToChar(entity.health.value);
        var color = GameBoardConverter.IntToChar(entity.colorId.value);
        return new GemProperties(health, color);
    }
}
