using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared yield instructions, so coroutines do not allocate a new one for every wait.
/// </summary>
public static class Yielders
{
    public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();

    public static readonly WaitForFixedUpdate FixedUpdate = new WaitForFixedUpdate();

    static readonly Dictionary<float, WaitForSeconds> seconds = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Seconds(float time)
    {
        WaitForSeconds wait;
        lock (seconds)
        {
            if (!seconds.TryGetValue(time, out wait))
            {
                wait = new WaitForSeconds(time);
                seconds.Add(time, wait);
            }
        }
        return wait;
    }
}
