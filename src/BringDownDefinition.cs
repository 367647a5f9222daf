/*
 * Builds bring-down pieces under the 'd' symbol on the gem layer. AddComponents adds the growth
 * prefab view and the bring-down destroy animation, then the gameplay components. Those gameplay
 * components sit in AddNonVisualComponents, which can be called on its own without the view.
 */
using Entitas;

public class BringDownDefinition : BasePieceDefinition
{
    public BringDownDefinition()
        : base('d', DefinitionLayer.Gems)
    {
    }

    protected override void AddComponents(Entity entity, GemProperties properties)
    {
        entity.AddPieceViewControllerInfo(new SimplePrefabViewControllerInfo("assets/assetbundlesources/coregame/bringdowngrowth.prefab"));

        entity.ReplaceDestroyAnimation(new BringDownDestroyAnimation());

        AddNonVisualComponents(entity);
    }

    protected void AddNonVisualComponents(Entity entity)
    {
        entity.AddPieceType(PieceType.BringDown);

        // BringDownDispenser counts entities with this BringDown collectable to limit how many are
        // on the board.
        entity.AddCollectable(CollectableType.BringDown);
        entity.isTrickleable = true;
        entity.isCarryableByBandit = true;
        entity.isBringDown = true;
        entity.isSwappable = true;
        entity.isGameboardElement = true;
        entity.isActiveAreaAnchor = true;
        entity.isCageHost = true;
        entity.isLevelEditorBanditHost = true;
        entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);

        entity.ReplaceGridLayerPriority(2);
    }

    public override GemProperties GetProperties(Entity entity)
    {
        return new GemProperties(' ', ' ');
    }
}
