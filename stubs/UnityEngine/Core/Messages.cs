// Stand-in for the Unity engine (UnityEngine): how Unity finds and calls a script's messages
// (Awake, Start, Update, ..., SendMessage targets) by name, public or private, on the script's class or a base class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + parameterCount;
            MethodInfo found;
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out found)) return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length != parameterCount) continue;
                    found = m;
                    break;
                }
                if (found != null) break;
            }
            lock (s_Cache)
            {
                s_Cache[key] = found;
            }
            return found;
        }

        internal static void BindLoop(MonoBehaviour b)
        {
            b.m_Update = Bind(b, "Update");
            b.m_LateUpdate = Bind(b, "LateUpdate");
            b.m_FixedUpdate = Bind(b, "FixedUpdate");
        }

        private static Action Bind(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
            return () => m.Invoke(b, null);
        }

        // Calls a message with no argument or one; exceptions are logged as Unity does.
        internal static bool Call(Object target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 0);
            object[] args = null;
            if (m == null)
            {
                m = FindMethod(target.GetType(), name, 1);
                if (m == null) return false;
                args = new[] { arg };
            }
            try
            {
                object result = m.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                if (routine != null && mb != null && mb.m_GameObject.activeInHierarchy) Coroutines.Start(mb, routine, null);
            }
            catch (Exception e)
            {
                EngineHost.ReportException(e);
            }
            return true;
        }

        internal static void CallStart(MonoBehaviour b) { Call(b, "Start"); }

        // SendMessage: every MonoBehaviour of the object with a method of that name.
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) : null;
                object[] args = null;
                if (m != null) args = new[] { value };
                else
                {
                    m = FindMethod(mb.GetType(), name, 0);
                    if (m == null && value == null)
                    {
                        m = FindMethod(mb.GetType(), name, 1);
                        if (m != null) args = new object[] { null };
                    }
                }
                if (m == null) continue;
                received = true;
                try
                {
                    object result = m.Invoke(mb, args);
                    IEnumerator routine = result as IEnumerator;
                    if (routine != null && mb.m_GameObject.activeInHierarchy) Coroutines.Start(mb, routine, null);
                }
                catch (Exception e)
                {
                    EngineHost.ReportException(e);
                }
            }
            return received;
        }
    }
}
