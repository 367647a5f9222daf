/*
 * Groups one zone's main path and its additional paths, each described by buttons, nodes,
 * positions and segments. The additional buttons, nodes and positions hold one inner array per
 * path. The additional segments, by contrast, are a single flat array.
 */
using System;
using UnityEngine;

[Serializable]
public struct WorldZoneOrdered
{
	public string zoneId;

	public WorldNodeButton[] mainPathButtons;

	[SerializeField]
	public WorldNodeButton[][] additionalPathButtons;

	public IWorldNode[] mainPathNodes;

	public IWorldNode[][] additionalPathNodes;

	public Vector3[] mainPathPositions;

	public Vector3[][] additionalPathPositions;

	[SerializeField]
	public PathSegment[] mainPathSegments;

	public PathSegment[] additionalPathSegments;
}
