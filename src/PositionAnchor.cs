/*
 * Serializable anchor for a position: the grid, the companion, or the target.
 */
using System;
using UnityEngine;

[Serializable]
public enum PositionAnchor
{
    Grid,
    Companion,
    Target
}
