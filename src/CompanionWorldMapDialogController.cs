/*
 * World map speech bubble screen that shows a list of text keys one at a time. ShowDialog wires
 * taps, the close button and the Android back button to Continue. DialogRoutine then shows each
 * line with its open animation, a wait for input and its close animation, and finally plays a
 * popup close sound and closes the screen. An empty array closes the screen at once.
 */
using System.Collections;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CompanionWorldMapDialogController : UIScreen
{
    public TextMeshProUGUI textPanel;

    public Animation speechBubbleAnimation;
    public AnimationClip showSpeechBubbleAnimationClip;
    public AnimationClip closeSpeechBubbleAnimationClip;

    public PointerListenerBehaviour pointerListener;
    public Button closeButton;
    bool _waitForInput = false;

    /// <summary>
    /// Always reports open, whatever the screen's actual state.
    /// </summary>
    public override bool IsOpenOrOpening { get { return true; } }

    public void ShowDialog(string[] textkeys)
    {
        pointerListener.onClick.AddListener(delegate(PointerEventData eventData) { Continue();});
        closeButton.onClick.AddListener(Continue);
        this.onAndroidBackButton += this.HandleBackButton;
        StartCoroutine(DialogRoutine(textkeys));
    }

    void Continue()
    {
        _waitForInput = false;
    }

    IEnumerator DialogRoutine(string[] textkeys)
    {
        foreach (var textkey in textkeys)
        {
            yield return StartCoroutine(ShowLine(textkey));
        }

        Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
        CloseScreen();
    }

    IEnumerator ShowLine(string textkey)
    {
        var text = Localization.GetContent(textkey);
        
        Tracker.instance.FunnelTracker().TrackCompanionMapDialog(textkey);
        textPanel.SetText(text);

        yield return StartCoroutine(AnimationRoutine(speechBubbleAnimation, showSpeechBubbleAnimationClip));
        yield return StartCoroutine(WaitForInputRoutine());
        yield return StartCoroutine(AnimationRoutine(speechBubbleAnimation, closeSpeechBubbleAnimationClip));
    }

    IEnumerator WaitForInputRoutine()
    {
        // The flag is set at the start of each wait, so input before that is discarded.
        _waitForInput = true;
        while (_waitForInput)
        {
            yield return null;
        }
    }

    IEnumerator AnimationRoutine(Animation animation, AnimationClip clip)
    {
        animation.clip = clip;
        animation.Play();

        while (animation.isPlaying)
        {
            yield return null;
        }
    }

    void HandleBackButton()
    {
        // Continues only when this screen should take the back button.
        if (this.IsBackButtonReciever())
        {
            this.Continue();
        }
    }
}
