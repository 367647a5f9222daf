/*
 * Spins the two hands of a clock icon for as long as the component is enabled, and shows progress
 * on a fill image that keeps a small sliver visible even at zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimerIconPanel : MonoBehaviour {
	public float animationSpeed = 4f;
	public Transform bigHand;
	public Transform smallHand;

	public Image progressIndicator;
	const float _defaultPercentage = 0.04f;	
	float _normalizedDefaultPercentage;

	void Start () 
	{
		// Rescales the 4% floor so that SetProgress(0) fills exactly 0.04 and SetProgress(1) fills
		// 1: 0.04 / 0.96 ≈ 0.0417, and 0.0417 / 1.0417 = 0.04.
		_normalizedDefaultPercentage = _defaultPercentage / (1f - _defaultPercentage) ;	
	}

	void OnEnable() {
		StartCoroutine(TimerIconAnimationRoutine());	
	}

	void OnDisable() {
		StopAllCoroutines();
	}

	public void SetProgress(float value) {	
		progressIndicator.fillAmount = (value + _normalizedDefaultPercentage) / (1f + _normalizedDefaultPercentage);
	}

	public IEnumerator TimerIconAnimationRoutine () {
		var rotationPerSecond = 360 / animationSpeed;
		while(true) {
			// The big hand makes one full turn every animationSpeed seconds (4 s by default) and
			// the small hand turns twelve times slower; using Time.time keeps both hands in phase
			// across re-enables.
			bigHand.eulerAngles = new Vector3 (0, 0, -(Time.time * rotationPerSecond) % 360);
			smallHand.eulerAngles = new Vector3(0, 0, -(Time.time * rotationPerSecond / 12) % 360);
			yield return null;
		}
	}

}
