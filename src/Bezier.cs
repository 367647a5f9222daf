/*
 * Evaluates quadratic and cubic Bézier curves and their first derivatives from control points and
 * a parameter t, where 0 gives the first point and 1 the last.
 */
using UnityEngine;

public static class Bezier {
  /* Bezier Quadratic Function in One line!
  * B(t) = (1-t)²P0 + 2(1-t)tP1 + t²P2   */
  public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
    // Example: t = 0.5 weights p0, p1 and p2 by 0.25, 0.5 and 0.25.
    t = Mathf.Clamp01(t); // restricts value of t between 0 and 1
    float oneMinusT = 1f - t;
    return
        oneMinusT * oneMinusT * p0 +
        2f * oneMinusT * t * p1 +
        t * t * p2;
  }

  /// <summary>
  /// Returns the tangent vector; its length grows with the spacing of the control points, so
  /// normalize it to get a pure direction.
  /// </summary>
  public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t) {
    return
        2f * (1f - t) * (p1 - p0) +
        2f * t * (p2 - p1);
  }

  /* Bezier Cubic Function in One line!
  * B(t) = (1- t)³P0 + 3(1-t)²tP1 + 3(1-t)t²P2 + t³P3   */
  public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
    t = Mathf.Clamp01(t); // restricts value of t between 0 and 1
    float oneMinusT = 1f - t;
    return
        oneMinusT * oneMinusT * oneMinusT * p0 +
        3f * oneMinusT * oneMinusT * t * p1 +
        3f * oneMinusT * t * t * p2 +
        t * t * t * p3;
  }

  public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
    // At t = 0 this is 3(p1 - p0), and at t = 1 it is 3(p3 - p2).
    t = Mathf.Clamp01(t);
    float oneMinusT = 1f - t;
    return
        3f * oneMinusT * oneMinusT * (p1 - p0) +
        6f * oneMinusT * t * (p2 - p1) +
        3f * t * t * (p3 - p2);
  }
}
