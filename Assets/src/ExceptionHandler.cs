using System;
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// Collects exceptions from any thread (Console.LogException queues them) and shows each one in
/// the developer console on the main thread.
/// </summary>
public class ExceptionHandler : MonoBehaviour
{
    public static readonly ConcurrentQueue<Exception> eQueue = new ConcurrentQueue<Exception>();

    void Update()
    {
        Exception e;
        while (eQueue.TryDequeue(out e))
        {
            Console.HandleLog(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }
    }
}
