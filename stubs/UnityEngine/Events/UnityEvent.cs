// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityEvent<T...>; runtime listeners are
// called in order on Invoke. Persistent (inspector) listeners: the
// "persistentCalls" list names a target object and a method, e.g. from a prefab description.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string stringArgument;
        public float floatArgument;
        public int intArgument;
        public bool boolArgument;
        public Object objectArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        internal readonly List<Delegate> m_Calls = new List<Delegate>();

        [SerializeField]
        internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public int GetPersistentEventCount() { return persistentCalls.Count; }
        public string GetPersistentMethodName(int index) { return persistentCalls[index].methodName; }
        public Object GetPersistentTarget(int index) { return persistentCalls[index].target; }

        public void RemoveAllListeners() { m_Calls.Clear(); }

        protected void AddCall(Delegate d) { if (d != null) m_Calls.Add(d); }

        /// <summary>
        /// Removes only the last matching delegate, so a listener added twice is still called once
        /// afterward, unlike Unity, whose RemoveListener removes every matching runtime call.
        /// </summary>
        protected void RemoveCall(Delegate d)
        {
            int i = m_Calls.LastIndexOf(d);
            if (i >= 0) m_Calls.RemoveAt(i);
        }

        protected void InvokeCalls(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call == null || call.target == null || string.IsNullOrEmpty(call.methodName)) continue;
                InvokePersistent(call, args);
            }
            foreach (Delegate d in m_Calls.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
            }
        }

        private static void InvokePersistent(PersistentCall call, object[] args)
        {
            MethodInfo best = null;
            foreach (MethodInfo m in call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != call.methodName) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == args.Length || ps.Length <= 1) { best = m; if (ps.Length == args.Length) break; }
            }
            if (best == null) return;
            ParameterInfo[] p = best.GetParameters();
            object[] callArgs;
            if (p.Length == args.Length) callArgs = args;
            else if (p.Length == 0) callArgs = null;
            else
            {
                Type t = p[0].ParameterType;
                object v;
                if (t == typeof(string)) v = call.stringArgument;
                else if (t == typeof(float)) v = call.floatArgument;
                else if (t == typeof(int)) v = call.intArgument;
                else if (t == typeof(bool)) v = call.boolArgument;
                else v = call.objectArgument;
                callArgs = new[] { v };
            }
            try { best.Invoke(call.target, callArgs); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { InvokeCalls(new object[0]); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { InvokeCalls(new object[] { arg0 }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokeCalls(new object[] { arg0, arg1 }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { InvokeCalls(new object[] { arg0, arg1, arg2 }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { RemoveCall(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { InvokeCalls(new object[] { arg0, arg1, arg2, arg3 }); }
    }
}
