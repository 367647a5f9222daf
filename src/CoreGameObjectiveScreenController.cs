/*
 * Popup that presents a level's objectives, then flies each objective icon into its matching HUD
 * icon. Setup must run first: it sets the title and clones one hidden icon panel per collectable.
 * ShowAnimationRoutine fades the screen in and starts the flights in a stagger. It waits until no
 * HUD icon is animating, then plays the hide clip. ShowObjectivesImmediateRoutine skips the screen
 * and sends the icons one at a time. It waits for each HUD icon to settle, plus 0.1 s, before the
 * next.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CoreGameObjectiveScreenController : UIScreen {
    public Animation animation;

    public AnimationClip showAnimationClip;
    public AnimationClip hideAnimationClip;

    public SimpleImageContainer objectivePanelPrefab;

    public CanvasGroup backgroundCanvasGroup;
    public CanvasGroup objectiveLabelCanvasGroup;

    public TextMeshProUGUI title;

    /// <summary>
    /// Timings in seconds: delay before the first flight, stagger between flights, hold after all
    /// icons land, and flight duration.
    /// </summary>
    public float screenDelay = 0.6f;
    public float objectiveAnimationDelay = 0.2f;
    public float screenWaitingTime = 1f;
    public float tweenTime = 0.5f;
    /// <summary>
    /// Fraction of the HUD icon's width that a flying icon shrinks to.
    /// </summary>
    public float imageScaleInHud = 0.7f;

    Dictionary<CollectableType, SimpleImageContainer> _objectivePanels;

    public override bool isPopup {
        get {
            return true;
        }
    }

    public override void Init() {
        backgroundCanvasGroup.alpha = 0;
        objectiveLabelCanvasGroup.alpha = 0;

        objectivePanelPrefab.gameObject.SetActive(false);
    }

    public void Setup(CollectableType[] collectables, ObjectiveType objective, params BossType[] bosses) {
        _objectivePanels = new Dictionary<CollectableType, SimpleImageContainer>();

        // The title key uses the first boss's name when bosses are given, otherwise the objective
        // type, lowercased after "objective.".
        title.SetText(Localization.GetContent("objective." +
            (bosses.IsNullOrEmptyEnumerable() ? objective.ToString() : bosses.First().ToString()).ToLower()));

        foreach (CollectableType type in collectables) {
            SimpleImageContainer collectablePanel = objectivePanelPrefab.CloneInHierarchy();

            if (type.IsBoss()) {
                LayoutElement layoutElement = collectablePanel.GetComponent<LayoutElement>();
                // Boss panels are made square at twice the template's minimum width.
                layoutElement.minHeight = layoutElement.minWidth = layoutElement.minWidth * 2;
            }
            collectablePanel.image.sprite = type.GetAsset();
            collectablePanel.Deactivate();

            _objectivePanels.Add(type, collectablePanel);
        }
    }

    public IEnumerator ShowObjectivesImmediateRoutine() {
        ObjectiveHUDController hudController = UIScreenLoader.LoadOnTop<CoreGameHUDTopBarController>().objectiveHud;

        Dictionary<CollectableType, CollectablePanel> normalPanels = hudController.GetCollectablePanels();
        Dictionary<CollectableType, BossCollectablePanel> bossPanels = hudController.GetBossCollectablePanels();

        foreach (KeyValuePair<CollectableType, SimpleImageContainer> entry in _objectivePanels) {
            CollectableType collectableType = entry.Key;

            // Each objective type must be in the normal HUD panels or, failing that, in the boss
            // panels, or the boss lookup throws.
            ICollectablePanel collectablePanel =
                normalPanels.ContainsKey(collectableType) ?
                    (ICollectablePanel)normalPanels[collectableType] :
                    (ICollectablePanel)bossPanels[collectableType];

            AnimateObjectivePanel(entry.Value, collectablePanel, collectableType);

            yield return Pools.core.WaitForCondition(() => !collectablePanel.isAnimatingIcon);

            yield return Pools.core.WaitForSeconds(0.1f);
        }
    }

    public IEnumerator ShowAnimationRoutine() {
        objectiveLabelCanvasGroup.DOFade(1, 0.5f);
        backgroundCanvasGroup.DOFade(1, 0.5f);

        yield return new WaitForSeconds(screenDelay);

        ObjectiveHUDController hudController = UIScreenLoader.LoadOnTop<CoreGameHUDTopBarController>().objectiveHud;

        Dictionary<CollectableType, CollectablePanel> normalPanels = hudController.GetCollectablePanels();
        Dictionary<CollectableType, BossCollectablePanel> bossPanels = hudController.GetBossCollectablePanels();

        foreach (KeyValuePair<CollectableType, SimpleImageContainer> entry in _objectivePanels) {
            CollectableType collectableType = entry.Key;

            ICollectablePanel collectablePanel =
                normalPanels.ContainsKey(collectableType) ?
                    (ICollectablePanel)normalPanels[collectableType] :
                    (ICollectablePanel)bossPanels[collectableType];

            AnimateObjectivePanel(entry.Value, collectablePanel, collectableType);

            yield return new WaitForSeconds(objectiveAnimationDelay);
        }

        // Waits for every HUD panel, normal and boss, to stop animating, not only those flown
        // here.
        yield return Pools.core.WaitForCondition(() => normalPanels.Values.Cast<ICollectablePanel>().Concat(bossPanels.Values.Cast<ICollectablePanel>())
            .All(p => !p.isAnimatingIcon));

        yield return new WaitForSeconds(screenWaitingTime);

        animation.clip = hideAnimationClip;
        animation.Play();
        backgroundCanvasGroup.DOFade(0, 0.5f);

        // The routine ends once the hide clip's length has passed, so callers can yield on it to
        // wait for the whole sequence.
        yield return new WaitForSeconds(hideAnimationClip.length);
    }

    void AnimateObjectivePanel(SimpleImageContainer container, ICollectablePanel collectablePanel, CollectableType collectableType) {
        Image hudIcon = collectablePanel.GetIcon();
        Image objectiveIcon = container.image;

        // Scale that makes the icon's width imageScaleInHud of the HUD icon's width: a HUD width
        // of 60, a width of 120 and 0.7 give 0.35.
        Vector2 targetScale = Vector2.one * imageScaleInHud * hudIcon.rectTransform.rect.width / objectiveIcon.rectTransform.rect.width;

        // X and Y are tweened separately, with X on an InSine ease, so the icon follows a curved
        // path. The sound, the hiding of the panel and the showing of the HUD icon happen only
        // after the flight ends.
        Sequence sequence = DOTween.Sequence().
            Append(objectiveIcon.transform.DOMoveY(hudIcon.transform.position.y, tweenTime)).
            Insert(0, objectiveIcon.transform.DOMoveX(hudIcon.transform.position.x, tweenTime).SetEase(Ease.InSine)).
            Insert(0, objectiveIcon.transform.DOScale(targetScale, tweenTime)).
            AppendCallback(() => {
                PlaySound(collectableType);
                container.Deactivate();

                collectablePanel.Show();
            });
    }

    void PlaySound(CollectableType collectableType) {
        Pools.meta.AddSoundEffect(collectableType.GetObjectiveSound());
    }
}
