/*
 * Inventory popup that builds one resource panel for each item-type ResourceType by cloning a
 * hidden template. It closes with a sound through the close button, the background, or the Android
 * back button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InventoryController : UIScreen {

    public Button closeButton;
    public PointerListenerBehaviour background;
    public ResourcePanelController resourcePanelPrefab;

    public override bool isPopup
    {
        get
        {
            return true;
        }
    }
    public override void Init()
	{
        closeButton.onClick.AddListener(ClosePopup);
        onAndroidBackButton += HandleBackButton;

        if(background)
            background.onClick.AddListener(a => { ClosePopup(); }); 
        // The template itself stays inactive; only the clones show resources.
        resourcePanelPrefab.gameObject.SetActive(false);
        foreach (ResourceType item in Enum.GetValues(typeof(ResourceType)))
        {
            if (item.IsItemResource())
            {
                var panel = resourcePanelPrefab.CloneInHierarchy();
                panel.resourceType = item;
            }
        }
    }

    void ClosePopup()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
        CloseScreen();
    }

    void HandleBackButton()
    {
        if (IsBackButtonReciever())
        {
            // Unsubscribing before closing keeps this handler from running again for this screen.
            onAndroidBackButton -= HandleBackButton;
            ClosePopup();
        }
    }
}
