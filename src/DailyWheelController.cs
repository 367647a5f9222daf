/*
 * Runs the daily wheel popup as a small state machine: recharge while waiting, idle when a spin is
 * allowed, spinning, reward, and tutorial on a player's first visit. Init loads the config, sets
 * up the view and wires the buttons. Setup, called by the world-map button, hides the world map
 * and selected HUD screens, starts a watch that closes the popup when server time disappears, and
 * picks the tutorial or normal flow. A spin picks a reward and lets the view stop on it. It then
 * stamps the last and next spin times, tracks the spin, grants the prize, and returns to recharge
 * with a countdown.
 */
using Entitas;
using MoreMountains.NiceVibrations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DailyWheel;

public class DailyWheelController : UIScreen
{
    internal enum State
    {
        recharge,
        idle,
        spinning,
        reward,
        tutorial
    }


    
    /// <summary>
    /// Only idle makes the spin button interactable; see SetState.
    /// </summary>
    private State _state = State.idle;

    /// <summary>
    /// A shared one-second wait reused on every tick of the polling coroutines.
    /// </summary>
    static YieldInstruction DELAY = new WaitForSeconds(1f);
    public Button _closeButton;
    public CompanionType _companion;
    public GameObject _companionContainer;
    public Button _cheatButton;
    private DailyWheelSpinButton _spinButton;
    private CompanionController _companionController;
    private DailyWheelConfig _config;
    private DailyWheelView _wheelView;
    private DailyWheelReward _reward;
    private DailyWheelSpeechbubble _speechBubble;
    private Pool _metaPool;
    /// <summary>
    /// Set only by the tutorial path; it makes End show the second tutorial bubble after the first
    /// spin.
    /// </summary>
    private bool _isFirstTime;
    /// <summary>
    /// Index of the chosen slice, filled by ref from the config or the helper. It is passed to the
    /// view so the wheel stops on it, and coins fly from that slice.
    /// </summary>
    private int _rewardID;
    /// <summary>
    /// GameObjects deactivated by HideWorldmapAndUI, so ShowWorldmapAndUI reactivates only these
    /// and leaves screens that were already hidden alone.
    /// </summary>
    private List<GameObject> _hiddenScreens = new List<GameObject>();

    /// <summary>
    /// Config paths of the HUD screens that are hidden while the wheel is open.
    /// </summary>
    static string[] VISIBLE_UI = new string[] { "Generated/UIScreens/WorldMapHUDButtons",
												"Generated/UIScreens/WorldMapHUDSlider",
												"Generated/UIScreens/WorldMapInput",
                                                "Generated/UIScreens/TimerNodePopup"};


    void Awake()
    {
        _metaPool = Pools.meta;
        _wheelView = GetComponentInChildren<DailyWheelView>();
        _spinButton = GetComponentInChildren<DailyWheelSpinButton>();
        _speechBubble = GetComponentInChildren<DailyWheelSpeechbubble>(true);

        // The cheat button is visible and wired only in cheat mode.
        _cheatButton.gameObject.SetActive(_metaPool.isCheatMode);
        if (_metaPool.isCheatMode)
        {
            _cheatButton.onClick.AddListener(OnCheat);
        }
    }

    void OnCheat()
    {
        if (_metaPool.hasServerTime)
        {
            var localPlayerState = _metaPool.playerStateService.instance.GetPlayerState().GetLocalPlayerState();
            // Moves the next allowed spin to two seconds after the current server time, so the
            // cooldown ends almost at once; this does nothing while server time is unknown.
            localPlayerState.nextDailySpinAt = new System.DateTime(_metaPool.serverTime.time.Ticks).AddSeconds(2);
        }
    }

    void OnDestroy()
    {
        _spinButton.onClick -= OnSpinButton;
    }

    public override void Init()
    {
        _config = ConfigService.GetConfig<DailyWheelConfig>();
        _wheelView.Setup(_config.rewards);
        _speechBubble.gameObject.SetActive(false);
        _closeButton.onClick.AddListener(ClosePopup);
        // Subscribed here and unsubscribed in OnDestroy.
        _spinButton.onClick += OnSpinButton;
        // Starts in recharge with the spin button disabled; Setup then moves to idle or keeps
        // waiting.
        SetState(State.recharge);
        SetupCompanion();
    }

