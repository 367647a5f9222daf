/*
 * Shows one companion slot in a collection view, switching which icons and which button are
 * visible and desaturated according to a timer node state. SetupCompanion has to run first: it
 * stores the companion, wires the click, picks the blocker sprite and starts the slot Locked.
 * UpdateProgress and Unlock move the slot forward, playing an unlock animation with a delayed
 * switch to Finished. Clicking a finished slot opens an info popup unless one is already held.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CompanionIconPanel : MonoBehaviour
{
	public ColorFxImage companionIcon;
	public ColorFxImage blockerIcon;
	public Button button;
	public Animation unlockCompanionAnimation;
	public Image lockedIcon;
	public Image defaultIcon;

	internal enum State
	{
		Locked,
		Reached,
		Unlocked
	}

	private CompanionType _companion;
	private CompanionInfoPopupController _popup;
	private TimerNodeState.States _state;
	private float delay = 0.5f;

	public CompanionType companion
	{
		get
		{
			return _companion;
		}
	}

	public TimerNodeState.States state
	{
		get
		{
			return _state;
		}
	}

	public void SetupCompanion(CompanionType companion, Sprite blockerIcon)
	{
		_companion = companion;

		button.onClick.AddListener(HandleOnClick);

		Sprite companionBlockerIcon = CompanionTypeExtensions.GetBlockerIcon(_companion);
		if(companionBlockerIcon == null)
		{
			companionBlockerIcon = blockerIcon;
		}

		this.blockerIcon.sprite = companionBlockerIcon;
	
		companionIcon.sprite = GetCompanionSprite();

		SetLockState(TimerNodeState.States.Locked);
	}

	public void UpdateProgress(TimerNodeState.States newState)
	{
		// Entering Finished from a running state plays the unlock animation, and the slot shows as
		// Finishing, not clickable, until the routine switches it. Coming from Locked or Finished
		// skips the animation.
		if(newState == TimerNodeState.States.Finished  && state != TimerNodeState.States.Finished  && state != TimerNodeState.States.Locked )
		{
			SetLockState(TimerNodeState.States.Finishing);
			StartCoroutine(UnlockCompanionRoutine());
		}
		else
		{
			SetLockState(newState);
		}
	}

	private bool IsCompanionReached()
	{
		PlayerState playerState = Pools.meta.playerStateService.instance.GetPlayerState();

		foreach(string worldId in playerState.worldProgresses.Keys)
		{
			if(playerState.worldProgresses[worldId].companions.Contains(_companion))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Unlocked, TimerRunning and Finishing share one greyed-out look with the button disabled,
	/// while Finished restores color and enables the button. Any other value changes no objects and
	/// only updates _state.
	/// </summary>
	private void SetLockState(TimerNodeState.States value)
	{
		switch(value)
		{
		case TimerNodeState.States.Locked:
			defaultIcon.gameObject.SetActive(false);

			button.gameObject.SetActive(false);
			button.enabled = false;

			lockedIcon.gameObject.SetActive(true);
			blockerIcon.gameObject.SetActive(false);
			companionIcon.gameObject.SetActive(false);

			break;
		case TimerNodeState.States.Unlocked:
		case TimerNodeState.States.TimerRunning:
		case TimerNodeState.States.Finishing:
			defaultIcon.gameObject.SetActive(true);

			button.gameObject.SetActive(true);
			button.enabled = false;

			lockedIcon.gameObject.SetActive(false);
			blockerIcon.gameObject.SetActive(true);
			blockerIcon.desaturation = 1;
			companionIcon.gameObject.SetActive(true);
			companionIcon.desaturation = 1;
			// Assumes the button's object also carries a ColorFxImage.
			button.GetComponent<ColorFxImage>().desaturation = 1;
			
			break;
		case TimerNodeState.States.Finished:
			defaultIcon.gameObject.SetActive(true);

			button.gameObject.SetActive(true);
			button.enabled = true;

			lockedIcon.gameObject.SetActive(false);
			blockerIcon.gameObject.SetActive(true);
			blockerIcon.desaturation = 0;
			companionIcon.gameObject.SetActive(true);
			companionIcon.desaturation = 0;
			button.GetComponent<ColorFxImage>().desaturation = 0;

			break;
		}

		_state = value;
	}

	private void HandleOnClick()
	{
		// The held reference keeps a second click from loading another popup.
		if(_popup == null)
		{
			// play sound effect
			Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
			_popup = UIScreenLoader.Load<CompanionInfoPopupController>("Generated/UIScreens/CompanionInfoPopup");
			_popup.Setup(_companion);

		}
	}

	public void Unlock()
	{
		// Unlike UpdateProgress, this skips the Finishing state and starts the routine even from
		// Locked.
		if(_state != TimerNodeState.States.Finished)
		{
			StartCoroutine(UnlockCompanionRoutine());
		}
	}

	/// <summary>
	/// Sound and animation start at once, and the icons switch to Finished after the half-second
	/// delay, part way into the animation. The coroutine then waits until the animation stops.
	/// </summary>
	private IEnumerator UnlockCompanionRoutine()
	{
		Pools.meta.AddSoundEffect(SoundEffectName.Speechbubble);
		unlockCompanionAnimation.Play();
		yield return new WaitForSeconds(delay);
		SetLockState(TimerNodeState.States.Finished);
		while(unlockCompanionAnimation.isPlaying)
		{
			yield return null;
		}
	}

	private Sprite GetCompanionSprite()
	{
		// The lower-cased companion type name replaces the placeholder in the path, so each
		// companion needs a matching collection sprite asset.
		string path = "assets/assetbundlesources/worldmap/sprites_companioncollection/companion1_1_collection.png".Replace("companion1_1", _companion.ToString().ToLower());
		Sprite sprite = Assets.GetAsset<Sprite>(path);
		return sprite;
	}
}
