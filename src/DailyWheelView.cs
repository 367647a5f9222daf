/*
 * The daily wheel itself: one slice per configured reward (icon and amount), clockwise from the
 * pointer at the top. A spin turns the wheel a few full turns and stops with the won slice under
 * the pointer, then raises onSpinEnd. While no spin is possible the wheel is tinted and shows the
 * time to the next spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DailyWheel;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DailyWheelView : MonoBehaviour
{
	public RectTransform wheel;
	public Image[] rewardIcons;
	public TextMeshProUGUI[] rewardLabels;
	public GameObject tint;
	public TimerText nextSpinTimer;
	public int fullTurns = 4;
	public float spinDuration = 4f;

	public event Action onSpinEnd;

	private int _rewardId;
	private float _angle;

	public void Setup(List<DailyWheelReward> rewards)
	{
		for (int i = 0; i < rewardIcons.Length && i < rewards.Count; i++)
		{
			var reward = rewards[i];
			rewardIcons[i].sprite = Assets.GetAsset<Sprite>(reward.icon);
			rewardLabels[i].SetText(GetAmountText(reward));
		}
	}

	public void TintWheel(bool tinted)
	{
		tint.SetActive(tinted);
		if (!tinted)
		{
			nextSpinTimer.gameObject.SetActive(false);
		}
	}

	public void SetNextSpinTimer(TimeSpan timeLeft)
	{
		nextSpinTimer.gameObject.SetActive(true);
		nextSpinTimer.timer = timeLeft > TimeSpan.Zero ? timeLeft : TimeSpan.Zero;
	}

	/// <summary>
	/// Slice i sits at i slice angles clockwise from the top, so turning the wheel that far
	/// counterclockwise (plus the full turns) brings it under the pointer.
	/// </summary>
	public void BeginSpinWheel(int rewardId)
	{
		_rewardId = rewardId;
		var sliceAngle = 360f / rewardIcons.Length;
		var startAngle = _angle % 360f;
		var endAngle = 360f * fullTurns + rewardId * sliceAngle;
		_angle = startAngle;
		DOTween.To(() => new Vector2(_angle, 0f), v => SetWheelAngle(v.x), new Vector2(endAngle, 0f), spinDuration)
			.SetEase(Ease.OutQuint)
			.OnComplete(() =>
			{
				if (onSpinEnd != null)
				{
					onSpinEnd();
				}
			});
	}

	public IEnumerator AnimateReward()
	{
		var tween = rewardIcons[_rewardId].transform.DOPunchScale(Vector3.one * 0.3f, 0.6f, 6, 0.5f);
		while (tween.IsPlaying())
		{
			yield return null;
		}
	}

	public Vector3 GetRewardWorldPosition(int rewardId)
	{
		return rewardIcons[rewardId].transform.position;
	}

	private void SetWheelAngle(float angle)
	{
		_angle = angle;
		wheel.localEulerAngles = new Vector3(0f, 0f, angle);
	}

	private static string GetAmountText(DailyWheelReward reward)
	{
		switch (reward.type)
		{
			case DailyWheelRewardType.UnlimitedLives:
				return TimeSpan.FromSeconds(reward.amount).ToSimpleString(1);
			case DailyWheelRewardType.FullLivesRefill:
				return string.Empty;
			default:
				return ((int)reward.amount).ToString();
		}
	}
}
