/*
 * One point of a Bézier path segment (PathSegment.bezPoints): the point, its two control handles
 * and how the handles are tied to each other (free, aligned or mirrored).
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
