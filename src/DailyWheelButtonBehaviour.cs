/*
 * Drives the world-map button that opens the daily wheel. The button is shown only once the level
 * named by the config's daily_wheel_unlock_level is won. Visibility is recomputed on enable and
 * each time a GameSession entity is added. While the button is visible, a once-per-second
 * coroutine switches between online and offline looks, depending on whether server time is known,
 * and shows the countdown to the next spin. Clicking loads the wheel screen if it is absent and
 * calls its Setup.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
using I2.Loc;
using UnityEngine.PlayerLoop;
using System.Collections.Generic;
using TMPro;

public class DailyWheelButtonBehaviour : MonoBehaviour, IPointerClickHandler
{

	public ColorFxImage icon;
    public TextMeshProUGUI timerText;
	public Image noConnectionImage;

	private DailyWheelController _wheelController;
	private Button buttonComponent;
	private Pool _metaPool;


	void Awake()
	{
		buttonComponent = GetComponent<Button>();
		noConnectionImage.gameObject.SetActive(false);
        timerText.gameObject.SetActive(false);

	}

	void Start()
	{
		// _metaPool is assigned in OnEnable, which Unity runs before Start, so it is already set
		// here.
		_metaPool.GetGroup(MetaMatcher.GameSession).OnEntityAdded += OnSaveGameSession;
	}

	void OnEnable()
	{
		_metaPool = Pools.meta;
		// The timer coroutine starts only when the button is visible at enable time; the
		// GameSession handler calls RefreshVisibility alone and starts no coroutine.
		if(RefreshVisibility()) StartCoroutine(Refresh());
	}

	void OnDestroy()
	{
		_metaPool.GetGroup(MetaMatcher.GameSession).OnEntityAdded -= OnSaveGameSession;
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	private void OnSaveGameSession(Group group, Entity entity, int index, IComponent component)
	{
		RefreshVisibility();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(buttonComponent.interactable)
		{
			_wheelController = UIScreenLoader.LoadIfNotAlreadyPresent<DailyWheelController>("Generated/UIScreens/DailyWheel");
			_wheelController.Setup();
		}
	}

	private void Active(bool status)
	{
		icon.enabled = status;
		buttonComponent.image.enabled = status;

		if(!status)
			timerText.gameObject.SetActive(false);
	}

	private bool RefreshVisibility()
	{
		if(_metaPool != null && _metaPool.hasPlayerStateService)
		{
			PlayerState playerState = _metaPool.playerStateService.instance.GetPlayerState();
			if (ConfigService.HasConfig<MetaGameConfig>()) {
				MetaGameConfig configServiceConfig = ConfigService.GetConfig<MetaGameConfig>();
				if(!StringExtensions.IsNullOrEmpty(configServiceConfig.daily_wheel_unlock_level))
				{
					LevelNodeState state;
					bool unlocked = playerState.levelNodeStates.TryGetValue(configServiceConfig.daily_wheel_unlock_level, out state);
					// A missing node entry, or any state other than Won, hides the button.
					bool show = unlocked && state.current == LevelNodeState.States.Won;
					Active(show);

					return show;
				}
			}

		}
		return false;
	}

	private IEnumerator Refresh()
	{
        WaitForSeconds delay = new WaitForSeconds(1f);

		while(true)
		{
			if(_metaPool.hasServerTime)
			{
				if(!buttonComponent.interactable)
					SetOnline();

				var timeLeft = DailyWheelHelper.GetNextSpinTimestamp() - _metaPool.serverTime.time;

                timerText.text = timeLeft.ToSimpleString(3);
                // The timer is hidden once the next-spin time is reached or passed, when timeLeft
                // is zero or negative.
                timerText.gameObject.SetActive(timeLeft.TotalSeconds > 0);
			}
			else
			{
				SetOffline();
			}

			yield return delay;
		}
	}

	private void SetOffline()
	{
        timerText.gameObject.SetActive(false);
		buttonComponent.interactable = false;
		gameObject.GetComponentInChildren<ColorFxImage>().color = Color.white * .9f;
		noConnectionImage.gameObject.SetActive(true);
	}

	private void SetOnline()
	{
		buttonComponent.interactable = true;
		gameObject.GetComponentInChildren<ColorFxImage>().color = Color.white;
		noConnectionImage.gameObject.SetActive(false);
	}

}
