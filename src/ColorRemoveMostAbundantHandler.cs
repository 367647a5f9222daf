/*
 * Finds the color held by the most colored grid pieces in the active area and hands its removal to
 * a ColorRemoverHandler that starts from the color remover entity's grid position. Counts go into
 * a dictionary first, then the highest count is picked, with ties settled at random. When nothing
 * is colored the pick is -1, no handler runs and no score event is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class ColorRemoveMostAbundantHandler: ISupergemHandler
{
    public readonly Pool pool;
    public readonly Entity colorRemover;

    public ColorRemoveMostAbundantHandler(Pool pool, Entity colorRemover)
    {
        this.pool = pool;
        this.colorRemover = colorRemover;
    }

    public void Execute( Action<ScoreEvent> addScore )
    {
        // Counts every piece with a grid position and a color, including ones already marked for
        // destruction; the removal handler filters those out later.
        var colored = pool.GetEntities(
            Matcher.AllOf(
                CoreMatcher.GridPosition,
                CoreMatcher.ColorId
            )
        ).InActiveArea(pool.activeArea);

        var colorsFound = CreateColorPresentIndex(colored);
        var colorTarget = ExtractMostOccuringColorFrom(colorsFound);
        if (colorTarget >= 0)
        {
            var colorHandler = new ColorRemoverHandler(pool, colorTarget, colorRemover.gridPosition.position);
            colorHandler.Execute(addScore);
        }
    }

    /// <summary>
    /// Maps color id to piece count: colors 2, 2, 5 give {2: 2, 5: 1}, and an empty array gives an
    /// empty map.
    /// </summary>
    private static Dictionary<int, int> CreateColorPresentIndex(Entity[] colored)
    {
        // create an index of all the colors present on the board
        var colorCountMap = new Dictionary<int, int>();
        
        foreach (var e in colored)
        {
            var colorValue = e.colorId.value;

            if(colorCountMap.ContainsKey(colorValue))
            {
                colorCountMap[colorValue]++;
            }
            else
            {
                colorCountMap[colorValue] = 1;
            }
        }
        
        return colorCountMap;
    }

    /// <summary>
    /// colorValue holds the highest count seen so far, not a color. A larger count clears the list
    /// and an equal one joins it, so {2: 3, 5: 1, 7: 3} leaves [2, 7] and GameRandom draws one of
    /// them.
    /// </summary>
    private static int ExtractMostOccuringColorFrom(Dictionary<int, int> colorsFound)
    {
        // find which are the colors with most gems, make a list 
        var colorValue = 0;
        var highestColorCount = new List<int>();
                    
        foreach (var colorCount in colorsFound)
        {
            var count = colorCount.Value;

            if (count > colorValue)
            {
                highestColorCount.Clear();
            }

            if (count >= colorValue)
            {
                highestColorCount.Add(colorCount.Key);
                colorValue = count;
            }
        }

        // if there is a tie, get a random color with more gems count from the list
        var colorTarget = highestColorCount.Count > 0 ? highestColorCount[GameRandom.core.RandomInt(0, highestColorCount.Count)] : -1;
        return colorTarget;
    }
}
