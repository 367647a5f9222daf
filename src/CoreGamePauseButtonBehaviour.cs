/*
 * Opens the pause menu with a click sound when its button is pressed, unless the game is already
 * over.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoreGamePauseButtonBehaviour : MonoBehaviour {
    void Awake() {
        GetComponent<Button>().onClick.AddListener(HandleClick);
    }

    void HandleClick() {
        if (!Pools.core.hasGameOver) {
            Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
            UIScreenLoader.Load("Generated/UIScreens/CoreGamePauseMenu");
        }
    }
}
