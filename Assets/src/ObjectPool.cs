using System.Collections.Generic;

/// <summary>
/// A shared pool of IPooledObject instances, safe to use from several threads.
/// </summary>
public static class ObjectPool<T> where T : class, IPooledObject, new()
{
    static readonly Stack<T> pool = new Stack<T>();

    public static void InitPool(int count)
    {
        lock (pool)
        {
            for (int i = pool.Count; i < count; i++)
            {
                var item = new T();
                item.isPooled = true;
                pool.Push(item);
            }
        }
    }

    /// <summary>
    /// callOnPopped lets the object reset itself through OnPoppedFromPool.
    /// </summary>
    public static T Get(bool callOnPopped = false)
    {
        T item = null;
        lock (pool)
        {
            if (pool.Count > 0)
            {
                item = pool.Pop();
            }
        }
        if (item == null)
        {
            item = new T();
        }
        item.isPooled = false;
        if (callOnPopped)
        {
            item.OnPoppedFromPool();
        }
        return item;
    }

    /// <summary>
    /// An object already in the pool is not added twice.
    /// </summary>
    public static void Return(T item)
    {
        if (item == null || item.isPooled)
        {
            return;
        }
        item.OnPushedToPool();
        item.isPooled = true;
        lock (pool)
        {
            pool.Push(item);
        }
    }
}
