/*
 * Carries level layer data: per-cell property characters used when creating and saving pieces, and
 * the string layers stored in a Level. Each layer keeps a symbols string and a health string with
 * one character per cell. The gem and boss layers add strings for colors, ids and views, and a
 * blank character stands for no value.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Health and color of one cell as single characters, with a blank meaning unset. Definitions read
/// these when building a piece and return them from GetProperties.
/// </summary>
public class GemProperties
{
    public char health = ' ';
    public char color = ' ';

    public GemProperties(char health, char color)
    {
        this.health = health;
        this.color = color;
    }

    public override bool Equals (object obj)
    {
        if (Object.ReferenceEquals(null, obj))
        {
            return false;
        }
        if (Object.ReferenceEquals(this, obj))
        {
            return true;
        }
        // A subclass object such as BossProperties never equals a plain GemProperties, even with
        // the same health and color.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        GemProperties other = (GemProperties)obj;
        return color == other.color && health == other.health;
    }

    public override int GetHashCode()
    {
        // XOR of the two character hashes; equal objects give equal hashes because both fields
        // take part.
        return color.GetHashCode() ^ health.GetHashCode();
    }
}

public class BossProperties : GemProperties
{
    public char view = ' ';
    public char bossId = ' ';
    public char childSpawnInterval = ' ';
    public char childHealth = ' ';

    public BossProperties(char health, char color,
        char view, char bossId, char childSpawnInterval, char childHealth) : base(health, color)
    {
        this.view = view;
        this.bossId = bossId;
        this.childSpawnInterval = childSpawnInterval;
        this.childHealth = childHealth;
    }

    public override bool Equals (object obj)
    {
        if (Object.ReferenceEquals(null, obj))
        {
            return false;
        }
        if (Object.ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj.GetType() != typeof(BossProperties))
        {
            return false;
        }

        BossProperties other = (BossProperties) obj;
        // Health and color are also compared, through the base check.
        return base.Equals(obj) &&
            view == other.view && bossId == other.bossId &&
            childSpawnInterval == other.childSpawnInterval && childHealth == other.childHealth;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode() ^ 
            view.GetHashCode() ^ bossId.GetHashCode() ^
            childSpawnInterval.GetHashCode() ^ childHealth.GetHashCode();
    }
}

public class LevelLayerContent
{
    public DefinitionLayer definitionLayer;
    public string symbols;
    public string health;

    public LevelLayerContent(DefinitionLayer definitionLayer, string symbols, string health)
    {
        this.definitionLayer = definitionLayer;
        this.symbols = symbols;
        this.health = health;
    }
}

public static class LevelLayerContentExtensions {
    public static bool DoesLayerContainModifier(this LevelLayerContent levelLayerContent, char modifier) {
        // Returns false for a missing layer or a missing symbols string instead of throwing.
        return levelLayerContent != null && levelLayerContent.symbols != null && levelLayerContent.symbols.Contains(modifier.ToString());
    }
}

public class GemLayerContent : LevelLayerContent
{
    public string colors;
    public GemLayerContent(string symbols, string health, string color) :
        base(DefinitionLayer.Gems, symbols, health)
    {
        // colors uses the same one-character-per-cell layout as symbols and health.
        this.colors = color;
    }
}

public class BossLayerContent : LevelLayerContent
{
    public string bossIds;
    public string bossViews;

    public Dictionary<char, BossInfo> bossInfos;

    public BossLayerContent(string symbols, string health,
        string bossIds, string bossViews, Dictionary<char, BossInfo> bossInfos) :
        base(DefinitionLayer.Bosses, symbols, health)
    {
        this.bossIds = bossIds;
        this.bossViews = bossViews;
        this.bossInfos = bossInfos;
    }

    /// <summary>
    /// Collects each distinct boss type found in bossIds, skipping blank cells, in the order first
    /// seen; an id repeated across cells yields one type.
    /// </summary>
    public BossType[] Types()
    {
        var foundTypes = new List<BossType>();
        foreach (var bossId in bossIds)
        {
            if (bossId != ' ')
            {
                var bossType = (BossType)GameBoardConverter.CharToInt(bossId);
                if (!foundTypes.Contains(bossType))
                {
                    foundTypes.Add(bossType);
                }
            }
        }
        // bossIds must be non-null here, because it is iterated without a check.
        return foundTypes.ToArray();
    }
}

public class BossInfo
{
    public string childSpawnInterval;
    public string childHealth;

    public BossInfo(string childSpawnInterval, string childHealth)
    {
        this.childSpawnInterval = childSpawnInterval;
        this.childHealth = childHealth;
    }
}
