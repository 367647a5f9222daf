/*
 * Shows and removes companion speech bubbles in response to entities in the core pool. While
 * enabled it listens for ShowCompanionSpeechLine and HideCompanionSpeechLine entities. A show
 * entity makes the named companion speak its line and is then destroyed, and a hide entity removes
 * the bubble of every companion the panel returns. Bubbles are created from the prefab on first
 * use, one per companion, and are kept in _speechBubbles. Later Speak calls reuse them until
 * ShutUp removes and destroys them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompanionSpeechController : MonoBehaviour
{
    public CompanionSpeechBubbleController speechBubblePrefab;


    private Entitas.Pool _core;
    private Entitas.Group _showSpeechLines;
    private Entitas.Group _hideSpeechLines;
    private CompanionPanelController _companionPanel;

    /// <summary>
    /// Holds at most one bubble per companion. GetSpeechBubble adds entries and ShutUp removes
    /// them.
    /// </summary>
    private Dictionary<CompanionController, CompanionSpeechBubbleController> _speechBubbles;


    // Use this for initialization
    void Start ()
    {
        this._companionPanel = GameObject.FindObjectOfType<CompanionPanelController>();

        this._speechBubbles = new Dictionary<CompanionController, CompanionSpeechBubbleController>();
	}

    void OnEnable()
    {
        // Subscriptions are made here and undone in OnDisable, so the handlers run only while the
        // component is enabled.
        this._core = Pools.core;

        this._showSpeechLines = _core.GetGroup(CoreMatcher.ShowCompanionSpeechLine);
        this._hideSpeechLines = _core.GetGroup(CoreMatcher.HideCompanionSpeechLine);

        this._showSpeechLines.OnEntityAdded += this.HandleShowSpeechEntity;
        this._hideSpeechLines.OnEntityAdded += this.HandleHideSpeechEntity;
    }

    void OnDisable()
    {
        this._showSpeechLines.OnEntityAdded -= this.HandleShowSpeechEntity;
        this._hideSpeechLines.OnEntityAdded -= this.HandleHideSpeechEntity;
    }
	
	void HandleShowSpeechEntity(Entitas.Group group, Entitas.Entity entity, int index, Entitas.IComponent component)
    {
        CompanionType speaker = entity.showCompanionSpeechLine.speaker;
        CompanionDialogLine dialogLine = entity.showCompanionSpeechLine.dialogLine;

        CompanionController companion = null;
        // If the panel has no controller for this speaker, no bubble appears, but the entity is
        // still destroyed below.
        companion = this.GetCompanionController(speaker);

        if(companion != null)
        {
            Speak(companion, dialogLine.textkey);
        }

        // Destroying the entity consumes the request, so each show line is handled once.
        this._core.DestroyEntity(entity);
	}

    public void Speak(CompanionController companion, string text)
    {
        RectTransform uiCanvas = Pools.meta.uIRoot.rectTransform;
        Camera camera = Pools.meta.uIRoot.camera;
        // The companion's world position is projected through the main camera to screen space, and
        // then converted into the canvas's world space through the UI camera.
        Camera worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        CompanionSpeechBubbleController speechBubble = this.GetSpeechBubble(companion);

        RectTransform bubbleTransform = speechBubble.GetComponent<RectTransform>();

        Vector3 companionScreenPosition = worldCamera.WorldToScreenPoint(companion.renderer.transform.position);
        Vector3 companionWorldPosition;
        Vector3 relativeSpeechOffset = Vector3.right * 1.85f;

        bool flipSpeechBubble = false;
        // Companions on the right half of the screen get the bubble on their left. For example, at
        // x = 1500 on a 1920-wide screen, the offset becomes 1.85 units to the left and the bubble
        // is mirrored.
        if (companionScreenPosition.x > Screen.width/2f)
        {
            // Speech bubble is now on the left-hand side
            // of the companion so we invert the relative offset.
            relativeSpeechOffset *= -1f;

            flipSpeechBubble = true;
        }

        RectTransformUtility.ScreenPointToWorldPointInRectangle(bubbleTransform, new Vector2(companionScreenPosition.x, companionScreenPosition.y), camera, out companionWorldPosition);

        // Passing worldPositionStays false and forcing unit scale keeps the bubble from carrying
        // over a scale from its previous parent before it is positioned.
        speechBubble.transform.SetParent(uiCanvas.transform, false);
        speechBubble.transform.localScale = Vector3.one;
        speechBubble.transform.position = companionWorldPosition + relativeSpeechOffset;

        speechBubble.Show(flipSpeechBubble, text);
    }

    public void ShutUp(CompanionController companion)
    {
        CompanionSpeechBubbleController speechBubble = this.GetSpeechBubble(companion);
        if(speechBubble != null)
        {
            // GetSpeechBubble creates a bubble when none exists, so this branch runs for every
            // companion passed in. Removing the entry means the next Speak instantiates a fresh
            // bubble.
            this._speechBubbles.Remove(companion);

            // DestroyImmediate removes the bubble at once instead of at the end of the frame.
            DestroyImmediate(speechBubble.gameObject);
        }
    }

    void HandleHideSpeechEntity(Entitas.Group group, Entitas.Entity entity, int index, Entitas.IComponent component)
    {
        CompanionController companion = null;
        // Every CompanionType is checked, so one hide entity silences all companions whatever its
        // contents. The entity itself is not destroyed here.
        CompanionType[] companionTypes = (CompanionType[])Enum.GetValues(typeof(CompanionType));
        for(int i = 0; i < companionTypes.Length; i++)
        {
            companion = this.GetCompanionController(companionTypes[i]);
            if(companion != null)
            {
                this.ShutUp(companion);
            }
        }
    }

    CompanionController GetCompanionController(CompanionType companionType)
    {
        return this._companionPanel.ControllerForCompanion(companionType);
    }

    CompanionSpeechBubbleController GetSpeechBubble(CompanionController companion)
    {
        CompanionSpeechBubbleController speechBubble = null;

        bool success = this._speechBubbles.TryGetValue(companion, out speechBubble);
        if (success)
        {
            return speechBubble;
        }

        // New bubbles start without a parent, and Speak reparents them under the UI canvas.
        CompanionSpeechBubbleController newSpeechBubble = (CompanionSpeechBubbleController)Instantiate(this.speechBubblePrefab);
        this._speechBubbles[companion] = newSpeechBubble;

        return newSpeechBubble;
    }
}