    public void Setup()
    {
        HideWorldmapAndUI();
        StartCoroutine(CheckForConnectivity());
        var localPlayerState = _metaPool.playerStateService.instance.GetPlayerState().GetLocalPlayerState();
        // A last spin of DateTime.MinValue means the player has never spun, which starts the
        // tutorial.
        if (localPlayerState.lastDailySpinAt == DateTime.MinValue)
            StartTutorial();
        else
            StartNormal();
    }

    private void StartNormal()
    {
        // CanSpin needs server time and a next-spin time already passed; otherwise the timer
        // coroutine polls until it does, with the wheel tinted meanwhile.
        if (DailyWheelHelper.CanSpin())
        {
            SetState(State.idle);
        }
        else
        {
            StartCoroutine(SpinDelayTimer());
            _wheelView.TintWheel(true);
            _speechBubble.Show(Localization.generalDailywheelUnavailable, () => { }, 1f);
        }


    }

    private void StartTutorial()
    {
        _isFirstTime = true;
        SetState(State.tutorial);
        // The tutorial reward is taken from config now, so Spin skips the random pick because
        // _reward is already set.
        _reward = _config.GetIntroductionReward(ref _rewardID);
        _spinButton.SetInteractable(false);
        _wheelView.TintWheel(true);
        // Closing the bubble calls HideTutorial, which enables spinning.
        _speechBubble.Show(Localization.tutorialDailywheel1, HideTutorial, .7f);
    }

    private void HideTutorial()
    {
        SetState(State.idle);

    }

    private void SetupCompanion()
    {
        _companionController = CompanionTypeExtensions.LoadCompanionController(_companion);

        if (_companionController != null && _companionContainer != null)
        {
            _companionController.transform.SetParent(_companionContainer.transform);
            _companionController.transform.localPosition = Vector3.zero;
            _companionController.transform.localEulerAngles = Vector3.zero;
            _companionController.transform.localScale = _companionController.coreScaleOverride * Vector3.one;

            _companionController.SetAnimationState(CompanionState.Unlocked);

            var anim = _companionController.gameObject.GetComponentInChildren<SkeletonAnimator>();
            anim.gameObject.layer = LayerMask.NameToLayer("UI");

            var mr = anim.gameObject.GetComponent<Renderer>();
            mr.sortingLayerName = "UI";
        }
        else
        {
            Debug.LogWarning("Couldn't Load Companion in Daily Wheel !");
        }
    }

    /// <summary>
    /// Stores the state and enables the spin button only in idle. On a change from non-interactable
    /// to idle, such as recharge to idle when the timer expires, it also hides the speech bubble,
    /// punches the button and removes the wheel tint. An idle call while the button is already
    /// enabled skips those effects.
    /// </summary>
    private void SetState(State newState)
    {
        _state = newState;

        var wasButtonInteractable = _spinButton.IsInteractable();
        _spinButton.SetInteractable(_state == State.idle);

        if (wasButtonInteractable == false && _state == State.idle)
        {
            _speechBubble.ForcedHide();
            _spinButton.DoPunch(0);
            _wheelView.TintWheel(false);
        }
    }

    private void OnSpinButton()
    {
        if (_state == State.idle)
        {
            // The close button stays locked during the spin and is re-enabled in End after the
            // reward animation.
            _closeButton.interactable = false;
            SetState(State.spinning);
            StartCoroutine(Spin());
        }
        else
        {
            Debug.Log("Can't Spin because state is: " + _state);
        }
    }

    private IEnumerator SpinDelayTimer()
    {
        while (true)
        {

            if (_metaPool.hasServerTime)
            {
                // Refreshes the countdown every second; when CanSpin turns true in any non-idle
                // state, it switches to idle and ends the coroutine.
                _wheelView.SetNextSpinTimer(DailyWheelHelper.GetNextSpinTimestamp() - _metaPool.serverTime.time);
                if (_state != State.idle && DailyWheelHelper.CanSpin())
                {
                    SetState(State.idle);
                    yield break;
                }
            }

            yield return DELAY;

        }
    }

    private IEnumerator CheckForConnectivity()
    {
        while (true)
        {
            // Losing server time at any moment, even mid-spin, closes the popup.
            if (!_metaPool.hasServerTime)
            {
                ClosePopup();
                yield break;
            }

            yield return DELAY;
        }
    }

