/*
 * Defines the 'h' super gem that clears a row. It is a line remover tagged false, takes its color
 * from the level's color character, and uses sprites and a material picked by that color.
 */
using Entitas;

public class RowRemoverDefinition : BaseSuperGemDefinition
{
    public RowRemoverDefinition() : base('h')
    {
    }

    protected override void AddSuperGemComponents(Entity entity, GemProperties properties)
    {
        entity.AddSuperGem(SuperGemType.RowRemover);
        entity.AddLineRemover(false);

        // There is no '#' random path here; the character is converted directly.
        var colorId = GameBoardConverter.CharToInt(properties.color);
        entity.ReplaceColorId(colorId);

        entity.ReplaceDestroyAnimation(new SuperGemRowRemoverAnimation(AnimationPhase.Despawn));
        var lineAsset =
            "assets/assetbundlesources/coregame/sprites/supergems/lineremover/supergem-rowa0.png".Replace("supergem-rowa0.png", "supergem-rowa" + colorId + ".png");
        var narrowAsset =
            "assets/assetbundlesources/coregame/sprites/supergems/lineremover/supergem-lineb0.png".Replace("supergem-lineb0.png", "supergem-lineb" + colorId + ".png");

        var petalMaterial = "assets/assetbundlesources/coregame/materials/mat_pfx_petal0.mat".Replace("mat_pfx_petal0.mat", "mat_pfx_petal" + colorId + ".mat");

        entity.AddPieceViewControllerInfo(new LineRemoverViewControllerInfo 
        (
            "assets/assetbundlesources/coregame/gemprefabs/supergems/lineremover/supergemrowremover.prefab",
            lineAsset,
            narrowAsset,
            petalMaterial
        ));
        entity.isGameboardElement = true;
    }
}
