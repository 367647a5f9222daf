/*
 * Drives a width-based progress bar: a stage index and a fraction within that stage are mapped
 * onto fixed pixel breakpoints, and the bar's width is then tweened to the result.
 */
using UnityEngine;
using DG.Tweening;

public class CompanionFamilyProgressView : MonoBehaviour
{
	public RectTransform progressBar;

	private static readonly float ANIMATION_TIME = 1;
	private static readonly int MAX = 860;
	private static readonly int[] positions = {
		0, 354, 604, 860
	};

	void Start ()
	{
		Vector2 temp = progressBar.sizeDelta;
		temp.x = 0;
		progressBar.sizeDelta = temp;
	}

	public void SetProgress(int progress, float missionProgress)
	{
		float startPos = positions[progress];
		float current = 0;
		if(progress < 3)
		{
			// For stage 1 at 0.5 the width is 354 + (604 - 354) * 0.5 = 479 of 860; stage 3 has no
			// next segment, so its fraction is ignored.
			current = (positions[progress + 1] - positions[progress]) * missionProgress;
		}
		SetProgress((startPos + current) /  MAX);
	}

	public void SetProgress(float progress)
	{
		Vector2 temp = progressBar.sizeDelta;
		temp.x = MAX * Mathf.Min(progress, 1);
		progressBar.DOSizeDelta(temp, ANIMATION_TIME);
	}
}
