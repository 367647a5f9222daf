/*
 * Shows companion speech in a bubble, driven by the core pool's dialog-line entities. Init
 * subscribes to the adding and removing of dialog lines. Each change stops any running bubble
 * coroutine and starts SetLineRoutine with the localized line, or with an empty string on removal.
 * SetLineRoutine plays the close clip if a line is showing, swaps the text, then shows the bubble
 * with the popup clip. An empty line hides the bubble instead.
 */
using System.Collections;
using Entitas;
using TMPro;
using UnityEngine;

public class CoreGameCompanionBarkController : UIScreen {
    public RectTransform speechBubbleContainer;
    public Animation speechBubbleAnimation;
    public AnimationClip popupAnimationClip;
    public AnimationClip closeAnimationClip;
    public TextMeshProUGUI textPanel;

    string _currentLine = string.Empty;

    public override void Init() {
        Pools.core.GetGroup(CoreMatcher.CompanionDialogLine).OnEntityAdded += UpdateLine;
        Pools.core.GetGroup(CoreMatcher.CompanionDialogLine).OnEntityRemoved += UpdateLine;

        speechBubbleContainer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Projects a world point through the main camera to screen space, then into this canvas's
    /// local space using the UI camera. Only the bubble's y is moved; x and z stay as laid out.
    /// </summary>
    public void SetPosition(Vector3 worldPos) {
        Camera uiCamera = Pools.meta.uIRoot.camera;
        RectTransform canvasRect = GetComponent<RectTransform>();

        Vector3 screenSpaceVector = Camera.main.WorldToScreenPoint(worldPos);
        Vector2 lPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, screenSpaceVector, uiCamera, out lPoint);
        speechBubbleContainer.localPosition = new Vector3(speechBubbleContainer.localPosition.x, lPoint.y, speechBubbleContainer.localPosition.z);
    }

    void UpdateLine(Group group, Entity entity, int index, IComponent component) {
        string line;
        if (entity.hasCompanionDialogLine) {
            line = Localization.GetContent(entity.companionDialogLine.line.textkey);
            // Stopping first means a new line cancels any close or popup animation still running
            // for the previous one.
            StopAllCoroutines();
            StartCoroutine(SetLineRoutine(line));
        } else {
            StopAllCoroutines();
            StartCoroutine(SetLineRoutine(string.Empty));
        }
    }

    IEnumerator SetLineRoutine(string line) {
        // Identical text does nothing, so a repeated line does not replay the animation or the
        // sound.
        if (line == _currentLine) {
            yield break;
        }

        if (!string.IsNullOrEmpty(_currentLine)) {
            yield return StartCoroutine(AnimationRoutine(speechBubbleAnimation, closeAnimationClip));
        }

        textPanel.SetText(line);
        _currentLine = line;

        if (!string.IsNullOrEmpty(_currentLine)) {
            speechBubbleContainer.gameObject.SetActive(true);
            Pools.meta.AddSoundEffect(SoundEffectName.Speechbubble);
            yield return StartCoroutine(AnimationRoutine(speechBubbleAnimation, popupAnimationClip));
        } else {
            speechBubbleContainer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits frame by frame until the legacy Animation component finishes the given clip.
    /// </summary>
    IEnumerator AnimationRoutine(Animation animation, AnimationClip clip) {
        animation.clip = clip;
        animation.Play();

        while (animation.isPlaying) {
            yield return null;
        }
    }
}
