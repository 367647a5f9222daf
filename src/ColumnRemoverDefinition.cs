/*
 * Defines the 'v' super gem that clears a column. It is tagged as a line remover with true, takes
 * its color from the level's color character, and is drawn with sprites and a material chosen by
 * that color.
 */
using Entitas;

public class ColumnRemoverDefinition : BaseSuperGemDefinition
{
    public ColumnRemoverDefinition() : base('v')
    {
    }

    protected override void AddSuperGemComponents(Entity entity, GemProperties properties)
    {
        entity.AddSuperGem(SuperGemType.ColumnRemover);
        entity.AddLineRemover(true);

        // There is no '#' random path here; the color character is converted directly.
        var colorId = GameBoardConverter.CharToInt(properties.color);
        entity.ReplaceColorId(colorId);

        entity.isGameboardElement = true;
        entity.ReplaceDestroyAnimation(new SuperGemColumnRemoverAnimation(AnimationPhase.Despawn));
        // Each asset name ends in 0, which is swapped for the color id; for example, color 2 gives
        // supergem-columna2.png, supergem-lineb2.png and mat_pfx_petal2.mat.
        var lineAsset =
            "assets/assetbundlesources/coregame/sprites/supergems/lineremover/supergem-columna0.png".Replace("supergem-columna0.png", "supergem-columna" + colorId + ".png");
        var narrowAsset =
            "assets/assetbundlesources/coregame/sprites/supergems/lineremover/supergem-lineb0.png".Replace("supergem-lineb0.png", "supergem-lineb" + colorId + ".png");

        var petalMaterial = "assets/assetbundlesources/coregame/materials/mat_pfx_petal0.mat".Replace("mat_pfx_petal0.mat", "mat_pfx_petal" + colorId + ".mat");

        entity.AddPieceViewControllerInfo(new LineRemoverViewControllerInfo 
        (
            "assets/assetbundlesources/coregame/gemprefabs/supergems/lineremover/supergemcolumnremover.prefab",
            lineAsset,
            narrowAsset,
            petalMaterial
        ));
    }
}
