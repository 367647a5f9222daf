/*
 * Changes Unity's time scale from the keyboard each frame. Space forces 100, the arrows step it by
 * 0.1 (1 with Shift), reset it to 1 or pause it at 0, and the result is clamped to 0 to 100.
 */
using UnityEngine;

public class CheatTimeController : MonoBehaviour
{
	void Update ()
	{
		float times = Time.timeScale;
		float rapid = (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift)) ? 1.0f : 0.1f;
		if (Input.GetKey (KeyCode.Space)) {
			times = 100f;
		} else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			times -= rapid;
		} else if (Input.GetKeyDown (KeyCode.RightArrow)) {
			times += rapid;
		} else if (Input.GetKeyDown (KeyCode.UpArrow)) {
			times = 1f;
		} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			times = 0f;
		}

		if (Mathf.Abs (times - Time.timeScale) > 0.001f) {
			Time.timeScale = Mathf.Clamp (times, 0f, 100f); 
		}
	}
}
