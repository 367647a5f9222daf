/*
 * Pairs a world position with a fixed-length array of handle GameObjects.
 */
using UnityEngine;

public struct LinePathPoint
{
    public Vector3 position;
    public GameObject[] handles;

    public LinePathPoint(Vector3 pointPos, int handlesAmount)
    {
        this.position = pointPos;
        // Every slot starts null until assigned.
        this.handles = new GameObject[handlesAmount];
    }

}
