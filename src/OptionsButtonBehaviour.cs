/*
 * Plays the generic button sound and loads the options screen each time this object's Button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsButtonBehaviour : MonoBehaviour {

	void Awake()
	{
        GetComponent<Button>().onClick.AddListener(HandleClick);
	}

    void HandleClick()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
        UIScreenLoader.Load("Generated/UIScreens/Options");
    }
}
