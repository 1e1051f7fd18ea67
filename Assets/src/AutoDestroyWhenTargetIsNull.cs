using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Destroys its game object once every target added has been destroyed.
/// </summary>
public class AutoDestroyWhenTargetIsNull : MonoBehaviour
{
    List<Transform> targets = new List<Transform>();

    public void AddTarget(Transform target)
    {
        if (!targets.Contains(target))
            targets.Add(target);
    }

    void LateUpdate()
    {
        targets.RemoveAll(t => t == null);
        if (targets.Count == 0)
            Destroy(gameObject);
    }
}
