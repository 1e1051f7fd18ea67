using System;
using System.Collections.Generic;

/// <summary>
/// Reuses arrays by length: Get(n) gives an array of exactly n elements, Return clears it and
/// keeps it for the next Get of that length.
/// </summary>
public static class AllocatedArray<T>
{
    static readonly Dictionary<int, Stack<T[]>> pools = new Dictionary<int, Stack<T[]>>();

    public static T[] Get(int length)
    {
        lock (pools)
        {
            Stack<T[]> pool;
            if (pools.TryGetValue(length, out pool) && pool.Count > 0)
            {
                return pool.Pop();
            }
        }
        return new T[length];
    }

    public static void Return(T[] array)
    {
        if (array == null)
        {
            return;
        }
        Array.Clear(array, 0, array.Length);
        lock (pools)
        {
            Stack<T[]> pool;
            if (!pools.TryGetValue(array.Length, out pool))
            {
                pool = new Stack<T[]>();
                pools.Add(array.Length, pool);
            }
            if (!pool.Contains(array))
            {
                pool.Push(array);
            }
        }
    }
}
