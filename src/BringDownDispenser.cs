/*
 * Decides, cell by cell during board refill, whether a new bring-down piece appears. Apply asks
 * CanApplyAt, which compares how many collectables the objectives still need with how many
 * bring-downs are already on the board. If a spawn is allowed, Apply builds the piece on the given
 * entity with the bring-down definition. The limits come from write-only setters and default to
 * zero, so with neither atLeast nor atMost set nothing spawns.
 */
using System;

using DG.Tweening;

using Entitas;

using UnityEngine;

public class BringDownDispenser : IFillBoardDispenser
{
    private readonly Pool _corePool;

    private readonly Rand _random;

    private readonly BasePieceDefinition _bringdownDefinition;
    private int _minimum;
    private int _maximum;
    private float _probability;
    private int[] _spawnableColumns;

    public BringDownDispenser(Pool corePool, Rand random, BasePieceDefinition bringdownDefinition)
    {
        _corePool = corePool;
        _random = random;
        _bringdownDefinition = bringdownDefinition;
    }

    public int[] spawnableColumns
    {
        set { _spawnableColumns = value; }
    }

    public float spawnProbability
    {
        set { _probability = value; }
    }

    public int atLeast
    {
        set { _minimum = value; }
    }

    public int atMost
    {
        set { _maximum = value; }
    }


    private bool IsSpawnableColumn(int x)
    {
        // A null column list allows every column.
        return _spawnableColumns == null || (_spawnableColumns != null && Array.IndexOf(_spawnableColumns, x) != -1);
    }

    private int CollectablesLeftToCollect()
    {
        var collected = _corePool.collectCollectables.collected;
        int count = 0;
        // Sums the shortfall over every objective type, not only bring-downs; targets already met
        // add nothing.
        foreach (var pair in _corePool.collectCollectables.collect) {
            CollectableType type = pair.Key;
            int targetAmount = pair.Value;
            int collectedAmount = collected[type];
            if (collectedAmount < targetAmount) {
                count += (targetAmount-collectedAmount);
            }
        }

        return count;
    }
    
    private int BringDownItemsOnTheBoard()
    {
        
        int count = _corePool.GetEntities(Matcher.AllOf(CoreMatcher.BringDown, CoreMatcher.Collectable)).Length;
        return count;
    }

    public bool Apply(Entity entity, IntVector2 pos)
    {
    if (CanApplyAt(pos))
    {
        GemProperties properties = new GemProperties(' ', ' ');
            _bringdownDefinition.Apply(entity, 'd', properties, pos.x, pos.y);
            return true;
    }
    return false;
    }
    // Returns true if the bring down should be spawned at pos
    private bool CanApplyAt(IntVector2 pos)
    {
        int collectablesToCollect = CollectablesLeftToCollect();
        int collectablesOnBoard = BringDownItemsOnTheBoard();
        if (collectablesToCollect > collectablesOnBoard && IsSpawnableColumn(pos.x))
        {
            // Below the minimum, a spawn is forced without a random roll.
            if (collectablesOnBoard < _minimum)
            {
                return true;
            }
            // Example: 5 left to collect, 2 on board, atLeast 1, atMost 3, probability 0.3. Since
            // 2 is not below 1, target is min(3,5)=3, and because 2<3 a spawn happens on a roll
            // under 0.3.
            int target = Math.Min(_maximum, collectablesToCollect);
            bool spawn = (collectablesOnBoard < target && _random.RandomFloat() < _probability);
            return spawn;
        }
        return false;
    }
}
