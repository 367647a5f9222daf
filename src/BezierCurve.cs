/*
 * Holds the four local control points of one cubic Bézier curve and returns positions, velocities
 * and directions on it in world space, using the object's transform.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {
  public Vector3[] points;

  public Vector3 GetPoint(float t) {
    return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
  }

  public Vector3 GetVelocity(float t) {
    // Subtracting the position removes the translation, so the derivative is only rotated and
    // scaled.
    return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) -
        transform.position;
  }

  public Vector3 GetDirection(float t) {
    return GetVelocity(t).normalized;
  }

  /// <summary>
  /// Unity calls Reset when the component is added or reset, which gives a straight curve along x.
  /// </summary>
  public void Reset() {
    points = new Vector3[]
    {
      new Vector3(1f, 0f, 0f),
      new Vector3(2f, 0f, 0f),
      new Vector3(3f, 0f, 0f),
      new Vector3(4f, 0f, 0f)
    };
  }
}
