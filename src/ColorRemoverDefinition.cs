/*
 * Defines the 'c' super gem that removes a color, with its own prefab and despawn animation. It
 * stores no health or color, so its properties are written back as two blanks.
 */
using Entitas;

public class ColorRemoverDefinition : BaseSuperGemDefinition
{
    public ColorRemoverDefinition() : base('c')
    {
    }

    protected override void AddSuperGemComponents(Entity entity, GemProperties properties)
    {
        entity.AddSuperGem(SuperGemType.ColorRemover);
        entity.isColorRemover = true;
        entity.isGameboardElement = true;
        entity.AddPieceViewControllerInfo(new SimplePrefabViewControllerInfo("assets/assetbundlesources/coregame/gemprefabs/supergems/colorremover/supergemcolorremover.prefab"));
        entity.ReplaceDestroyAnimation(new SuperGemColorRemoverAnimation(AnimationPhase.Despawn));
    }

    public override GemProperties GetProperties(Entity entity)
    {
        return new GemProperties(' ', ' ');
    }
}
