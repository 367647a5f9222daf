/*
 * Popup that fills labels and images with a companion's localized name, membership, home world,
 * descriptions and sprites. Setup must be called after loading: it registers closing through the
 * close button, a background tap and the Android back button. Close removes the button and
 * background listeners before closing the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class CompanionInfoPopupController : UIScreen
{
	public override bool isPopup 
	{ 
		get 
		{ 
			return true; 
		} 
	}

    public TextMeshProUGUI nameLabel;
    public TextMeshProUGUI memberLabel;
    public TextMeshProUGUI homeLabel;
    public TextMeshProUGUI descriptionLabel;

    public TextMeshProUGUI companionAbilityLabel;
    public Image companionImage;
	public Image blockerImage;

    public Button closeButton;
    public PointerListenerBehaviour background;

    public void Setup(CompanionType companion)
	{
		CompanionFamily companionFamily = CompanionTypeExtensions.GetCompanionFamily(companion);

        nameLabel.SetText(companion.GetLocalizedName());
        memberLabel.SetText(Localization.GetContent(companion.GetMemberTextkey()));
		// The home world's name key is the family's home world id with ".name" appended, and the
		// result goes into the home label format.
		homeLabel.SetText(Localization.CompanioninfoHomelabelWithWorldId(Localization.GetContent(companionFamily.GetHomeworldId() + ".name")));
        descriptionLabel.SetText(Localization.GetContent(companion.GetDescriptionTextkey()));
		companionAbilityLabel.SetText(Localization.GetContent(companion.GetShortDescriptionTextkey()));
		string path = "assets/assetbundlesources/worldmap/sprites_companioncollection/companion1_1_details.png".Replace("companion1_1", companion.ToString().ToLower());
		Sprite companionSprite = Assets.GetAsset<Sprite>(path);
		companionImage.sprite = companionSprite;
		blockerImage.sprite = CompanionTypeExtensions.GetBlockerIcon(companion);

		closeButton.onClick.AddListener(Close);
		
		// Listen to Background tap
		background.onClick.AddListener( (eventData) => { 
			Close();
		});

		onAndroidBackButton += HandleBackButton;
	}

	private void Close()
	{
		Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
		closeButton.onClick.RemoveAllListeners();
		background.onClick.RemoveAllListeners();
		CloseScreen();
	}
	
	void HandleBackButton()
	{
		// The handler is removed only when this screen is the back-button receiver, so back
		// presses meant for other screens leave it subscribed.
		if(IsBackButtonReciever())
		{
			onAndroidBackButton -= HandleBackButton;
			Close();
		}
	}
}
