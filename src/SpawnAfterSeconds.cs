/*
 * Shrinks the object to 1% of its scale on Start, then after delay seconds grows it back to its
 * original scale over duration seconds.
 */
using DG.Tweening;
using UnityEngine;

public class SpawnAfterSeconds : MonoBehaviour
{
	public float delay = 1f;
	public float duration = 0.5f;

	private Transform target;

	private void Start()
	{
		target = transform;

		var finalScale = target.localScale;
		target.localScale = Vector3.one * 0.01f;
		target.DOScale(finalScale, duration).SetDelay(delay);
	}
}
