/*
 * Popup screen that plays a companion dialog line by line. StartDialog picks the default or small
 * speech bubble clips, spawns the companion into its slot and starts DialogRoutine. That routine
 * optionally waits, plays the companion's show animation and optionally draws a highlight mask. It
 * then shows each line in order and finally hides the companion, closing the screen once its
 * animations stop. Each line plays the bubble pop-up, waits for a tap, the close button or Android
 * back, then plays the bubble close; input only clears a flag that WaitForInputRoutine polls every
 * frame.
 */
using System.Collections;
using System.Linq;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CompanionDialogController : UIScreen
{
    public class CompanionDialogDisplayOptions
    {
        /// <summary>
        /// The position of this rect is where the highlight mask focuses, and focusSize is passed
        /// to the mask with it.
        /// </summary>
        public RectTransform canvasfocus;
        public float focusSize;
    }

    public RectTransform companionSlot;
    public TextMeshProUGUI textPanel;
    public Button closeButton;
    public GameObject speechBubbleContainer;

    public Animation companionSlotAnimation;
    public AnimationClip showCompanionAnimationClip;
    public AnimationClip hideCompanionAnimationClip;

    public Animation speechBubbleAnimation;
    public AnimationClip popupAnimationClip;
    public AnimationClip closeAnimationClip;
    public AnimationClip popupAnimationClipSmall;
    public AnimationClip closeAnimationClipSmall;

    /// <summary>
    /// Clips chosen by StartDialog from its Size argument and used for every line.
    /// </summary>
    AnimationClip _popupAnimationClip;
    AnimationClip _closeAnimationClip;

    public PointerListenerBehaviour tapToContinuePanel;

    bool _waitForInput = false;
    CompanionController _companionController;
    CompanionDialog _dialog;
    CompanionDialogDisplayOptions _options;
    /// <summary>
    /// Counts the lines whose close animation has finished; CurrentLineIndex exposes it.
    /// </summary>
    int _dialogLineIndex = 0;

    public int CurrentLineIndex { get { return _dialogLineIndex; } }
    public override bool isPopup { get { return true; } }
    
    public enum Size
    {
        Default,
        Small
    }

    public HighLightMaskRender highLightMaskRender;

    /// <summary>
    /// offset becomes the bottom edge offset of this RectTransform, and the dialog must have at
    /// least one line because First throws on an empty sequence.
    /// </summary>
    public void StartDialog(CompanionDialog dialog, float offset = 0, float delay = 0, Size size = Size.Default, CompanionDialogDisplayOptions options = null)
    {
        _popupAnimationClip = size == Size.Default ? popupAnimationClip : popupAnimationClipSmall;
        _closeAnimationClip = size == Size.Default ? closeAnimationClip : closeAnimationClipSmall;

        _dialog = dialog;
        _options = options;
        var rectTransform = GetComponent<RectTransform>();
        rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, offset);
        _companionController = CreateCompanion(_dialog.companion, companionSlot);
        _companionController.SetAnimationState(_dialog.lines.First().emotion);
        this.onAndroidBackButton += this.HandleBackButton;
        this.EnableClick();
        StartCoroutine(DialogRoutine(delay));
    }

    public void DisableClick()
    {
        // Removes the listeners EnableClick adds and hides the close button, so taps no longer
        // advance lines.
        tapToContinuePanel.onClick.RemoveListener(OnClicked);
        closeButton.onClick.RemoveListener(Next);
        closeButton.gameObject.SetActive(false);
    }

    public void EnableClick()
    {
        tapToContinuePanel.onClick.AddListener(OnClicked);
        closeButton.onClick.AddListener(Next);
        closeButton.gameObject.SetActive(true);
    }

    void OnClicked (PointerEventData obj) {
        Next();
    }

    /// <summary>
    /// Only clears the flag, which matters just while WaitForInputRoutine is waiting because that
    /// routine sets the flag again when it starts.
    /// </summary>
    public void Next()
    {
        _waitForInput = false;
    }

    /// <summary>
    /// Needs StartDialog to have created the companion first.
    /// </summary>
    public void SetSortingLayerName(string layerName) {
        GetComponent<Canvas>().sortingLayerName = layerName;
        _companionController.renderer.sortingLayerName = layerName;
    }

    public void RenderMask(float time, float focusSize, RectTransform rect)
    {
        highLightMaskRender.RenderMask(time, focusSize, rect.position);
    }

    IEnumerator DialogRoutine(float delay)
    {
        // With a positive delay, the companion and the bubble stay hidden for that time.
        if (delay > 0)
        {
            _companionController.gameObject.SetActive(false);
            speechBubbleContainer.SetActive(false);
            yield return new WaitForSeconds(delay);
            _companionController.gameObject.SetActive(true);
            speechBubbleContainer.SetActive(true);
        }

        // Not awaited, so the mask and the first line start while the companion is still animating
        // in.
        StartCoroutine(AnimationRoutine(companionSlotAnimation, showCompanionAnimationClip));

        if (_options != null)
        {
            // The mask tween uses the show clip's length as its time, and lines wait until it
            // stops.
            highLightMaskRender.RenderMask(showCompanionAnimationClip.length, _options.focusSize, _options.canvasfocus.position);
            while (highLightMaskRender.IsTweening())
                yield return null;
        }

        for (int i = 0; i < _dialog.lines.Length; i++)
        {
            
            // Lines run one after another, each starting only after the previous one's close
            // animation.
            yield return StartCoroutine(ShowLine(_dialog.lines[i]));
        }

        if (_options != null)
        {
            highLightMaskRender.RemoveMask(showCompanionAnimationClip.length);
        }

        StartCoroutine(AnimationRoutine(companionSlotAnimation, hideCompanionAnimationClip));
        // Started in the same frame as the hide animation, so it waits for that and for any bubble
        // animation before closing.
        StartCoroutine(CloseScreenWhenDoneRoutine(companionSlotAnimation, speechBubbleAnimation));
    }

    IEnumerator ShowLine(CompanionDialogLine line)
    {
        string textkey = line.textkey;
        Tracker.instance.FunnelTracker().TrackCompanionMapDialog(textkey);
        textPanel.SetText(Localization.GetContent(textkey));
        _companionController.TriggerExclusively(line.emotion);
        Pools.meta.AddSoundEffect(SoundEffectName.Speechbubble);
        yield return StartCoroutine(AnimationRoutine(speechBubbleAnimation, _popupAnimationClip));
        yield return StartCoroutine(WaitForInputRoutine());
        yield return StartCoroutine(AnimationRoutine(speechBubbleAnimation, _closeAnimationClip));
        _dialogLineIndex++;
    }

    IEnumerator WaitForInputRoutine()
    {
        // Set at the start of each wait, so a tap during the pop-up animation is discarded instead
        // of skipping the next wait.
        _waitForInput = true;
        while (_waitForInput)
        {
            yield return null;
        }
    }

    IEnumerator AnimationRoutine(Animation animation, AnimationClip clip)
    {
        // The clip is assigned and played as the default clip, and the routine ends on the first
        // frame isPlaying is false.
        animation.clip = clip;
        animation.Play();

        while (animation.isPlaying)
        {
            yield return null;
        }
    }

    IEnumerator CloseScreenWhenDoneRoutine(params Animation[] animations)
    {
        // Null entries are ignored.
        while (animations.Any(a => a != null && a.isPlaying))
        {
            yield return null;
        }

        CloseScreen();
    }

    CompanionController CreateCompanion(CompanionType companion, RectTransform slot)
    {
        var companionController = companion.LoadCompanionController();
        // Uses Unity's object test, so a missing controller skips the setup and is returned as is.
        if (companionController)
        {
            // Includes inactive children and the root itself, which moves the whole hierarchy onto
            // the UI layer.
            var children = companionController.transform.GetComponentsInChildren<Transform>(true);

            foreach (var child in children)
            {
                child.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            var renderers = companionController.transform.GetComponentsInChildren<Renderer>(true);

            foreach (var r in renderers)
            {
                r.sortingLayerName = "UI-1";
            }

            // Local position, rotation and scale are reset after parenting so the companion sits
            // exactly on the slot.
            companionController.transform.SetParent(slot);
            companionController.transform.localPosition = Vector3.zero;
            companionController.transform.localEulerAngles = Vector3.zero;
            companionController.transform.localScale = Vector3.one;
        }

        return companionController;
    }

    void HandleBackButton()
    {
        // Advances only when this screen is the one that should receive the back button.
        if (this.IsBackButtonReciever())
        {
            this.Next();
        }
    }
}