    private IEnumerator Spin()
    {
        // Null unless the tutorial set it; End clears it so that later spins pick at random.
        if (_reward == null)
        {
            _reward = DailyWheelHelper.GetReward(ref _rewardID);
            if (_reward.type == DailyWheelRewardType.FullLivesRefill)
            {
                var maxLives = _metaPool.playerStateService.instance.GetPlayerState().maxLives;
                // The refill amount becomes the number of missing lives, e.g. a maximum of 5 with
                // 2 lives left gives 3.
                _reward.amount = maxLives - _metaPool.lives.value;
            }
        }

        _wheelView.BeginSpinWheel(_rewardID);
        // Attached after the spin starts; OnSpinEnd removes it, and ClosePopup also removes it.
        _wheelView.onSpinEnd += OnSpinEnd;

        yield return null;
    }

    private void OnSpinEnd()
    {
        _wheelView.onSpinEnd -= OnSpinEnd;
        SetState(State.reward);
        var localPlayerState = _metaPool.playerStateService.instance.GetPlayerState().GetLocalPlayerState();
        var lastSpinAt = localPlayerState.lastDailySpinAt;
        var now = new System.DateTime(_metaPool.serverTime.time.Ticks);
        // The whole seconds since the previous spin, clamped at zero so a clock that moved
        // backwards cannot give a negative value.
        var secondsSinceLastSpin = Mathf.Max(0, (int)(now - lastSpinAt).TotalSeconds);
        localPlayerState.lastDailySpinAt = now;
        // The next spin is allowed recharge_time seconds after this one, counted on server time.
        localPlayerState.nextDailySpinAt = now.AddSeconds(_config.recharge_time);
        localPlayerState.dailySpinAmountTotal++;
        // Runs after the increment, so the tracked spin count includes this spin.
        Track(secondsSinceLastSpin);
        StartCoroutine(End());
    }

    private IEnumerator End()
    {
        // Waits for the whole reward, including bonus entities leaving the pool, before the close
        // button returns.
        yield return StartCoroutine(AnimateReward());

        _closeButton.interactable = true;
        yield return new WaitForSeconds(1f);
        StartCoroutine(SpinDelayTimer());
        _wheelView.TintWheel(true);
        // Recharge is set after the timer starts; the timer only switches to idle once CanSpin is
        // true, which it is not right after a spin.
        SetState(State.recharge);
        _reward = null;

        yield return new WaitForSeconds(2);
        if (_isFirstTime)
        {
            // Only after the tutorial spin does a second explanation bubble appear, two seconds
            // later.
            _speechBubble.Show(Localization.tutorialDailywheel2, () => { }, 0);
        }
    }

    private IEnumerator AnimateReward()
    {
        yield return StartCoroutine(_wheelView.AnimateReward());

        // play companion has reward animation
        _companionController.SetAnimationState(CompanionState.DialogHappy);

        // Coins are granted at once; the bonus types wait until their entity leaves the pool.
        switch (_reward.type)
        {
            case DailyWheelRewardType.Coins:
                RewardCoins();
                break;
            case DailyWheelRewardType.UnlimitedLives:
                yield return StartCoroutine(RewardUnlimitedLives());
                break;
            case DailyWheelRewardType.FullLivesRefill:
                yield return StartCoroutine(RewardLivesRefill());
                break;
            case DailyWheelRewardType.ExtraMove:
                yield return StartCoroutine(RewardExtraMove());
                break;
        }

        yield return null;
    }


    private void RewardCoins()
    {
        if (_reward.type == DailyWheelRewardType.Coins)
        {
            // Currency is added first, then a flying-coin animation starts from the winning
            // slice's screen position.
            _metaPool.AddResource(ResourceType.Currency, (int)_reward.amount, true);
            var resourceAnimationController = UIScreenLoader.Load<ResourceAnimationController>(ResourceAnimation, UIScreenOptions.Default, 0);
            var cam = Pools.meta.uIRoot.camera;
            var pos = RectTransformUtility.WorldToScreenPoint(cam, _wheelView.GetRewardWorldPosition(_rewardID));

            resourceAnimationController.Animate(ResourceType.Currency, pos, AnimationDurations.instance.spendResourceDuration, false);
            resourceAnimationController.BlockRaycasts = true;
        }
    }

