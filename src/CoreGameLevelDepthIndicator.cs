/*
 * Shows level progress as a vertical bar with a filled part, a highlighted current step and a
 * pointer. It has two modes, and Init must run before either of them. InitForRooms splits the bar
 * into one step per room and moves it as the current room changes. InitForDigging derives the step
 * count from how much of the level's rows the active area covers, and moves the bar as the area's
 * offset changes. Both modes set _steps before calling SetProgress, which divides by it. On game
 * over, the bar slides aside.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class CoreGameLevelDepthIndicator : UIScreen {
    public override bool removeOnSceneSwitch { get { return true; } }

    [SerializeField] Image fill;
    [SerializeField] Image highlight;
    [SerializeField] Transform pointer;
    [SerializeField] Image stepsDivider;
    [SerializeField] Image bottomArrow;

    /// <summary>
    /// Number of equal bands the bar is divided into; it may be fractional in digging mode.
    /// </summary>
    float _steps;
    float _fillHeight;
    float _fillHeightHalf;
    bool _isDigging;
    Pool _corePool;
    /// <summary>
    /// Maps a room divider index to a room index; its key count is the number of steps in rooms
    /// mode.
    /// </summary>
    Dictionary<int, int> _dividerIndexToRoomIndexMap;

    public override void Init() {
        _corePool = Pools.core;
        // The bar's height is the sprite's height; positions are measured down from its top, which
        // is at +half height.
        _fillHeight = fill.sprite.rect.height;
        _fillHeightHalf = fill.sprite.rect.height / 2f;

        stepsDivider.gameObject.SetActive(false);
    }

    public void InitForRooms() {
        _dividerIndexToRoomIndexMap = _corePool.rooms.GetRoomsIndexMap(_corePool.level.instance);
        _isDigging = false;

        RoomIndexChanged(_corePool.rooms);

        RenderStepDividers();
        SetProgress(0, true);

        _corePool.GetGroup(CoreMatcher.Rooms).OnEntityAdded += OnRoomsChanged;
        _corePool.GetGroup(CoreMatcher.LastHurrah).OnEntityAdded += OnGameOver;
    }

    void RoomIndexChanged(RoomsComponent roomsComponent) {
        int steps = _dividerIndexToRoomIndexMap.Keys.Count;
        // Progress is the fraction of steps before the current room: 4 steps and room 1 give 1 ×
        // 0.25 = 0.25.
        int currentRoom = _dividerIndexToRoomIndexMap[roomsComponent.currentDividerIndex];

        _steps = steps;
        float singleStepNormalized = 1f / _steps;
        float progress = currentRoom * singleStepNormalized;

        SetProgress(progress);
    }

    void OnRoomsChanged(Group group, Entity entity, int index, IComponent component) {
        RoomsComponent roomsComponent = component as RoomsComponent;
        RoomIndexChanged(roomsComponent);
    }

    public void InitForDigging() {
        _isDigging = true;

        ActiveAreaChanged(_corePool.activeArea);
        SetProgress(0, true);

        _corePool.GetGroup(CoreMatcher.ActiveArea).OnEntityAdded += OnActiveAreaChanged;
        _corePool.GetGroup(CoreMatcher.GameOver).OnEntityAdded += OnGameOver;
    }

    void OnActiveAreaChanged(Group group, Entity entity, int index, IComponent component) {
        ActiveAreaChanged(component as ActiveAreaComponent);
    }

    void ActiveAreaChanged(ActiveAreaComponent activeAreaComponent) {
        float areaTotalHeight = _corePool.level.instance.rows;
        float areaHeight = activeAreaComponent.height;

        // Example: 40 rows and an area 10 high give 4 steps.
        _steps = areaTotalHeight / areaHeight;

        // Fraction of rows from the top through the bottom of the area; it is inverted below so
        // the fill grows as yOffset shrinks. With 40 rows and height 10, yOffset 30 gives 1 and
        // SetProgress(0), while yOffset 0 gives 0.25 and SetProgress(0.75).
        float progress = (activeAreaComponent.yOffset + areaHeight) / _corePool.level.instance.rows;

        SetProgress(1 - progress);
    }

    /// <summary>
    /// Places steps−1 copies of the divider template at each step boundary, going down from the
    /// top: with 4 steps, at 0.25, 0.5 and 0.75 of the height.
    /// </summary>
    void RenderStepDividers() {
        float singleStepNormalized = 1f / _steps;
        for (int i = 1; i < _steps; i++) {
            Image divider = stepsDivider.CloneInHierarchy();
            float percentageProgress = i * singleStepNormalized;
            Vector3 localPosition = new Vector3(stepsDivider.transform.localPosition.x,
                _fillHeightHalf - percentageProgress * _fillHeight);
            divider.transform.localPosition = localPosition;
        }
    }

    /// <summary>
    /// The fill shows progress, and the highlight reaches one step further to mark the current
    /// band. In rooms mode, the pointer sits mid-band and 24 units lower. In digging mode, it sits
    /// at the band's far edge. Example: 4 steps and progress 0.25 give fill 0.25, highlight 0.5,
    /// and a rooms-mode pointer at 0.375 of the height.
    /// </summary>
    void SetProgress(float progress, bool animated = true) {
        float singleStepNormalized = 1f / _steps;
        float normalizedProgress = progress + singleStepNormalized / 2;
        float lowestIndicator = progress;
        float higherIndicator = progress + singleStepNormalized;
        float animationProgress = !_isDigging ? normalizedProgress : higherIndicator;

        Vector3 pointerLocalPosition = new Vector3(pointer.localPosition.x, _fillHeightHalf - animationProgress * _fillHeight);
        pointerLocalPosition.y -= !_isDigging ? 24 : 0;

        if (animated) {
            float duration = AnimationDurations.instance.diggingIndicatorSpeed;
            fill.DOFillAmount(lowestIndicator, duration).SetEase(CameraAnimation.CameraEase);
            highlight.DOFillAmount(higherIndicator, duration).SetEase(CameraAnimation.CameraEase).OnComplete(UpdateBottomArrowVisibility);

            pointer.DOLocalMove(pointerLocalPosition, duration).SetEase(CameraAnimation.CameraEase);
        } else {
            fill.fillAmount = lowestIndicator;
            highlight.fillAmount = higherIndicator;
            pointer.localPosition = pointerLocalPosition;
        }
    }

    /// <summary>
    /// Runs when the highlight tween ends; once the active area reaches offset 0, the bottom arrow
    /// fades out after half a second.
    /// </summary>
    void UpdateBottomArrowVisibility() {
        bool isAtTop = _corePool.activeArea.yOffset == 0;
        if (isAtTop) {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(0.5f);
            sequence.Append(bottomArrow.DOFade(0, 0.5f));
            sequence.Play();
        }
    }

    /// <summary>
    /// Disables this component, then after 1.5 s slides the indicator 20 units right over 2 s.
    /// </summary>
    void OnGameOver(Group group, Entity entity, int index, IComponent component) {
        enabled = false;
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(1.5f);
        sequence.Append(gameObject.transform.DOLocalMoveX(gameObject.transform.localPosition.x + 20, 2f));
        sequence.Play();
    }
}
