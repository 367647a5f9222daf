/*
 * Popup shown when lives are needed: it offers a full refill for a configured currency price and a
 * hint about a habitat upgrade. The hint uses the first matching habitat with an unmatched
 * max-lives upgrade level, or else one with an unmatched recharge speed-up upgrade level. Init
 * hides all hint visuals, loads the price, disables the buy button when lives are full and then
 * lets ShowLifesHint pick a hint. RefillLives spends currency through the meta pool; on success it
 * fills lives, creates a bonus entity and closes, and on failure it opens the shop.
 * AddCurrencyAndLivesHUD, called from outside, opens the lives and currency HUDs above this popup
 * and disables currency icon locators, which ClosePopup later closes and re-enables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Entitas;
using System.Linq;
using DG.Tweening;
using TMPro;

public class OutOfLivesPopupController : UIScreen
{
	public Button addLivesButton;
	public TextMeshProUGUI refillCostText;
	public Button closeButton;
	public RectTransform lifeHintPanel;
	public TMP_Text lifeHintText;
	public Image lifeHintImage;
	public RectTransform extraLiveIcon;
	public RectTransform recoverLiveIcon;

	private int _refillPrice;
	private LivesHUDController _livesHudController;
	private UIScreen _currencyHudController;
	private List<ResourceIconLocator> _deactivatedCurrencyIconLocators;

	public override bool isPopup
	{
		get { return true; }
	}

	public override void Init()
	{
		extraLiveIcon.gameObject.SetActive(false);
		lifeHintPanel.gameObject.SetActive(false);
		recoverLiveIcon.gameObject.SetActive(false);
		recoverLiveIcon.GetComponent< Image >().sprite = Assets.GetAsset< Sprite >(
			 "assets/assetbundlesources/common/sprites_icons/" +
			 "ui_icon_bonus_permanentliverechargespeedup.png");
		_refillPrice = ConfigService.GetConfig<MetaGameConfig>().live_refill_price;
		refillCostText.SetText(_refillPrice.ToString());
		addLivesButton.onClick.AddListener(() =>
		{
			Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
			RefillLives();
		});
		// In this class the flag is set only here, so the button's state reflects the lives at
		// Init time.
		addLivesButton.interactable = !Pools.meta.lives.isFull;
		closeButton.onClick.AddListener(ClosePopup);
		onAndroidBackButton += HandleBackButton;
		ShowLifesHint();
	}

	private void ShowLifesHint()
	{
		int habitatUpgradeLevel = 1;
		string habitat = string.Empty;
		// The max-lives bonus takes priority; the recharge bonus is tried only when the first
		// lookup returns no habitat.
		habitat = GetNextHabitatWithBonus(BonusType.PermanentExtraLives, out habitatUpgradeLevel);
		// Remembers the laid-out Y so the panel can slide back to it.
		float yOffset = lifeHintPanel.transform.localPosition.y;
		if (!habitat.IsNullOrEmpty())
		{
			lifeHintPanel.gameObject.SetActive(true);
			extraLiveIcon.gameObject.SetActive(true);
			string habitatName = Localization.GetContent("habitat.name." + habitat);
			lifeHintText.text = Localization
								.LivesshopHintMaxlifeWithHabitat(habitatName);
			lifeHintImage.sprite = GetHabitatSprite(habitat, habitatUpgradeLevel);
		}
		else
		{
			habitat = GetNextHabitatWithBonus(BonusType.PermanentLiveRechargeSpeedUp, out habitatUpgradeLevel);
			if (!habitat.IsNullOrEmpty())
			{
				lifeHintPanel.gameObject.SetActive(true);
				recoverLiveIcon.gameObject.SetActive(true);
				string habitatName = Localization.GetContent("habitat.name." + habitat);
				lifeHintText.text = Localization
									.LivesshopHintRechargetimeWithHabitat(habitatName);
				lifeHintImage.sprite = GetHabitatSprite(habitat, habitatUpgradeLevel);
			}
		}
		// habitat still holds the result of the last lookup, so this runs whenever either hint was
		// shown. The panel jumps 300 units down and then tweens back to its original Y over half a
		// second.
		if (!habitat.IsNullOrEmpty())
		{
			var lifeHintPanelPosition = lifeHintPanel.transform.localPosition;
			lifeHintPanelPosition.y -= 300;
			lifeHintPanel.transform.localPosition = lifeHintPanelPosition;
			lifeHintPanel.DOLocalMoveY(yOffset, 0.5f);
		}
	}

	private Sprite GetHabitatSprite(string habitat, int upgradeLevel)
	{
		string fileName =
			 "assets/assetbundlesources/worldmap/sprites_" +
			 "missions/ui_text_imghabitatupgradeheader_" +
			 "habitat1_1.png";
		// Swaps the placeholder segment for habitat and level; e.g. habitat "h2" with level 3
		// gives a file name ending "_h2_3.png".
		fileName = fileName.Replace("habitat1_1", habitat + "_" + upgradeLevel);
		return Assets.GetAsset< Sprite >(fileName);
	}

	private string GetNextHabitatWithBonus(
		 BonusType bonusType,
		 out int habitatUpgradeLevel)
	{
		// Walks every world and its habitats in dictionary order and returns the first habitat
		// that has an upgrade with the bonus and whose player level differs from that upgrade's
		// level. E.g. an upgrade at level 3 with player level 2 returns the habitat and sets the
		// out value to 3, while player level 3 is skipped. With no match it returns null and the
		// out value stays 1.
		PlayerState player = Pools.meta.playerStateService.instance.GetPlayerState();
		Dictionary<string, int> habitatUpgrades = GetHabitatUpgradesByBonusType(bonusType);
		habitatUpgradeLevel = 1;
		foreach (string worldName in player.worldProgresses.Keys)
		{
			foreach (string habitatName in player.worldProgresses[worldName].habitats.Keys)
			{
				foreach (string habitat in habitatUpgrades.Keys)
				{
					bool HabitatLevelIsMaxLevel =
						 habitatUpgrades[habitat] ==
						 player.worldProgresses[worldName].habitats[habitatName];
					if (habitat == habitatName && !HabitatLevelIsMaxLevel)
					{
						habitatUpgradeLevel = habitatUpgrades[habitat];
						return habitatName;
					}
				}
			}
		}
		return null;
	}

	private Dictionary<string, int> GetHabitatUpgradesByBonusType(
		 BonusType bonusType)
	{
		HabitatConfig habitatConfig = ConfigService.GetConfig<HabitatConfig>();
		Dictionary<string, int> habitats = new Dictionary<string, int>();
		foreach (string habitat in habitatConfig.Keys)
		{
			Habitat habitatData = habitatConfig[habitat];
			foreach (int key in habitatData.upgrades.Keys)
			{
				if (habitatData.upgrades[key].bonusType == bonusType)
				{
					// Dictionary.Add throws on a duplicate key, so a habitat may carry each bonus
					// type in only one upgrade. The stored value is that upgrade's level key.
					habitats.Add(habitat, key);
				}
			}
		}
		return habitats;
	}

	public void AddCurrencyAndLivesHUD()
	{
		// Both HUDs load one sorting step above this popup so they draw over it.
		int screenSortingOrder = UIScreenSorter.GetScreenSortingOrder(OutOfLivesPopup);

		DeactivateCurrencyIconLocators();

		_livesHudController = UIScreenLoader.Load< LivesHUDController >(
										LivesHUD, UIScreenOptions.Default, screenSortingOrder + 1);
		_currencyHudController =
			 UIScreenLoader.Load< CurrencyResourceHUDController >(
				  CurrencyResourcesHUD, UIScreenOptions.Default,
				  screenSortingOrder + 1);
		_livesHudController.LivesDisplayPanel.ForceAddButtonDisable = true;
	}

	private void RefillLives()
	{
		Pool metaPool = Pools.meta;
		// Number of lives granted, e.g. max 5 and value 2 gives 3. The same value is sent as the
		// purchase item amount and as the bonus amount, computed before any spending happens.
		var amount = metaPool.lives.max - metaPool.lives.value;
		metaPool.SpendCurrency(
			 _refillPrice,
			 Tracker.HCT.Lives,
			 hci: "lives+" + metaPool.lives.max,
			 amountOfItem: amount,
			 iid: string.Empty,
			 addModifier: false,
			 failedCallback: () =>
			 {
				 // A failed spend sends the player to the shop, and this popup stays open.
				 UIScreenShop.Open("lives+", Tracker.HCT.Lives);
			 },
			 successCallback: () =>
			 {
				 metaPool.AddSoundEffect(SoundEffectName.PurchaseSpendCoins);
				 metaPool.AddSoundEffect(SoundEffectName.RefillLives);
				 metaPool.SetLivesValue(metaPool.lives.max);

				 Entity bonusEntity = metaPool.CreateEntity().AddBonus(BonusType.Lives, amount);
				 bonusEntity.AddBonusAction(BonusActionType.GrantBonus);

				 ClosePopup();
			 });
	}

	private void ClosePopup()
	{
		// The HUD references are set only after AddCurrencyAndLivesHUD has run. Unity's object
		// bool check also skips HUDs that were already destroyed.
		if(_livesHudController)
			_livesHudController.CloseScreen();
		if (_currencyHudController)
			_currencyHudController.CloseScreen();
		Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
		CloseScreen();
		// Re-enables the locators disabled when the HUDs were loaded; it does nothing when none
		// were disabled.
		ActivateCurrencyIconLocators();
	}

	private void HandleBackButton()
	{
		if (IsBackButtonReciever())
		{
			onAndroidBackButton -= HandleBackButton;
			ClosePopup();
		}
	}

	private void DeactivateCurrencyIconLocators()
	{
		// Picks locator entities keyed by the Currency name. For each one, it disables the first
		// ResourceIconLocator found under the icon's parent and records it so that closing can
		// restore it.
		var currencyIconLocatorEntities = Pools.meta.GetEntities(MetaMatcher.IconLocator)
		    .Where(e => e.iconLocator.key == ResourceType.Currency.ToString());

		_deactivatedCurrencyIconLocators = new List<ResourceIconLocator>();
		foreach (Entity e in currencyIconLocatorEntities)
		{
			var resourceIconLocator = e.iconLocator.image.transform.parent.gameObject.GetComponentInChildren<ResourceIconLocator>();
			if (resourceIconLocator != null)
			{				
				resourceIconLocator.enabled = false;
				_deactivatedCurrencyIconLocators.Add(resourceIconLocator);
			}
		}
	}

	private void ActivateCurrencyIconLocators()
	{
		if (_deactivatedCurrencyIconLocators != null)
		{
			foreach (var iconLocator in _deactivatedCurrencyIconLocators)
			{
				iconLocator.enabled = true;
			}			
			// Cleared so that a later close finds nothing left to re-enable.
			_deactivatedCurrencyIconLocators = null;
		}
	}	
}
