/*
 * Orientation of a line removal, either vertical or horizontal.
 */
using Entitas;

public enum LineRemoveOrientation
{
    Vertical,
    Horizontal
}