    private IEnumerator RewardUnlimitedLives()
    {
        // Creates a bonus entity with a GrantBonus action and waits each frame until that entity
        // is removed from the pool; only then are the unlimited lives added.
        var bonusEntity = _metaPool.CreateEntity().AddBonus(BonusType.UnlimitedLives, _reward.amount);
        bonusEntity.AddBonusAction(BonusActionType.GrantBonus);

        while (_metaPool.HasEntity(bonusEntity))
        {
            yield return null;
        }
        _metaPool.AddUnlimitedLives(_reward.amount);
    }

    private IEnumerator RewardLivesRefill()
    {
        var bonusEntity = _metaPool.CreateEntity().AddBonus(BonusType.Lives, _reward.amount);
        bonusEntity.AddBonusAction(BonusActionType.GrantBonus);

        while (_metaPool.HasEntity(bonusEntity))
        {
            yield return null;
        }
        _metaPool.AddLivesDelta((int)_reward.amount);
    }

    private IEnumerator RewardExtraMove()
    {
        // Extra moves are granted only through the bonus entity; nothing is added after it is
        // removed.
        var bonusEntity = _metaPool.CreateEntity().AddBonus(BonusType.ExtraMoves, _reward.amount);
        bonusEntity.AddBonusAction(BonusActionType.GrantBonus);

        while (_metaPool.HasEntity(bonusEntity))
        {
            yield return null;
        }
    }

    void ClosePopup()
    {
        // Unsubscribing first keeps a spin in progress from running OnSpinEnd after closing.
        // KillAll stops every DOTween tween, not only this popup's.
        _wheelView.onSpinEnd -= OnSpinEnd;
        DOTween.KillAll();
        CloseScreen();
        onClose(); 
        _metaPool.sceneLoader.instance.ShowWorldmap();
        // Reactivates the HUD screens hidden by Setup.
        ShowWorldmapAndUI();
    }

    void Track(int secondsSinceLastSpin)
    {
        PlayerState playerState = _metaPool.playerStateService.instance.GetPlayerState();
	    var localPlayerState = playerState.GetLocalPlayerState();

        var trackData = new Dictionary<string, object>();
        float rewardAmount = (float)_reward.amount;

        // The tracking keys hold the total spin count, the seconds since the last spin, the reward
        // type code from GetTrackingReward, and the reward amount.
        trackData["spins"] = localPlayerState.dailySpinAmountTotal;
        trackData["tpass"] = secondsSinceLastSpin;
        trackData["rwdt"] = GetTrackingReward();
        trackData["rwda"] = rewardAmount;

        Alsanor.Tracking.Tracking.Track("spinner", trackData);
    }

    string GetTrackingReward()
    {
        switch (_reward.type)
        {
            case DailyWheelRewardType.Coins:
                return "coins";
            case DailyWheelRewardType.ExtraMove:
                return "emove";
            case DailyWheelRewardType.FullLivesRefill:
                return "liferefill";
            case DailyWheelRewardType.UnlimitedLives:
                return "ulives";
            default:
                // Reward types not listed send an empty string.
                return string.Empty;
        }
    }

    void HideWorldmapAndUI()
    {
        _metaPool.sceneLoader.instance.HideWorldmap();

        var uiScreenEntities = _metaPool.GetEntities(MetaMatcher.UIScreenConfiguration);

        foreach (var uiScreenEntity in uiScreenEntities)
        {
            // Only screens that exist, are active, and have a path in VISIBLE_UI are hidden and
            // remembered.
            if (uiScreenEntity.uIScreen.instance != null && uiScreenEntity.uIScreen.instance.gameObject.activeSelf &&
                VISIBLE_UI.Contains(uiScreenEntity.uIScreenConfiguration.path))
            {
                uiScreenEntity.uIScreen.instance.gameObject.SetActive(false);
                _hiddenScreens.Add(uiScreenEntity.uIScreen.instance.gameObject);
            }
        }
    }

    void ShowWorldmapAndUI()
    {
        var uiScreenEntities = _metaPool.GetEntities(MetaMatcher.UIScreenConfiguration);

        foreach (var uiScreenEntity in uiScreenEntities)
        {
            if (uiScreenEntity.uIScreen.instance != null && _hiddenScreens.Contains(uiScreenEntity.uIScreen.instance.gameObject))
                uiScreenEntity.uIScreen.instance.gameObject.SetActive(true);
        }
        // Clearing lets the next Setup record a fresh set.
        _hiddenScreens.Clear();
    }

}
