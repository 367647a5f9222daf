/*
 * At the start of the world map animation flow, this system hides and disables all slider panels
 * while the configured world node is not yet unlocked. It looks up the button-link entity for that
 * node id, and if none matches, nothing changes.
 */
using System.Linq;

public class TutorialHideSliderSystem : AWorldMapAnimationStepSystem
{
    string _hideSliderTillNodeId;
        
    public TutorialHideSliderSystem(Entitas.Pool metaPool, string hideSliderTillNodeId)
        : base(metaPool)
    {
        _hideSliderTillNodeId = hideSliderTillNodeId;
    }

    public override WorldMapAnimationState animationStep
    {
        get { return WorldMapAnimationState.StartWorldMapAnimationFlow; }
    }

    public override void Execute()
    {
        var nodeLinkEntity = worldPool.GetEntities(WorldMatcher.WorldNodeButtonLink).FirstOrDefault(e => e.GetWorldNode().nodeId == _hideSliderTillNodeId);

        if (nodeLinkEntity != null && !nodeLinkEntity.IsUnlockedWorldNode())
        {
            worldPool.CreateEntity().AddSliderCategoryModifier(SliderCategoryModifierComponent.ALL_PANELS, false, false, null);
        }
    }
}
