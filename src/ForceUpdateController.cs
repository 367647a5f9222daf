/*
 * Forced-update screen whose button opens the store link taken from GeneralConfig.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Serialization;

public class ForceUpdateController : MonoBehaviour
{
    public Button exitButton;

    private void Awake() {
        exitButton.onClick.AddListener(() => {
            var url = string.Empty;
            // The link is read when the button is clicked, not in Awake.
            url = ConfigService.GetConfig<GeneralConfig>().google_play_store_link;
            Application.OpenURL(url);
        });
    }
}
