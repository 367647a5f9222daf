using System.Collections.Generic;
using System.Linq;
using Entitas;
using FabulousMatch.Debug;
using FabulousMatch.UI;
using FabulousMatch.UI.Panels;
using UnityEngine;

public class SpawnItemFromCollectableSystem : ISetPool, IInitializeSystem
{
    private readonly Dictionary<ResourceType, int> _rewards;
    private readonly bool _lastShouldBeResourceItem;

    public SpawnItemFromCollectableSystem(Dictionary<ResourceType, int> rewards, bool lastIsItem)
    {
        _lastShouldBeResourceItem = lastIsItem;
        _rewards = rewards;
    }

    Pool _pool;
    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        var list = BuildDistributedSpawnableItemsQueue();
        _pool.ReplaceSpawnableItems(list);
    }

    /// <summary>
    /// Rewards is a map from Resource type to how many resources > 1 will give the following behaviour
    /// Resource1, 4      gives     [R,R,R,R]
    /// Resource1, 8       gives     [R,R,R,R,R,R,R,R]
    /// Resource1, 5 Resource2, 1 gives     [R1,R1,R1,R1,R2]
    /// We always want the resource item to be the last.
    /// So we want to shuffle the list, but then set the value of the last item in place to the value of the resource item
    /// </summary>
    /// <returns>A List where items are distributed between resource items and resource collectables</returns>
    System.Collections.Generic.Queue<ResourceType> BuildDistributedSpawnableItemsQueue()
    {
        var list = new System.Collections.Generic.Queue<ResourceType>();

        if (_rewards != null && _pool.hasCollectCollectables)
        {
            var collected = 0;
            foreach (var kvp in _pool.collectCollectables.collect)
            {
                collected += kvp.Value;
            }
            if (collected > 0)
            {
                var spawnList = new ResourceType[collected];

                var resItem = _rewards.Select(r => r.Key).FirstOrDefault(r => r.IsItemResource());
                bool collectResourceItem = resItem != ResourceType.Undefined;
                int index = 0;

                if (collectResourceItem)
                {
                    spawnList[index++] = resItem;
                    collected--;
                }
                
                //get total sum of resource collectables.
                var sum = 0;
                foreach (var reward in _rewards)
                {
                    if (!reward.Key.IsItemResource() && collected-- > 0)
                    {
                        sum += reward.Value;
                        spawnList[index++] = reward.Key; //always show resource here so the chose is not kept secret
                    }
                }

                //what remains is the collected collectables, which have chance of spawning an item.
                if (collected > 0)
                {
                    var distribution = 0f;
                    if (collected < 3)
                    {
                        distribution = collected;
                    }
                    else
                    {
                        //two thirds of the time.
                        distribution = (2 * collected) / 3f;
                    }

                    //distribute based on fill
                    foreach (var reward in _rewards)
                    {
                        if (!reward.Key.IsItemResource())
                        {
                            var count = Mathf.Round((distribution * reward.Value) / sum);

                            for (int i = 0; i < count && index < spawnList.Length; i++)
                            {
                                spawnList[index++] = reward.Key;
                            }
                        }
                    }
                }

                ListExtensions.Shuffle(spawnList, GameRandom.core.random);

                if (collectResourceItem)
                {
                    int resourceItemIndex = 0;

                    if (_lastShouldBeResourceItem || spawnList.Length == 1)
                    {
                        resourceItemIndex = GetLastItemIndex(spawnList);
                    }
                    else
                    {
                        resourceItemIndex = GetLastIndexWithinLast10PercentRange(spawnList);
                    }

                    ReplaceResourceItemWithIndex(spawnList, resourceItemIndex);
                }

                foreach (var r in spawnList)
                {
                    list.Enqueue(r);
                }
            }
        }

        return list;
    }

    static void ReplaceResourceItemWithIndex(ResourceType[] spawnList, int newResourceItemIndex)
    {
        for (int i = 0; i < spawnList.Length; i++)
        {
            if (spawnList[i].IsItemResource())
            {
                var tmp = spawnList[newResourceItemIndex];
                spawnList[newResourceItemIndex] = spawnList[i];
                spawnList[i] = tmp;
                break;
            }
        }
    }

    static int GetLastIndexWithinLast10PercentRange(ResourceType[] spawnList)
    {
        int resItemPositionIndex = 0;

        int idxBegin = Mathf.RoundToInt(
            spawnList.Length * 0.9f); //index of Roundtop 10 percent.
        int idxEnd = spawnList.Length; //last item index.

        if (idxBegin >= idxEnd)
        {
            idxBegin = idxEnd - 1;
        }

        resItemPositionIndex = GameRandom.core.RandomInt(idxBegin, idxEnd);

        return resItemPositionIndex;
    }

    static int GetLastItemIndex(ResourceType[] spawnList)
    {
        return  spawnList.Length - 1;
    }
}
