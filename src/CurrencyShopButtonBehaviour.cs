/*
 * Turns a Button into a shortcut to the coin shop: each click plays the generic UI sound, then
 * opens the extra-coins shop page.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CurrencyShopButtonBehaviour : MonoBehaviour {

    void Awake() {
		GetComponent<Button>().onClick.AddListener(HandleClick);
	}

    void HandleClick()
    {
		var metaContext = Pools.meta;

		metaContext.AddSoundEffect(SoundEffectName.UIGenericButton);

		UIScreenShop.Open ("extra_coins", Tracker.HCT.ExtraCoins, null);
    }
}
