// Stand-in for the Unity engine (UnityEngine): ScriptableObject; CreateInstance sends Awake and OnEnable,
// Destroy sends OnDisable and OnDestroy.
using System;

namespace UnityEngine
{
    [Serializable]
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
            lock (EngineHost.s_ScriptableObjects) EngineHost.s_ScriptableObjects.Add(this);
        }

        public static ScriptableObject CreateInstance(string className)
        {
            Type t = TypeResolver.Find(className);
            return t == null ? null : CreateInstance(t);
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = CreateBlank(type);
            so.SendCreated();
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        internal static ScriptableObject CreateBlank(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }

        internal void SendCreated()
        {
            Messages.Call(this, "Awake");
            Messages.Call(this, "OnEnable");
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            Messages.Call(this, "OnDisable");
            Messages.Call(this, "OnDestroy");
            m_Destroyed = true;
            lock (EngineHost.s_ScriptableObjects) EngineHost.s_ScriptableObjects.Remove(this);
        }
    }
}
