/*
 * Combinable grid fill options; each one is its own bit, IgnoreNone included.
 */
using System;

[Flags]
public enum GridFillOption
{
    IgnoreNone = 0x01,
    IgnoreDestroyed = 0x02,
    IgnoreActivatedBombs = 0x04,
    IgnoreBaseCellModifier = 0x08
}
