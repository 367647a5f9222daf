/*
 * Shows a popup for the selected habitat node. It displays the habitat's name, a description
 * chosen by upgrade level, and one panel per upgrade level. It also shows either the cost of the
 * next upgrade or a countdown with a paid skip. Init looks up the habitat entity for the world
 * pool's selected node and closes the popup at once if there is none. Otherwise Setup draws the
 * current state and watches the state group, so SetState redraws when this entity is reported
 * there. Pressing upgrade moves the node to Finishing, and the close button moves a Finishing node
 * back to Unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HabitatPopupController : UIScreen
{
    public override bool isPopup => true;

    public Button closeButton;
    public GameObject upgradePanel;
    public GameObject timerPanel;
    public HabitatUpgradePanel[] upgradePanels;
    public ResourceRequirementPanel resourcePanelPrefab;
    public Button upgradeButton;
    public Sprite activeButtonSprite;
    public Sprite inactiveButtonSprite;
    public Button showMeButton;

    public TimerText timerText;
    public Button skipTimerButton;

    public TextMeshProUGUI habitatTitle;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI upgradeButtonText;
    public TextMeshProUGUI skipCostsText;

    public HighLightMaskRender highLightMaskRender;

    public System.Action onTimerSkipped = () => { };

    #region

    /// <summary>
    /// Node id captured at Init; ClosePopup compares it with the current selection so it only
    /// clears the selection this popup was opened for.
    /// </summary>
    private string _nodeId;

    private Pool _worldPool;
    private Pool _metaPool;

    /// <summary>
    /// Cost panels cloned for the next upgrade, keyed by resource; the currency entry is what
    /// OnResources and the tutorial helper update.
    /// </summary>
    private readonly Dictionary<ResourceType, ResourceRequirementPanel> _resourcePanels = new Dictionary<ResourceType, ResourceRequirementPanel>();

    private Entity _habitatNodeEntity;
    private MetaGameConfig _metaGameConfig;
    /// <summary>
    /// Skip price from the most recent timer tick; SkipTimer spends this value, so it stays zero
    /// until TimerCoroutine has run once.
    /// </summary>
    private int _timerPrice;
    /// <summary>
    /// When set, the price is still recomputed each tick but the skip-cost label keeps whatever
    /// text it already shows.
    /// </summary>
    private bool _skipCostsTextUpdateDisabled;

    #endregion

    public PointerListenerBehaviour Background;

    void Awake()
    {
        // The tutorial arrow starts hidden.
        tutorialArrow.gameObject.SetActive(false);
    }

    public override void Init()
    {
        _worldPool = Pools.world;
        _metaPool = Pools.meta;
        _skipCostsTextUpdateDisabled = false;

        if (_worldPool.hasSelectedWorldNode)
        {
            _metaGameConfig = ConfigService.GetConfig<MetaGameConfig>();
            _nodeId = _worldPool.selectedWorldNode.nodeId;
            // Finds the habitat entity whose node id matches the selection; FirstOrDefault yields
            // null when none matches, which falls through to ClosePopup.
            _habitatNodeEntity = _worldPool.GetGroup(WorldMatcher.HabitatNode).GetEntities().FirstOrDefault(e => e.habitatNode.instance.nodeId == _nodeId);
            if (_habitatNodeEntity != null)
            {
                Setup();
                return;
            }
        }

        ClosePopup();
    }

    private void Setup()
    {
        habitatTitle.SetText(GetHabitatName());

        // The prefab is only a template for SetupCostPanel clones, so it is hidden itself.
        resourcePanelPrefab.gameObject.SetActive(false);

        EnableClickableBehaviours();

        // Draws the initial state before subscribing, because the observer only fires on later
        // reports.
        SetState(_habitatNodeEntity.habitatNodeState.nodeState.current);

        // The handler ignores every entity but this popup's habitat, since the group holds all
        // habitat nodes.
        _worldPool
            .GetGroup(WorldMatcher.HabitatNodeState)
            .AddObserver(this, GroupEventType.OnEntityAdded)
            .OnChange += e => { if (e == _habitatNodeEntity) SetState(e.habitatNodeState.nodeState.current); };

        // Removing before adding keeps a repeated Setup on the same instance from receiving each
        // resource update twice.
        _metaPool.GetGroup(MetaMatcher.Resources).OnEntityAdded -= OnResources;
        _metaPool.GetGroup(MetaMatcher.Resources).OnEntityAdded += OnResources;
    }

    public void EnableClickableBehaviours()
    {
        skipTimerButton.onClick.AddListener(SkipTimer);
        closeButton.onClick.AddListener(Dismiss);
        onAndroidBackButton += HandleBackButton;
        if (Background)
        {
            Background.onClick.AddListener(OnBackgroundClick);
        }
    }

    public void DisableClickableBehaviours()
    {
        skipTimerButton.onClick.RemoveListener(SkipTimer);
        closeButton.onClick.RemoveListener(Dismiss);
        onAndroidBackButton -= HandleBackButton;
        if (Background)
        {
            Background.onClick.RemoveListener(OnBackgroundClick);
        }
    }


    public void ShowBackgroupClickBlocker(bool show)
    {
        // Only the alpha changes, so a hidden background can still receive clicks and close the
        // popup.
        Background.GetComponent<CanvasGroup>().alpha = show ? 1 : 0;
    }


    private void OnBackgroundClick(UnityEngine.EventSystems.PointerEventData obj)
    {
        ClosePopup();
    }

    private void OnResources(Group group, Entity entity, int index, IComponent component)
    {
        // Nothing happens when the next upgrade has no currency cost, because no currency panel
        // was created.
        if (_resourcePanels.ContainsKey(ResourceType.Currency))
        {
            _resourcePanels[ResourceType.Currency].SetCurrentAmount(entity.resources.dict[ResourceType.Currency]);
        }
    }

    public void TutorialRenderCurrencyLabelRed(int amount)
    {
        // Sets the required and current amounts on the currency panel to the same value; it does
        // nothing without a currency cost panel.
        if (_resourcePanels.ContainsKey(ResourceType.Currency))
        {
            _resourcePanels[ResourceType.Currency].SetRequiredAmount(amount);
            _resourcePanels[ResourceType.Currency].SetCurrentAmount(amount);
        }
    }

    private void SetUpgrades(string habitatId, int upgradeLevel, Dictionary<int, HabitatUpgrade> upgradeConfigs)
    {
        for (int i = 0; i < upgradePanels.Length; i++)
        {
            HabitatUpgradePanel upgradePanel = upgradePanels[i];
            // Upgrade configs are keyed from 1, so panel i shows upgrade i+1; at upgradeLevel 1,
            // panel 0 is completed, panel 1 is current and panel 2 is locked.
            HabitatUpgrade upgrade = upgradeConfigs[i + 1];

            bool current = upgradeLevel == i;
            bool completed = upgradeLevel > i;

            // Builds the header sprite path by swapping the template's habitat1_1 part for the
            // habitat id and the 1-based level.
            string spriteAssetName = "assets/assetbundlesources/worldmap/sprites_missions/ui_text_imghabitatupgradeheader_habitat1_1.png".Replace("habitat1_1", $"{habitatId}_{i + 1}");
            Sprite headerSprite = Assets.GetAsset<Sprite>(spriteAssetName);

            upgradePanel.SetUpgrade(upgrade, headerSprite, current, completed);
        }
    }

    private void SetState(TimerNodeState.States stateType)
    {
        // The upgrade panel stays visible in Finishing, which has no case in the switch below, so
        // the cost panels from Unlocked stay on screen.
        upgradePanel.SetActive(stateType == TimerNodeState.States.Unlocked || stateType == TimerNodeState.States.Finishing);
        timerPanel.SetActive(stateType == TimerNodeState.States.TimerRunning);

        int upgradeLevel = _habitatNodeEntity.habitatNodeState.nodeState.upgradeLevel;
        string habitatName = GetHabitatName();

        // Level 0 gets the rebuild text, a level equal to the number of upgrades gets the final
        // text, and any level in between gets the upgrade text.
        string description = upgradeLevel == 0 ? Localization.HabitatpopupRebuildDescriptionWithHabitat(habitatName) :
            upgradeLevel == _habitatNodeEntity.habitatConfig.instance.upgrades.Count ? Localization.HabitatpopupFinalDescriptionWithHabitat(habitatName) :
            Localization.HabitatpopupUpgradeDescriptionWithHabitat(habitatName);
        descriptionText.SetText(description);

        string buttonText = upgradeLevel == 0 ? Localization.habitatpopupButton0 : Localization.habitatpopupButton1;
        upgradeButtonText.SetText(buttonText);

        switch (stateType)
        {
            case TimerNodeState.States.Unlocked:
                ShowUpgradePanel();
                break;
            case TimerNodeState.States.TimerRunning:
                showMeButton.gameObject.SetActive(false);
                // Stopping earlier coroutines first keeps a single countdown running when the
                // state is reported more than once.
                StopAllCoroutines();
                StartCoroutine(TimerCoroutine());
                break;
            case TimerNodeState.States.Finished:
                showMeButton.gameObject.SetActive(false);
                timerText.gameObject.SetActive(false);
                break;
        }

        SetUpgrades(_habitatNodeEntity.habitatNode.instance.habitatId, upgradeLevel, _habitatNodeEntity.habitatConfig.instance.upgrades);
    }

    private void ShowUpgradePanel()
    {
        // Clearing old panels first stops the dictionary Add in SetupCostPanel from meeting a key
        // left over from an earlier Unlocked redraw.
        DestroyExistingCostPanels();

        HabitatUpgrade upgrade = HabitatUpgrade;
        bool maxOut = true;
        bool canUpgrade = _habitatNodeEntity.habitatNode.CanUpgrade(maxOut);
        foreach (KeyValuePair<ResourceType, int> resource in upgrade.costs)
        {
            SetupCostPanel(resource);
        }

        // Exactly one of the two buttons is shown: upgrade when CanUpgrade allows it, otherwise
        // the show-me button.
        Sprite buttonSprite = canUpgrade ? activeButtonSprite : inactiveButtonSprite;
        upgradeButton.image.sprite = buttonSprite;
        upgradeButton.interactable = canUpgrade;
        upgradeButton.gameObject.SetActive(canUpgrade);
        showMeButton.gameObject.SetActive(!canUpgrade);

        SetupUpgradeButtonListener(upgrade);
        // Remove-then-add keeps one handler however often this panel is redrawn.
        showMeButton.onClick.RemoveListener(OnShowMeButtonClicked);
        showMeButton.onClick.AddListener(OnShowMeButtonClicked);

        ShowTimer(upgrade.duration);
    }

    private void SetupCostPanel(KeyValuePair<ResourceType, int> resource)
    {
        // Each cost gets its own clone of the template; currency costs hide the owned amount.
        ResourceRequirementPanel resourcePanel = resourcePanelPrefab.CloneInHierarchy(true);
        resourcePanel.showCurrentAmount = !resource.Key.IsCurrencyResource();
        resourcePanel.SetupResource(resource.Key.GetAsset(), resource.Value);
        int amount = _metaPool.GetResource(resource.Key, true);
        resourcePanel.SetCurrentAmount(amount);
        _resourcePanels.Add(resource.Key, resourcePanel);
    }

    private void SetupUpgradeButtonListener(HabitatUpgrade upgrade)
    {
        // All earlier handlers are dropped, so each click triggers one Upgrade call.
        upgradeButton.onClick.RemoveAllListeners();
        upgradeButton.onClick.AddListener(() =>
        {
            Upgrade();
        });
    }

    private void OnShowMeButtonClicked()
    {
        // Closes without the close sound, because the button click sound plays next.
        ClosePopup(false);
        _metaPool.AddSoundEffect(SoundEffectName.UIGenericButton);
        ButtonHelper.HandleShowMeButtonClicked(_worldPool, _metaPool, HabitatUpgrade.costs);
    }

    /// <summary>
    /// Returns the config for the level after the current one; at level 0 that is key 1.
    /// </summary>
    private HabitatUpgrade HabitatUpgrade
    {
        get
        {
            Habitat config = _habitatNodeEntity.habitatConfig.instance;
            int currentLevel = _habitatNodeEntity.habitatNodeState.nodeState.upgradeLevel;
            HabitatUpgrade upgrade = config.upgrades[currentLevel + 1];
            return upgrade;
        }
    }

    private void ShowTimer(int duration)
    {
        timerText.gameObject.SetActive(true);
        timerText.timer = System.TimeSpan.FromSeconds(duration);
    }

    private void DestroyExistingCostPanels()
    {
        foreach (KeyValuePair<ResourceType, ResourceRequirementPanel> panel in _resourcePanels)
        {
            Destroy(panel.Value.gameObject);
        }

        _resourcePanels.Clear();
    }

    private void Upgrade()
    {
        // Only changes the node state; the group observer then redraws the popup through SetState.
        _habitatNodeEntity.UpdateHabitatState(TimerNodeState.States.Finishing);
    }

    private string NodeTrackingId()
    {
        // Tracking id is node id plus level, e.g. node "n3" at level 2 gives "n3_2".
        return $"{_habitatNodeEntity.habitatNode.instance.nodeId}_{_habitatNodeEntity.habitatNodeState.nodeState.upgradeLevel}";
    }

    public void DisableSkipCostsTextUpdate(bool disable)
    {
        _skipCostsTextUpdateDisabled = disable;
    }

    public void UpgradeForFree()
    {
        Upgrade();
    }

    /// <summary>
    /// Finishes the timer without spending currency. It sets the state to Finished with the
    /// completion time set to now, and attaches the prior state only while the replace is applied.
    /// Then it closes straight away.
    /// </summary>
    public void SkipTimerForFree()
    {
        // Clearing the skip listeners stops a further skip click after the skip has been applied.
        skipTimerButton.onClick.RemoveAllListeners();
        HabitatNodeState state = _habitatNodeEntity.habitatNodeState.nodeState;
        _habitatNodeEntity.AddPreviousHabitatNodeState(state);
        state.current = TimerNodeState.States.Finished;
        state.completeTime = TimeService.UtcNow;
        _habitatNodeEntity.ReplaceHabitatNodeState(state);
        _habitatNodeEntity.RemovePreviousHabitatNodeState();
        ClosePopup();
        onTimerSkipped();
    }

    private void SkipTimer()
    {
        HabitatNodeState state = _habitatNodeEntity.habitatNodeState.nodeState;
        System.TimeSpan timeLeft = state.completeTime - TimeService.UtcNow;
        // Passes the price from the latest tick and the remaining whole seconds. The first
        // callback opens the shop, and the second applies the skip.
        _metaPool.SpendCurrency(_timerPrice, Tracker.HCT.SkipTimer, "habitat", (int)timeLeft.TotalSeconds, NodeTrackingId(), false, () =>
        {
            UIScreenShop.Open("habitat", Tracker.HCT.SkipTimer, NodeTrackingId());
        }, () =>
        {
            skipTimerButton.onClick.RemoveAllListeners();
            // The prior state is attached before the replace so it is present while the new state
            // is applied; it is removed only after the coin animation ends.
            _habitatNodeEntity.AddPreviousHabitatNodeState(state);
            state.completeTime = TimeService.UtcNow;
            _metaPool.AddSoundEffect(SoundEffectName.PurchaseSpendCoins);
            _habitatNodeEntity.ReplaceHabitatNodeState(state);

            ResourceAnimationController resourceAnimationController = UIScreenLoader.Load<ResourceAnimationController>(ResourceAnimation);
            Camera cam = Pools.meta.uIRoot.camera;
            // The spend animation starts at the skip button's screen position, converted through
            // the UI camera.
            Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(cam, skipTimerButton.transform.position);
            resourceAnimationController.Animate(ResourceType.Currency, screenPoint, AnimationDurations.instance.spendResourceDuration, true);
            resourceAnimationController.BlockRaycasts = true;
            // The popup closes only when the coin animation finishes, and the raycast block stops
            // clicks on it until then.
            resourceAnimationController.onAnimationComplete += () =>
            {
                _habitatNodeEntity.RemovePreviousHabitatNodeState();
                ClosePopup();
            };
            onTimerSkipped();
        });
    }

    private void UpdateSkipCosts(int timeLeft)
    {
        // Price comes from the meta config for the remaining seconds; a price of zero hides the
        // skip button.
        _timerPrice = _metaGameConfig.GetTimerPrice(timeLeft);

        if (!_skipCostsTextUpdateDisabled)
        {
            skipCostsText.SetText(_timerPrice.ToString());
        }

        skipTimerButton.gameObject.SetActive(_timerPrice > 0);
    }

    private IEnumerator TimerCoroutine()
    {
        // One WaitForSeconds is reused for every tick rather than allocated each second.
        WaitForSeconds delay = new WaitForSeconds(1);
        timerText.gameObject.SetActive(true);
        HabitatNodeStateComponent stateComponent = _habitatNodeEntity.habitatNodeState;
        System.TimeSpan timeLeft = stateComponent.nodeState.completeTime - TimeService.UtcNow;
        // Each tick updates the price and label, then waits a second and re-reads completeTime. If
        // completeTime moves to now, the loop ends on the next check, and the last tick's price
        // and label stay as they were.
        while (timeLeft.TotalSeconds > 0)
        {
            UpdateSkipCosts((int)timeLeft.TotalSeconds);
            timerText.timer = timeLeft;
            yield return delay;
            timeLeft = stateComponent.nodeState.completeTime - TimeService.UtcNow;
        }
        yield return true;
    }

    private void Dismiss()
    {
        // Leaving through the close button undoes a pressed but unfinished upgrade by returning
        // the node to Unlocked.
        if (_habitatNodeEntity.habitatNodeState.nodeState.current == TimerNodeState.States.Finishing)
        {
            _habitatNodeEntity.UpdateHabitatState(TimerNodeState.States.Unlocked);
        }

        ClosePopup();
    }

    private void ClosePopup(bool playSoundEffect = true)
    {
        if (playSoundEffect)
        {
            _metaPool.AddSoundEffect(SoundEffectName.UIPopupClose);
        }

        // The selection is cleared only if it still points at this popup's node, so a node
        // selected meanwhile stays selected.
        if (_worldPool.hasSelectedWorldNode && _worldPool.selectedWorldNode.nodeId == _nodeId)
        {
            _worldPool.RemoveSelectedWorldNode();
        }

        CloseScreen();
    }

    private string GetHabitatName()
    {
        return Localization.GetContent("habitat.name." + _habitatNodeEntity.habitatNode.instance.habitatId);
    }

    public RectTransform tutorialRewardsRect;
    public RectTransform tutorialLivesRect;
    public RectTransform tutorialUpgradeButtonRect;
    public RectTransform tutorialUpgradeResourcesRect;
    public RectTransform tutorialArrow;

    private void HandleBackButton()
    {
        if (!IsBackButtonReciever())
        {
            return;
        }

        // Unsubscribes before closing so a second back press cannot close the screen again.
        onAndroidBackButton -= HandleBackButton;
        ClosePopup();
    }
}
