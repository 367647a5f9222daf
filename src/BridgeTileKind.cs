/*
 * Parts of a bridge: top, middle, bottom, or a single tile.
 */
using System;

public enum BridgeTileKind
{
    Top,
    Middle,
    Bottom,
    Single
}
