using System.Collections.Generic;

/// <summary>
/// A shared pool for any type with a parameterless constructor.
/// </summary>
public static class GenericObjectPool<T> where T : new()
{
    static readonly Stack<T> pool = new Stack<T>();

    public static T Get()
    {
        lock (pool)
        {
            if (pool.Count > 0)
            {
                return pool.Pop();
            }
        }
        return new T();
    }

    public static void Return(T item)
    {
        lock (pool)
        {
            pool.Push(item);
        }
    }
}
