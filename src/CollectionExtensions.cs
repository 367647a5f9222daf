/*
 * Extension methods on collections: an emptiness check that also accepts null, list methods (add
 * once, take out by index, pick or shuffle with a given random source) and dictionary methods (set,
 * add to a counted value, append to a list value).
 */
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtensions
{
    public static bool IsNullOrEmptyEnumerable<T>(this IEnumerable<T> enumerable)
    {
        return enumerable == null || !enumerable.Any();
    }
}

public static class ListExtensions
{
    /// <summary>
    /// Adds the item unless the list holds it already; addToEnd false puts it first instead of last.
    /// Returns whether it was added.
    /// </summary>
    public static bool AddIfNotAlreadyPresent<T>(this List<T> list, T item, bool addToEnd = true)
    {
        if (list.Contains(item))
        {
            return false;
        }

        if (addToEnd)
        {
            list.Add(item);
        }
        else
        {
            list.Insert(0, item);
        }
        return true;
    }

    public static T RemoveAndGetAt<T>(this List<T> list, int index)
    {
        var item = list[index];
        list.RemoveAt(index);
        return item;
    }

    public static T RandomElement<T>(this IList<T> list, System.Random random)
    {
        return list[random.Next(list.Count)];
    }

    /// <summary>
    /// Fisher-Yates shuffle in place, so the same random state gives the same order.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list, System.Random random)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            var item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }
}

public static class DictionaryExtensions
{
    public static void AddOrSet<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        dictionary[key] = value;
    }

    /// <summary>
    /// Adds the amount to the key's value, a missing key counting as zero.
    /// </summary>
    public static void AddToExistingValue<TKey>(this IDictionary<TKey, int> dictionary, TKey key, int amount)
    {
        int value;
        dictionary.TryGetValue(key, out value);
        dictionary[key] = value + amount;
    }

    public static void AddElementToList<TKey, TElement>(this IDictionary<TKey, List<TElement>> dictionary, TKey key, TElement element)
    {
        List<TElement> list;
        if (!dictionary.TryGetValue(key, out list))
        {
            list = new List<TElement>();
            dictionary[key] = list;
        }
        list.Add(element);
    }
}
