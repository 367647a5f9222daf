/*
 * The badge on a tab or button that counts what is new. SetNumber shows the badge with the number,
 * or hides it at zero; when animated, a changed number makes the badge pop.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class NotificationBadgeController : MonoBehaviour
{
	public TextMeshProUGUI numberLabel;
	public Vector3 popScale = new Vector3(0.3f, 0.3f, 0f);
	public float popDuration = 0.3f;

	private int _number;
	private Tween _pop;

	public bool visible
	{
		get { return gameObject.activeSelf; }
	}

	public void SetNumber(int number, bool animate)
	{
		var changed = number != _number;
		_number = number;
		numberLabel.SetText(number.ToString());
		gameObject.SetActive(number > 0);

		if (animate && changed && number > 0 && (_pop == null || !_pop.IsPlaying()))
		{
			_pop = transform.DOPunchScale(popScale, popDuration, 4, .5f);
		}
	}
}
