/*
 * Reads a companion type's level from the last character of its enum name, e.g. Companion4_2 gives
 * 2.
 */
using System;
using System.Linq;
using Alsanor.Foundation.Assets;
using Entitas;
using UnityEngine;

public static class CompanionTypeExtension
{
    public static int Level(this CompanionType type)
    {
        var index = Int32.Parse(type.ToString().Last().ToString());
        return index;
    }
}
