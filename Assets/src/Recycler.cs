using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instantiated prefabs: Recycle deactivates an object made by Instantiate and keeps it
/// for the next Instantiate of the same prefab. Objects it did not make are destroyed.
/// </summary>
public static class Recycler
{
    static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    static Transform poolRoot;

    static Transform PoolRoot
    {
        get
        {
            if (poolRoot == null)
            {
                var go = new GameObject("Recycler");
                Object.DontDestroyOnLoad(go);
                poolRoot = go.transform;
            }
            return poolRoot;
        }
    }

    static Stack<GameObject> GetPool(GameObject prefab)
    {
        Stack<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            pools.Add(prefab, pool);
        }
        return pool;
    }

    static GameObject Create(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        var instance = (GameObject)Object.Instantiate(prefab, position, rotation);
        // The name stays the prefab's, so lookups by name find recycled copies.
        instance.name = prefab.name;
        prefabOf[instance] = prefab;
        return instance;
    }

    public static GameObject Instantiate(GameObject prefab)
    {
        return Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
    }

    public static GameObject Instantiate(GameObject prefab, Vector3 position)
    {
        return Instantiate(prefab, position, prefab.transform.rotation);
    }

    /// <summary>
    /// A reused object comes back like a fresh copy: at the scene root, at the given place, with
    /// the prefab's scale and active state.
    /// </summary>
    public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        var pool = GetPool(prefab);
        while (pool.Count > 0)
        {
            var instance = pool.Pop();
            if (instance == null)
            {
                continue;
            }
            var t = instance.transform;
            t.SetParent(null, false);
            t.position = position;
            t.rotation = rotation;
            t.localScale = prefab.transform.localScale;
            instance.SetActive(prefab.activeSelf);
            return instance;
        }
        return Create(prefab, position, rotation);
    }

    /// <summary>
    /// detach moves the object under the recycler's own root, so it survives its old parent.
    /// </summary>
    public static void Recycle(GameObject instance, bool detach = false)
    {
        if (instance == null)
        {
            return;
        }

        GameObject prefab;
        if (!prefabOf.TryGetValue(instance, out prefab) || prefab == null)
        {
            prefabOf.Remove(instance);
            Object.Destroy(instance);
            return;
        }

        var pool = GetPool(prefab);
        if (pool.Contains(instance))
        {
            return;
        }
        instance.SetActive(false);
        if (detach)
        {
            instance.transform.SetParent(PoolRoot, false);
        }
        pool.Push(instance);
    }

    public static void Recycle(Component instance, bool detach = false)
    {
        if (instance == null)
        {
            return;
        }
        Recycle(instance.gameObject, detach);
    }

    /// <summary>
    /// Makes sure count more inactive copies of the prefab wait in its pool.
    /// </summary>
    public static void Pool(GameObject prefab, int count)
    {
        for (int i = 0; i < count; i++)
        {
            var instance = Create(prefab, prefab.transform.position, prefab.transform.rotation);
            instance.SetActive(false);
            instance.transform.SetParent(PoolRoot, false);
            GetPool(prefab).Push(instance);
        }
    }

    public static int GetPoolCount(GameObject prefab)
    {
        Stack<GameObject> pool;
        return pools.TryGetValue(prefab, out pool) ? pool.Count : 0;
    }

    /// <summary>
    /// Destroys every waiting copy; destroyActive also destroys the copies still in use.
    /// </summary>
    public static void Clear(bool destroyActive = false)
    {
        foreach (var pool in pools.Values)
        {
            foreach (var instance in pool)
            {
                if (instance != null)
                {
                    prefabOf.Remove(instance);
                    Object.Destroy(instance);
                }
            }
        }
        pools.Clear();

        if (destroyActive)
        {
            foreach (var instance in prefabOf.Keys)
            {
                if (instance != null)
                {
                    Object.Destroy(instance);
                }
            }
        }

        var stale = new List<GameObject>();
        foreach (var kvp in prefabOf)
        {
            if (destroyActive || kvp.Key == null || kvp.Value == null)
            {
                stale.Add(kvp.Key);
            }
        }
        for (int i = 0; i < stale.Count; i++)
        {
            prefabOf.Remove(stale[i]);
        }
    }
}
