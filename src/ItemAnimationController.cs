/*
 * Flies a collected mission item from a world position into the mission slider. Setup places the
 * icon over the world point and finds the mission's panel. AnimationRoutine opens the slider at
 * that mission, plays the show clip and waits for the slider to open. It then moves the icon onto
 * the panel's resource icon and adds the item to the meta resources. If the mission is still not
 * fulfilled, it closes the slider again, and it closes the screen at the end.
 */
using Entitas;
using I2.Loc;

using System.Collections;
using DG.Tweening;
using NLog;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class ItemAnimationController : UIScreen
{
    public RectTransform outerContainer;
    public RectTransform innerContainer;
    public Image icon;
    public Animation animation;
    public AnimationClip showItemAnimationClip;
    public AnimationClip moveItemAnimationClip;

    private Pool _worldPool;
    private Pool _metaPool;
    private ResourceType _item;
    private AMissionPanelController _missionPanelController;

    /// <summary>
    /// Seconds for the fly-to-panel move; the move clip is rescaled to last the same time.
    /// </summary>
    private float tweenTime = 0.4f;

    public void Setup(Vector3 worldPosition, ResourceType item, MissionComponent missionComponent)
    {
        _worldPool = Pools.world;
        _metaPool = Pools.meta;
        _missionPanelController = _worldPool.missionSlider.controller.GetWorldMissionPanelController(missionComponent);
        _item = item;

        //unity multiplies since the parent canvas has a scaler defined
        //to revert we divide both by the same amount.
        var parentToCanvasScale = (Screen.height / GetComponent<RectTransform>().rect.height);
        // Example: with a screen 1920 px high and a canvas rect 960 high, the factor is 2, so
        // screen point (400, 800) becomes anchored position (200, 400).
        this.outerContainer.anchoredPosition = Camera.main.WorldToScreenPoint(worldPosition) / parentToCanvasScale;

        //set the icon image
        icon.sprite = item.GetAsset();
    }

    public IEnumerator AnimationRoutine()
    {
        var missionSlider = _worldPool.missionSlider.controller;

        // Marks the mission as active and queues a slider action aimed at the panel's vertical
        // position, so the slider opens on this mission.
        _worldPool.missionSlider.controller.SetMissionActive(_missionPanelController);
        RectTransform listeElementRectTrans = _missionPanelController.GetRectTransform();
        TinySliderConfiguration tinySlider = new TinySliderConfiguration(-listeElementRectTrans.localPosition.y, missionSlider.elementHeight);
        _worldPool.CreateEntity().AddSliderAction(0, true, tinySlider);

        // The category modifier entity is kept until the end of the routine and destroyed just
        // before the screen closes.
        var tabModifierEntity = _worldPool.CreateEntity().AddSliderCategoryModifier(-1, true, false, null);

        animation.Play(showItemAnimationClip.name);
        while (animation.isPlaying)
        {
            yield return null;
        }

        // The icon's target position is read only after the slider reports Open, so the panel has
        // reached its final place.
        while (!(_worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Open))
        {
            yield return null;
        }

        var to = _missionPanelController.GetResourceRequirementPanel(_item).resourceIcon.GetComponent<RectTransform>().position;
        // Speed is clip length over tweenTime, e.g. a 0.8 s clip plays at speed 2 so it ends with
        // the 0.4 s tween.
        animation[moveItemAnimationClip.name].speed = animation[moveItemAnimationClip.name].length / tweenTime;
        animation.Play(moveItemAnimationClip.name);
        innerContainer.DOMoveY(to.y, tweenTime);

        // Only the X tween is awaited; the Y tween has the same duration, so both end together.
        Tweener tween = innerContainer.DOMoveX(to.x, tweenTime).SetEase(Ease.OutBack);
        while (tween != null && tween.IsPlaying())
        {
            yield return null;
        }

        // Even tho the collect animation is finished, it is possible that another animation (like card pop) plays next
        // That's why the resource add modification is moved to the last minute. (So this is why we set it here)
        _metaPool.AddSoundEffect(SoundEffectName.MissionItemAdded);
        _metaPool.AddResourceModification(_item, 1);
        Destroy(outerContainer.gameObject);

        // The slider stays interactable only if this item completed the mission.
        missionSlider.interactable = _missionPanelController.fulfilled;

        if (!_missionPanelController.fulfilled)
        {
            // close
            _worldPool.CreateEntity().AddSliderAction(0, false);
            while (!(_worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Close))
            {
                yield return null;
            }
        }

        _worldPool.DestroyEntity(tabModifierEntity);
        Close();
        yield return true;
    }

    public void Close()
    {
        CloseScreen();
    }
}
