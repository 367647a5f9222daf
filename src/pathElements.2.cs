/*
 * Kinds of map path element: segments and decorations, for main and side paths.
 */
using UnityEngine;

public enum pathElements
{
	MainPathSegment,
	SidePathSegment,
	MainPathDeco,
	SidePathDeco,
}
