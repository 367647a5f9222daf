/*
 * One point of a Bézier path segment (PathSegment.bezPoints): the point and its two control
 * handles, kept aligned or mirrored as the mode says.
 */
using System;
using UnityEngine;

[Serializable]
public struct BezPoint
{
    public Vector3 position;
    public Vector3 inHandle;
    public Vector3 outHandle;
    public BezierControlPointMode mode;
}
