/*
 * Path parts: main or side segments and their decorations.
 */
using UnityEngine;

public enum PathElements
{
    MainPathSegment,
    SidePathSegment,
    MainPathDeco,
    SidePathDeco
}
