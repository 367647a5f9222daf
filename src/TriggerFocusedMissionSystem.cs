/*
 * Runs the focused-mission step of the world map animation sequence. If a mission focus is set and
 * the mission slider has a panel for that mission, a coroutine opens the slider at the panel and
 * goes to its point of interest. It then waits two seconds and any open popups before calling
 * ProcessAnimationState for ShowMissionSlider. In every other case it calls ProcessAnimationState
 * at once. The focus is removed whenever it was present, even while the coroutine is still
 * running.
 */
using System.Collections;
using System.Linq;
using Entitas;
using UnityEngine;
using Alsanor.UnityFramework;

public class TriggerFocusedMissionSystem : AWorldMapAnimationStepSystem
{
    public TriggerFocusedMissionSystem(Pool metaPool) : base(metaPool)
    {
    }

    public override WorldMapAnimationState animationStep => WorldMapAnimationState.TriggerFocusedMission;

    public override void Execute()
    {
        if (metaPool.hasMissionFocus)
        {
            Entity missionEntity = worldPool.GetEntities(WorldMatcher.Mission)
                                            .FirstOrDefault(e => e.mission.id == metaPool.missionFocus.missionId);

            if (missionEntity != null)
            {
                AMissionPanelController panel = worldPool.missionSlider.controller.GetWorldMissionPanelController(missionEntity.mission);

                if (panel != null)
                    Promises.Promise.WithCoroutine<object>(() => PresentFocusedMissionRoutine(panel));
                else
                    ProcessAnimationState();
            }
            else 
            {
                ProcessAnimationState();               
            }
            metaPool.RemoveMissionFocus();
        }
        else {
            ProcessAnimationState();
        }
    }

    IEnumerator PresentFocusedMissionRoutine(AMissionPanelController panelController)
    {
        RectTransform listElementRectTrans = panelController.GetRectTransform();
        float listElementHeight = listElementRectTrans.rect.height;
        var tinySlider = new TinySliderConfiguration(-listElementRectTrans.localPosition.y, listElementHeight);

        worldPool.CreateEntity().AddSliderAction(0, true, tinySlider);

        // The coroutine waits frame by frame until the slider state exists and reports Open. There
        // is no timeout.
        while (!worldPool.hasSliderState || worldPool.sliderState.current != SliderState.Open)
            yield return null;

        panelController.GoToPOI();
        yield return new WaitForSeconds(2f);

        Group uiScreenGroup = metaPool.GetGroup(MetaMatcher.UIScreen);

        // The group is fetched once but its entities are read again each frame, so popups that
        // open after GoToPOI are also waited for.
        while (uiScreenGroup.GetEntities().Any(e => e.uIScreen.instance.isPopup))
            yield return null;

        worldPool.missionSlider.controller.interactable = true;
        ProcessAnimationState(WorldMapAnimationState.ShowMissionSlider);
    }
}
