/*
 * The world browser: one button per world of the world_unlocks config, in its order. A world the
 * player may enter (its unlock time has passed and the world before it is finished, or cheat mode)
 * switches the world scene when tapped. The first world that is not open yet is the content
 * teaser, the "coming soon" entry the list can be scrolled to.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine.UI;

public class WorldBrowserController : UIScreen
{
	public Button worldButtonPrefab;
	public ScrollRect scrollList;
	public Button closeButton;

	private readonly List<Button> _worldButtons = new List<Button>();
	private int _contentTeaserIndex = -1;

	public override bool isPopup
	{
		get { return true; }
	}

	public override void Init()
	{
		closeButton.onClick.AddListener(Close);
		onAndroidBackButton += HandleBackButton;
		worldButtonPrefab.gameObject.SetActive(false);

		var metaPool = Pools.meta;
		var worldUnlocks = ConfigService.GetConfig<WorldUnlocksConfig>();
		foreach (var worldId in worldUnlocks.Keys.ToArray())
		{
			var open = worldUnlocks.IsWorldAvailable(worldId, metaPool.isCheatMode) &&
			           (metaPool.isCheatMode || metaPool.IsWorldUnlocked(worldId));
			var button = worldButtonPrefab.CloneInHierarchy();
			button.GetComponentInChildren<TextMeshProUGUI>().SetText(Localization.GetContent(worldId + ".name"));
			button.interactable = open;
			if (open)
			{
				button.onClick.AddListener(() => EnterWorld(worldId));
			}
			else if (_contentTeaserIndex < 0)
			{
				_contentTeaserIndex = _worldButtons.Count;
			}
			_worldButtons.Add(button);
		}
	}

	/// <summary>
	/// Scrolls to the first world that is not open yet, or to the last world when all are open.
	/// </summary>
	public void FocusOnContentTeaser()
	{
		var index = _contentTeaserIndex < 0 ? _worldButtons.Count - 1 : _contentTeaserIndex;
		scrollList.verticalNormalizedPosition = _worldButtons.Count <= 1 ? 1f : 1f - (float)index / (_worldButtons.Count - 1);
	}

	private void EnterWorld(string worldId)
	{
		var metaPool = Pools.meta;
		metaPool.AddSoundEffect(SoundEffectName.UIGenericButton);
		CloseScreen();
		if (worldId != metaPool.currentWorldConfig.config.worldId)
		{
			metaPool.sceneLoader.instance.SwitchWorldScene(worldId);
		}
	}

	private void Close()
	{
		Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
		CloseScreen();
	}

	private void HandleBackButton()
	{
		if (IsBackButtonReciever())
		{
			onAndroidBackButton -= HandleBackButton;
			Close();
		}
	}
}
