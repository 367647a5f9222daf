/*
 * Shakes the main camera's position with a DOTween tween of fixed duration, strength, vibrato and
 * randomness; the Camera extension finds a ShakeController on that camera and calls it.
 */
using UnityEngine;
using DG.Tweening;

public class ShakeController: MonoBehaviour {
	readonly float _duration = 0.4f;
	readonly float _strength = 0.1f;
	readonly int _vibrato = 20;
	readonly float _randomness = 90;

	public void Shake() {
		Camera.main.DOShakePosition(_duration, _strength, _vibrato, _randomness);
	}
}

public static class CameraExtension {
	public static void Shake(this Camera cam) {
		cam.GetComponent<ShakeController>().Shake();
	}
}
