/*
 * Extension methods that turn a CompanionFamily into the entity matcher for its targets, into its
 * number parsed from the enum name, and into a check for the family's modifier character in one
 * layer of a Level. Each switch covers the seven families CompanionFamily1 to CompanionFamily7.
 */
using System;
using Alsanor.Foundation.Assets;
using Entitas;
using UnityEngine;

public static class CompanionFamilyExtension
{

    /// <summary>
    /// Target entities need both the family's target marker and a GridPosition, so only entities
    /// placed on the grid match. Any other family value logs a warning and returns null.
    /// </summary>
    public static IAllOfMatcher TargetMatcher (this CompanionFamily family)
    {
        switch (family)
        {
            case CompanionFamily.CompanionFamily1: 
                return Matcher.AllOf(CoreMatcher.CompanionTarget1,CoreMatcher.GridPosition);
            case CompanionFamily.CompanionFamily2:
                return Matcher.AllOf(CoreMatcher.CompanionTarget2,CoreMatcher.GridPosition);
            case CompanionFamily.CompanionFamily3:
                return Matcher.AllOf(CoreMatcher.CompanionTarget3,CoreMatcher.GridPosition);
            case CompanionFamily.CompanionFamily4:
                return Matcher.AllOf(CoreMatcher.CompanionTarget4,CoreMatcher.GridPosition);
            case CompanionFamily.CompanionFamily5:
                return Matcher.AllOf(CoreMatcher.CompanionTarget5,CoreMatcher.GridPosition);
            case CompanionFamily.CompanionFamily6:
                return Matcher.AllOf(CoreMatcher.CompanionTarget6,CoreMatcher.GridPosition);
            case CompanionFamily.CompanionFamily7:
                return Matcher.AllOf(CoreMatcher.CompanionTarget7,CoreMatcher.GridPosition);
            default:
                UnityEngine.Debug.LogWarning("Cannot get a matcher for family "+family);
                return null;
        }
    }
    
    

    public static int FamilyIndex(this CompanionFamily family)
    {
        // Strips the "CompanionFamily" prefix from the enum name and parses the rest, e.g.
        // CompanionFamily3 gives "3" and then 3. A name without a trailing number makes
        // Int32.Parse throw a FormatException.
        var index = Int32.Parse(family.ToString().Replace("CompanionFamily", string.Empty));
        return index;
    }
    
    public static bool HasMatchingModifierInLevel(this CompanionFamily family, Level level)
    {
        var has = false;
        
        // Families 1, 2 and 6 all search the gems layer and differ only in the modifier character;
        // the rest each search their own layer. An unlisted family leaves has false.
        switch (family)
        {
            case CompanionFamily.CompanionFamily1:
                has = level.gems.DoesLayerContainModifier('x');
                break;
            case CompanionFamily.CompanionFamily2:
                has = level.gems.DoesLayerContainModifier('-');
                break;
            case CompanionFamily.CompanionFamily3:
                has = level.itemLovers.DoesLayerContainModifier('l');
                break;
            case CompanionFamily.CompanionFamily4:
                has = level.cages.DoesLayerContainModifier('s');
                break;
            case CompanionFamily.CompanionFamily5:
                has = level.bandits.DoesLayerContainModifier('t');
                break;
            case CompanionFamily.CompanionFamily6:
                has = level.gems.DoesLayerContainModifier('o');
                break;
            case CompanionFamily.CompanionFamily7:
                has = level.superGemEaters.DoesLayerContainModifier('e');
                break;
        }
        
        return has;
    }
}
