/*
 * The popup the world map opens after a won level: the stars the score earned, appearing one after
 * another with their hurrah, a panel for each reward, and the level's companion. The continue
 * button, the background and the back button close it. The reward-screen tutorial switches these
 * clicks off while it runs, sends the companion down to its dialog and moves the panel of the item
 * reward (the first habitat or world exit item, as the tutorial picks it) to the companion's place,
 * which it then highlights.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameResultPopupWonController : UIScreen
{
    static readonly SoundEffectName[] StarSounds =
    {
        SoundEffectName.MasteryLevel1Hurrah,
        SoundEffectName.MasteryLevel2Hurrah,
        SoundEffectName.MasteryLevel3Hurrah
    };

    public GameObject[] stars;
    public CounterPanel rewardPanelPrefab;
    public RectTransform companionContainer;
    public Button continueButton;
    public PointerListenerBehaviour background;

    private readonly Dictionary<ResourceType, CounterPanel> _rewardPanels = new Dictionary<ResourceType, CounterPanel>();
    private CompanionController _companionController;

    public override bool isPopup
    {
        get { return true; }
    }

    public CompanionController CompanionController
    {
        get { return _companionController; }
    }

    public override void Init()
    {
        var gameSession = Pools.meta.gameSession;

        rewardPanelPrefab.gameObject.SetActive(false);
        if (gameSession.rewards != null)
        {
            foreach (var reward in gameSession.rewards.Where(r => r.Value > 0))
            {
                var panel = rewardPanelPrefab.CloneInHierarchy();
                panel.Setup(reward.Key.GetAsset(), reward.Value);
                _rewardPanels[reward.Key] = panel;
            }
        }

        // The level's first companion that helped, else the first one still trapped.
        var companions = (gameSession.companions ?? new CompanionType[0]).Concat(gameSession.trappedCompanions ?? new CompanionType[0]).ToArray();
        if (companions.Length > 0)
        {
            _companionController = companions[0].LoadCompanionController();
            _companionController.transform.SetParent(companionContainer, false);
            _companionController.transform.localPosition = Vector3.zero;
            _companionController.transform.localScale = Vector3.one;
            _companionController.Initialize();
            _companionController.SetAnimationState(CompanionState.Happy);
        }

        foreach (var star in stars)
        {
            star.SetActive(false);
        }
        StartCoroutine(ShowStars(gameSession.level.GetMastery(gameSession.result.score)));

        EnableClickableBehaviours();
    }

    private IEnumerator ShowStars(int mastery)
    {
        var durations = AnimationDurations.instance;
        yield return new WaitForSeconds(durations.popupWonMasteryStartDelay);

        for (int i = 0; i < mastery && i < stars.Length; i++)
        {
            stars[i].SetActive(true);
            if (i < StarSounds.Length)
            {
                Pools.meta.AddSoundEffect(StarSounds[i]);
            }
            yield return new WaitForSeconds(durations.popupWonMasteryStarsInterval);
        }
    }

    public CounterPanel GetRewardPanel(ResourceType resourceType)
    {
        CounterPanel panel;
        return _rewardPanels.TryGetValue(resourceType, out panel) ? panel : null;
    }

    public void MoveItemToCompanionPosition(float duration)
    {
        var itemPanel = _rewardPanels.FirstOrDefault(p => IsHabitatOrWorldExitItem(p.Key)).Value;
        if (itemPanel != null)
        {
            itemPanel.transform.DOMove(companionContainer.position, duration);
        }
    }

    public Vector3 GetCompanionContainerCenter()
    {
        return companionContainer.TransformPoint(companionContainer.rect.center);
    }

    public void EnableClickableBehaviours()
    {
        continueButton.onClick.AddListener(Close);
        onAndroidBackButton += HandleBackButton;
        if (background)
        {
            background.onClick.AddListener(OnBackgroundClick);
        }
    }

    public void DisableClickableBehaviours()
    {
        continueButton.onClick.RemoveListener(Close);
        onAndroidBackButton -= HandleBackButton;
        if (background)
        {
            background.onClick.RemoveListener(OnBackgroundClick);
        }
    }

    private static bool IsHabitatOrWorldExitItem(ResourceType resource)
    {
        var category = resource.GetItemCategory();
        return category == ResourceItemCategory.HabitatItems || category == ResourceItemCategory.WorldExitItems;
    }

    private void OnBackgroundClick(UnityEngine.EventSystems.PointerEventData data)
    {
        Close();
    }

    private void Close()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
        CloseScreen();
    }

    private void HandleBackButton()
    {
        if (IsBackButtonReciever())
        {
            Close();
        }
    }
}
