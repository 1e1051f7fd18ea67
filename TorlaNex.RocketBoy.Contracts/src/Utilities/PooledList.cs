using System;
using System.Collections.Generic;

/// <summary>
/// A List that is taken from and given back to a shared pool, so short-lived lists do not
/// allocate each time.
/// </summary>
public class PooledList<T> : List<T>
{
    static readonly Stack<PooledList<T>> pool = new Stack<PooledList<T>>();

    public PooledList()
    {
    }

    public PooledList(int capacity) : base(capacity)
    {
    }

    public static PooledList<T> Get()
    {
        lock (pool)
        {
            if (pool.Count > 0)
                return pool.Pop();
        }
        return new PooledList<T>();
    }

    public static PooledList<T> Get(int capacity)
    {
        var list = Get();
        if (list.Capacity < capacity)
            list.Capacity = capacity;
        return list;
    }

    /// <summary>
    /// The list is always emptied; trim also gives back its storage.
    /// </summary>
    public void ReturnToPool(bool trim = false)
    {
        Clear();
        if (trim)
            TrimExcess();
        lock (pool)
        {
            if (!pool.Contains(this))
                pool.Push(this);
        }
    }

    /// <summary>
    /// Stable insertion sort by a key, ascending unless descending is set.
    /// </summary>
    public void Sort_NoHeapAlloc(Func<T, float> key, bool descending = false)
    {
        for (int i = 1; i < Count; i++)
        {
            T item = this[i];
            float itemKey = key(item);
            int j = i - 1;
            while (j >= 0 && (descending ? key(this[j]) < itemKey : key(this[j]) > itemKey))
            {
                this[j + 1] = this[j];
                j--;
            }
            this[j + 1] = item;
        }
    }
}
