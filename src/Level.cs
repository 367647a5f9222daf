/*
 * Holds one level as read from JSON, with each layer stored as a string of one character per cell,
 * in rows of columns length. Loading fills in a missing objective and sorts the room dividers.
 * Validation checks each layer string that is present against the grid size. The remaining methods
 * derive goal counts, a mastery tier from a score and a readable grid dump.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

public class Level
{
    public int columns;
    public int rows;

    public string companionGems;
    public string predefinedFills;

    public GemLayerContent gems;
    public LevelLayerContent itemLovers;
    public LevelLayerContent bandits;
    public LevelLayerContent superGemEaters;
    public BossLayerContent boss;
    public LevelLayerContent cages;
    public LevelLayerContent frosting;
    public LevelLayerContent oil;
    public LevelLayerContent colorBlobs;
    public int[] roomDividers;

    /// <summary>
    /// Not read from JSON; six equal weights of 100 give each color index the same weight until
    /// code replaces them.
    /// </summary>
    [JsonIgnore]
    public Weights colorWeights = new Weights(new[] { 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f });
    /// <summary>
    /// Six per-color weight sets of five zero entries each, also excluded from JSON.
    /// </summary>
    [JsonIgnore]
    public Weights[] colorBlobWeights = new[] { 
            new Weights(new float[5]), 
            new Weights(new float[5]), 
            new Weights(new float[5]), 
            new Weights(new float[5]), 
            new Weights(new float[5]), 
            new Weights(new float[5])
    };
    [JsonIgnore]
    public Weights randomColorBlobWeights = new Weights(new float[5]);
    [JsonIgnore]
    public Weights movableBlockerWeights = new Weights(new float[5]);

    public Dictionary<CompanionFamily, int> allowedCompanionFamilies;
    public IntVector2[] preferredCompanionSpawnPositions;
    public IntVector2[] avoidSpawnAtPositions;

    public int[] masteryTiers;

    public Objective objective;
    public Tutorial tutorial;

    public void Validate()
    {
        // Every layer string must hold exactly columns * rows characters, for example 9 for a 3x3
        // board.
        int symbolCount = columns * rows;

        ValidateSymbols(companionGems, "CompanionGems", symbolCount);

        // The gems layer is dereferenced without a null check, so it must be present; every other
        // layer may be absent.
        ValidateSymbols(gems.symbols, "Gem Symbols", symbolCount);
        ValidateSymbols(gems.health, "Gem Health", symbolCount);
        ValidateSymbols(gems.colors, "Gem Colors", symbolCount);

        ValidateSymbols(itemLovers?.symbols, "ItemLovers Symbols", symbolCount);
        ValidateSymbols(itemLovers?.health, "ItemLovers Health", symbolCount);
        ValidateSymbols(bandits?.symbols, "Bandits Symbols", symbolCount);
        ValidateSymbols(bandits?.health, "Bandits Health", symbolCount);
        ValidateSymbols(superGemEaters?.symbols, "SuperGemEaters Symbols", symbolCount);
        ValidateSymbols(superGemEaters?.health, "SuperGemEaters Health", symbolCount);

        ValidateSymbols(boss?.symbols, "Boss Symbols", symbolCount);
        ValidateSymbols(boss?.health, "Boss Health", symbolCount);
        ValidateSymbols(boss?.bossIds, "Boss Ids", symbolCount);
        ValidateSymbols(boss?.bossViews, "Boss Views", symbolCount);

        ValidateSymbols(cages?.symbols, "Cage Symbols", symbolCount);
        ValidateSymbols(cages?.health, "Cage Health", symbolCount);

        ValidateSymbols(frosting?.symbols, "Frosting Symbols", symbolCount);
        ValidateSymbols(frosting?.health, "Frosting Health", symbolCount);

        ValidateSymbols(oil?.symbols, "Oil Symbols", symbolCount);

        // Validation ends by requiring an objective; levels loaded through CreateLevelFromJson
        // always have one.
        ValidateObjective(objective);
    }

    /// <summary>
    /// Counts how many pieces of a goal type the level starts with by counting that type's symbol
    /// in its layer string. Bosses count as at most 1, and BringDown takes its amount from the
    /// objective.
    /// </summary>
    public int GetCollectableCount(CollectableType type)
    {
        switch (type)
        {
            case CollectableType.MovableBlocker:
                // Layers other than boss are used without a null check, so asking for a type whose
                // layer is missing throws.
                return gems.symbols.Count(c => c == '-');
            case CollectableType.StaticBlocker:
                return gems.symbols.Count(c => c == 'x');
            case CollectableType.ItemLover:
                return itemLovers.symbols.Count(c => c == 'l');
            case CollectableType.Bandit:
                return bandits.symbols.Count(c => c == 't');
            case CollectableType.SuperGemEater:
                return superGemEaters.symbols.Count(c => c == 'e');
            case CollectableType.Cage:
                return cages.symbols.Count(c => c == 's');
            case CollectableType.Frost:
                return frosting.symbols.Count(c => c == 'f');
            case CollectableType.Oil:
                return oil.symbols.Count(c => c == '@');
            case CollectableType.Boss1:
            case CollectableType.Boss2:
                return boss != null && boss.symbols.Any(c => c == 'B') ? 1 : 0;
            case CollectableType.BringDown:
                var bdcObjective = objective as BringDownCollectObjective;
                return bdcObjective == null ? 0 : bdcObjective.amountToCollect;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns the index of the first of up to three tiers that the score is below, or 3 if it
    /// reaches them all or there are no tiers. With tiers 100, 200, 300, a score of 150 gives 1 and
    /// a score of 300 gives 3.
    /// </summary>
    public int GetMastery(int score)
    {
        if (masteryTiers.IsNullOrEmptyEnumerable())
        {
            return 3;
        }

        for (int i = 0; i < 3 && i < masteryTiers.Length; ++i)
        {
            if (score < masteryTiers[i])
            {
                return i;
            }
        }

        return 3;
    }

    private void ValidateSymbols(string symbols, string description, int symbolCount)
    {
        // Absent layers pass; only a present string of the wrong length throws, and the message
        // names the layer and the grid size.
        if (symbols != null && symbols.Length != symbolCount)
        {
            throw new Exception(string.Format("{0} string length ({1}) doesn't match columns ({2}) and rows ({3})", description, symbols.Length, columns, rows));
        }
    }

    private void ValidateObjective(Objective objective)
    {
        if (objective == null)
        {
            throw new Exception("Objective must not be <null>");
        }
    }

    public static Level CreateLevelFromJson(string json)
    {
        JsonConverter[] converters = new JsonConverter[] { new ObjectiveConverter() };
        var level = JsonConvert.DeserializeObject<Level>(json, converters);
        // A missing objective becomes a default Objective, so Validate's objective check passes
        // after loading.
        if (level.objective == null)
        {
            level.objective = new Objective();
        }
        if (level.roomDividers == null)
        {
            level.roomDividers = new int[0];
        } else
        {
            // Dividers end up in descending order; for example, 2, 5, 3 becomes 5, 3, 2.
            Array.Sort(level.roomDividers);
            Array.Reverse(level.roomDividers);
        }
        return level;
    }

    public static string CreateJsonFromLevel(Level level)
    {
        // Writes all public fields except those marked JsonIgnore, as indented JSON.
        return JsonConvert.SerializeObject(level, Formatting.Indented);
    }

    /// <summary>
    /// Boss is formatted with its own ToString, not as a grid.
    /// </summary>
    public override string ToString()
    {
        return string.Format(@"[Level:
symbols={0},
health={1},
colors={2}
prefilled={3},
itemlovers={4}
boss={5}
companions={6}]",
        PrettyLayer(gems.symbols),
        PrettyLayer(gems.health),
        PrettyLayer(gems.colors),
        PrettyLayer(predefinedFills),
        PrettyLayer(itemLovers?.symbols),
        boss,
        PrettyLayer(companionGems));
    }

    private string PrettyLayer(string layer)
    {
        // Null, empty or all-blank layers print as <empty> instead of a grid of dots.
        if (string.IsNullOrEmpty(layer) || AllEmpty(layer))
        {
            return "<empty>";
        }

        return "\n" + GridFormat(layer);
    }

    private string GridFormat(string input)
    {
        // Each run of columns characters gets a tab before it and a newline after, and then blanks
        // become dots. With 3 columns, 'ab cde' becomes tab, 'ab.', newline, tab, 'cde', newline.
        var gridFormatted = Regex.Replace(input, ".{" + columns + "}", "\t$0\n");
        return gridFormatted.Replace(' ', '.');
    }

    private bool AllEmpty(string layer)
    {
        foreach (var c in layer)
        {
            if (c != ' ')
            {
                return false;
            }
        }
        return true;
    }
}
