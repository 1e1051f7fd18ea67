// Stand-in for the Unity engine (UnityEngine): MonoBehaviour.Invoke / InvokeRepeating, run by the frame driver.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Invoker
    {
        private sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeatRate;
            public bool cancelled;
        }

        private static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            s_Entries.Add(new Entry { owner = owner, method = method, time = Time.s_Time + Math.Max(0f, time), repeatRate = repeatRate });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            for (int i = s_Entries.Count - 1; i >= 0; i--)
            {
                Entry e = s_Entries[i];
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                {
                    e.cancelled = true;
                    s_Entries.RemoveAt(i);
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) return true;
            return false;
        }

        internal static void Run()
        {
            Entry[] snapshot = s_Entries.ToArray();
            foreach (Entry e in snapshot)
            {
                if (e.cancelled || e.time > Time.s_Time) continue;
                if (e.owner.m_Destroyed)
                {
                    s_Entries.Remove(e);
                    continue;
                }
                if (e.repeatRate > 0f) e.time += e.repeatRate;
                else s_Entries.Remove(e);
                MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                try { m.Invoke(e.owner, null); }
                catch (Exception ex) { EngineHost.ReportException(ex); }
            }
        }
    }
}
