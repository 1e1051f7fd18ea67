using System;
using System.Collections.Generic;
using System.Text;
using TorlaNex.RocketBoy.Utilities;

/// <summary>
/// Extension methods on collections and string builders.
/// </summary>
public static class CollectionExtensions
{
    public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        UnityExtensions.AddOrUpdate(dictionary, key, value);
    }

    /// <summary>
    /// Adds value to the key's current amount (0 when the key is new).
    /// </summary>
    public static void AddOrSum<TKey>(this IDictionary<TKey, int> dictionary, TKey key, int value)
    {
        int current;
        dictionary.TryGetValue(key, out current);
        dictionary[key] = current + value;
    }

    /// <summary>
    /// Removes every entry that matches and returns how many were removed.
    /// </summary>
    public static int RemoveAll<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<KeyValuePair<TKey, TValue>, bool> match)
    {
        var keys = new List<TKey>();
        foreach (var kvp in dictionary)
        {
            if (match(kvp))
            {
                keys.Add(kvp.Key);
            }
        }
        for (int i = 0; i < keys.Count; i++)
        {
            dictionary.Remove(keys[i]);
        }
        return keys.Count;
    }

    /// <summary>
    /// Copies the elements into a list from the pool; give it back with ReturnToPool.
    /// </summary>
    public static PooledList<T> ToPooledList<T>(this IEnumerable<T> source)
    {
        var list = PooledList<T>.Get();
        foreach (var item in source)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// A key picked with probability proportional to its weight.
    /// </summary>
    public static T Choose<T>(this Dictionary<T, int> weights)
    {
        return WeightedRandomization.Choose(weights);
    }

    public static bool ContainsAny<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            if (collection.Contains(item))
            {
                return true;
            }
        }
        return false;
    }

    public static StringBuilder AppendLineFormat(this StringBuilder builder, string format, params object[] args)
    {
        return builder.AppendFormat(format, args).AppendLine();
    }
}
