/*
 * Flag values for match shapes. Each shape is a single bit from 1 << 1 (2) up to 1 << 16 (65536),
 * bit 0 is unused, and None is 0.
 */
using System;
using Entitas;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[Flags]
public enum ShapedMatchType
{
    None                               = 0,

    /// <summary>
    /// Because every shape has its own bit, shapes can be combined and tested with a mask; for
    /// example, L | T = 64 + 256 = 320.
    /// </summary>
    Regular                            = 1 << 1,
    FourHorizontal                     = 1 << 2,
    FourVertical                       = 1 << 3,
    FiveHorizontal                     = 1 << 4,
    FiveVertical                       = 1 << 5,
    L                                  = 1 << 6,
    BigL                               = 1 << 7,
    T                                  = 1 << 8,
    BigT                               = 1 << 9,
    Plus                               = 1 << 10,
    BigPlus                            = 1 << 11,
    Complex                            = 1 << 12,
	SupergemCombination                = 1 << 13,
	CompanionGemCombination            = 1 << 14,
	SuperAndCompanionGemCombination    = 1 << 15,         
	Square                             = 1 << 16
}
