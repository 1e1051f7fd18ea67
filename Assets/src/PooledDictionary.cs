using System.Collections.Generic;

/// <summary>
/// A Dictionary taken from and given back to a shared pool. Get reuses a pooled dictionary that
/// has the wanted key comparer.
/// </summary>
public class PooledDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
    static readonly List<PooledDictionary<TKey, TValue>> pool = new List<PooledDictionary<TKey, TValue>>();

    public PooledDictionary(int capacity, IEqualityComparer<TKey> comparer) : base(capacity, comparer)
    {
    }

    public static PooledDictionary<TKey, TValue> Get()
    {
        return Get(0, null);
    }

    public static PooledDictionary<TKey, TValue> Get(int capacity)
    {
        return Get(capacity, null);
    }

    public static PooledDictionary<TKey, TValue> Get(IEqualityComparer<TKey> comparer)
    {
        return Get(0, comparer);
    }

    public static PooledDictionary<TKey, TValue> Get(int capacity, IEqualityComparer<TKey> comparer)
    {
        if (comparer == null)
        {
            comparer = EqualityComparer<TKey>.Default;
        }
        lock (pool)
        {
            for (int i = pool.Count - 1; i >= 0; i--)
            {
                if (Equals(pool[i].Comparer, comparer))
                {
                    var dictionary = pool[i];
                    pool.RemoveAt(i);
                    return dictionary;
                }
            }
        }
        return new PooledDictionary<TKey, TValue>(capacity, comparer);
    }

    public void AddAllKVPFrom(IDictionary<TKey, TValue> source)
    {
        foreach (var kvp in source)
        {
            this[kvp.Key] = kvp.Value;
        }
    }

    /// <summary>
    /// Empties the dictionary and gives it back; it must not be used afterwards.
    /// </summary>
    public void ReturnToPool()
    {
        Clear();
        lock (pool)
        {
            if (!pool.Contains(this))
            {
                pool.Add(this);
            }
        }
    }
}
