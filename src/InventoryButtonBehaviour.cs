/*
 * Makes the Button on the same GameObject play the generic button sound and open the Inventory
 * screen when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryButtonBehaviour : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
        GetComponent<Button>().onClick.AddListener(HandleClick);
	}

    void HandleClick()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
        UIScreenLoader.Load("Generated/UIScreens/Inventory");
    }
}
