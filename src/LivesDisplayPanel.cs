/*
 * The lives counter of the lives HUD: the lives left (or the unlimited-lives sign), the time to
 * the next refill or to the end of unlimited lives, and an add button while lives are missing.
 * A popup that sells lives itself sets ForceAddButtonDisable to hide that button.
 */
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LivesDisplayPanel : MonoBehaviour, ILivesSubDisplay
{
	public TextMeshProUGUI livesLabel;
	public GameObject unlimitedLivesIcon;
	public TimerText timerText;
	public Button addButton;

	private bool _forceAddButtonDisable;
	private bool _livesMissing;

	public bool ForceAddButtonDisable
	{
		get { return _forceAddButtonDisable; }
		set
		{
			_forceAddButtonDisable = value;
			UpdateAddButton();
		}
	}

	public void UpdateLives(Pool metaPool)
	{
		var lives = metaPool.lives;
		var unlimited = metaPool.HasUnlimitedLives();

		livesLabel.gameObject.SetActive(!unlimited);
		livesLabel.SetText(lives.value.ToString());
		unlimitedLivesIcon.SetActive(unlimited);

		var showTimer = unlimited || !lives.isFull;
		timerText.gameObject.SetActive(showTimer);
		if (showTimer)
		{
			var timeLeft = (unlimited ? lives.unlimitedLivesEndTime : lives.nextRefillTime) - TimeService.UtcNow;
			timerText.timer = timeLeft.TotalSeconds > 0 ? timeLeft : System.TimeSpan.Zero;
		}

		_livesMissing = !unlimited && !lives.isFull;
		UpdateAddButton();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void UpdateAddButton()
	{
		addButton.gameObject.SetActive(_livesMissing && !_forceAddButtonDisable);
	}
}
