/*
 * Celebration text screen: SetMessage fills the text, and the screen closes itself when
 * OnAnimationFinished runs.
 */
using TMPro;
using UnityEngine;

public class CoreGameActionMessageController : UIScreen {
    public TextMeshProUGUI celebrationTextPanel;
    public AnimationComponent animation;

    public override void Init() {
    }

    public void SetMessage(string message) {
        celebrationTextPanel.SetText(message);
    }

    protected void OnAnimationFinished() {
        CloseScreen();
    }
}
