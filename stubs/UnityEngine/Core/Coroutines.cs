// Stand-in for the Unity engine (UnityEngine): the coroutine scheduler that the frame driver runs
// (yield null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, nested IEnumerator/Coroutine,
// CustomYieldInstruction, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        internal enum Phase
        {
            Update,
            FixedUpdate,
            EndOfFrame
        }

        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Routine = routine;
            c.m_MethodName = methodName;
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine c in s_Running.ToArray())
                if (c.m_Owner == owner && ReferenceEquals(c.m_Routine, routine)) Finish(c);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, owner)) Finish(routine);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (ReferenceEquals(c.m_Owner, owner) && c.m_MethodName == methodName) Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            for (int i = s_Running.Count - 1; i >= 0; i--)
                if (ReferenceEquals(s_Running[i].m_Owner, owner)) Finish(s_Running[i]);
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
        }

        internal static void Run(Phase phase)
        {
            Coroutine[] snapshot = s_Running.ToArray();
            foreach (Coroutine c in snapshot)
            {
                if (c.m_Done || c.m_Phase != phase) continue;
                if (c.m_Owner.m_Destroyed) { Finish(c); continue; }
                if (!Ready(c, phase)) continue;
                Step(c);
            }
        }

        private static bool Ready(Coroutine c, Phase phase)
        {
            if (c.m_WaitFor != null) return c.m_WaitFor.m_Done;
            if (c.m_WaitOp != null) return c.m_WaitOp.isDone;
            if (phase != Phase.Update) return Time.frameCount >= c.m_ResumeFrame || phase == Phase.FixedUpdate;
            return Time.frameCount >= c.m_ResumeFrame && Time.s_Time >= c.m_ResumeTime;
        }

        // Runs the coroutine until its next wait.
        private static void Step(Coroutine c)
        {
            c.m_WaitFor = null;
            c.m_WaitOp = null;
            c.m_Phase = Phase.Update;
            c.m_ResumeTime = 0f;
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.ReportException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object current = top.Current;
                c.m_ResumeFrame = Time.frameCount + 1;
                if (current == null) return;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                WaitForSeconds wfs = current as WaitForSeconds;
                if (wfs != null)
                {
                    c.m_ResumeTime = Time.s_Time + wfs.m_Seconds;
                    return;
                }
                if (current is WaitForEndOfFrame)
                {
                    c.m_Phase = Phase.EndOfFrame;
                    c.m_ResumeFrame = Time.frameCount;
                    return;
                }
                if (current is WaitForFixedUpdate)
                {
                    c.m_Phase = Phase.FixedUpdate;
                    return;
                }
                Coroutine other = current as Coroutine;
                if (other != null)
                {
                    if (other.m_Done) continue;
                    c.m_WaitFor = other;
                    return;
                }
                AsyncOperation op = current as AsyncOperation;
                if (op != null)
                {
                    if (op.isDone) continue;
                    c.m_WaitOp = op;
                    return;
                }
                return;
            }
        }
    }
}
