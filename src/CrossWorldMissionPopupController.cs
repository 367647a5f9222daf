/*
 * Confirm/cancel popup used to offer a switch to another world. The body text is set by the
 * caller, and onConfirm runs only on confirm. Cancel, a background tap, or the Android back button
 * all just close it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class CrossWorldMissionPopupController : UIScreen {
    public Button confirmButton;
    public Button cancelButton;
    public TextMeshProUGUI body;
    public PointerListenerBehaviour background;

    /// <summary>
    /// Defaults to an empty delegate so Invoke has a target when no one has subscribed.
    /// </summary>
    public Action onConfirm = () => { };

    public override bool isPopup { get { return true; } }

    public override void Init() {
        AddListeners();
    }
    
    public void SetBodyText(string text) {
        body.SetText(text);
    }

    private void Close() {
        RemoveListeners();
        CloseScreen();
    }

    private void HandleConfirm() {
        // Listeners are dropped before onConfirm runs so further clicks cannot fire it again;
        // Close removes them again harmlessly.
        RemoveListeners();
        onConfirm.Invoke();
        Close();
    }
    
    private void AddListeners() {
        onAndroidBackButton += HandleBackButton;
        confirmButton.onClick.AddListener(HandleConfirm);
        cancelButton.onClick.AddListener(Close);
        background.onClick.AddListener(data => { Close(); });
    }
    
    private void RemoveListeners() {
        onAndroidBackButton -= HandleBackButton;
        confirmButton.onClick.RemoveAllListeners();
        cancelButton.onClick.RemoveAllListeners();
        background.onClick.RemoveAllListeners();
    }

    private void HandleBackButton() {
        // Only reacts when this screen is the current back-button receiver.
        if(!IsBackButtonReciever()) return;
        Close();
    }
}
