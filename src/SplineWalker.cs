/*
 * Moves its object along a BezierCurve: each frame, a 0 to 1 progress value advances by deltaTime
 * over duration, and the object can be turned to face along the spline.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour {
	public BezierCurve spline;

	public float duration;

	public bool lookForward;

	public SplineWalkerMode mode;

	private float progress;
  private bool goingForward = true;

  private void Update () {
    if (goingForward) {
      progress += Time.deltaTime / duration;
      // Once clamps at the end and Loop wraps around. Any other mode bounces: 1.1 becomes 0.9, and
      // the walker runs backwards until it passes 0, where it is mirrored back the same way.
      if (progress > 1f) {
        if (mode == SplineWalkerMode.Once) {
          progress = 1f;
        }
        else if (mode == SplineWalkerMode.Loop) {
          progress -= 1f;
        }
        else {
          progress = 2f - progress;
          goingForward = false;
        }
      }
    }
    else {
      progress -= Time.deltaTime / duration;
      if (progress < 0f) {
        progress = -progress;
        goingForward = true;
      }
    }
		
		Vector3 position = spline.GetPoint(progress);
		// The point is applied as a local position, relative to the walker's parent.
		transform.localPosition = position;
		if (lookForward) {
			transform.LookAt(position + spline.GetDirection(progress));
		}
	}
}
