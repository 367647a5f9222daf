/*
 * Queues falling animations for pieces that receive a path, staggered so that pieces stacked in a
 * column start one after another. Entities are bucketed by the column of their path's first point
 * and each column is sorted by starting row. A running delay grows by trickleDelayFactor for each
 * consecutive row and resets at any gap. Only the lowest piece in each column gets a landing
 * sound.
 */
using System.Linq;
using System.Collections.Generic;
using Entitas;

public class AnimateTricklingSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.Path, CoreMatcher.PieceViewController).OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        // There are nine buckets, so a start column outside 0 to 8 throws
        // IndexOutOfRangeException.
        var columns = new List<Entity>[9];
        foreach (var e in entities)
        {
            var pos = e.path.points[0];
            var colIndex = pos.x;
            if (columns[colIndex] == null)
            {
                columns[colIndex] = new List<Entity>();
            }

            columns[colIndex].Add(e);
        }

        for (var i = 0; i < columns.Length; i++)
        {
            if (columns[i] == null)
            {
                continue;
            }

            // Sorting by starting row puts consecutive rows next to each other, which the gap
            // check below relies on.
            var column = columns[i].OrderBy(e => e.path.points[0].y).ToList();
            // Starting one factor below zero means the first piece of each run gets a delay of
            // zero after the increment below.
            var RESTART_DELAY = -AnimationDurations.instance.trickleDelayFactor;
            var lastPosY = 0;

            var delay = RESTART_DELAY;
            for (var j = 0; j < column.Count; j++)
            {
                var e = column[j];
                var posY = 0;
                posY = e.path.points[0].y;
                // Example with a factor of 0.05: rows 1, 2 and 4 get delays 0, 0.05 and 0, because
                // row 4 breaks the run; a first piece on row 0 also resets, to 0.
                if (posY != lastPosY + 1)
                {
                    delay = RESTART_DELAY;
                }

                lastPosY = posY;

                delay += AnimationDurations.instance.trickleDelayFactor;
                var viewController = e.pieceViewController.viewController;
                var sound = SoundEffectName.None;
                // Only the first, lowest piece of the column carries a sound, so a column of
                // falling pieces makes one landing sound.
                if (j == 0)
                {
                    sound = GetSoundEffect(e, posY);
                }

                var trickle = new TrickleAnimation(e.path.points, viewController, delay, sound);

                _pool.QueueAnimation(trickle);
            }
        }
    }

    /// <summary>
    /// Bring-down pieces whose path ends on row 0 play the planted sound; all other pieces,
    /// including bring-downs stopping higher up, play the land sound.
    /// </summary>
    static SoundEffectName GetSoundEffect(Entity e, int posY)
    {
        var path = e.path.points;
        if (e.hasPieceType && e.pieceType.value == PieceType.BringDown)
        {
            if (path[path.Count - 1].y == 0)
            {
                return SoundEffectName.BringDownPlanted;
            }
        }
        return SoundEffectName.Land;
    }

}
