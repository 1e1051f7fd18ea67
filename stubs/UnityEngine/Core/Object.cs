// Stand-in for the Unity engine (UnityEngine): Object, with Unity's "destroyed equals null" semantics,
// Instantiate (a copy of the hierarchy), Destroy (end of frame) and the Find functions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;
        private int m_InstanceID;
        private string m_Name;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;

        public Object()
        {
            m_InstanceID = System.Threading.Interlocked.Decrement(ref s_NextInstanceId);
        }

        public string name
        {
            // Reading or writing the name of a destroyed object still works in this stub, whereas
            // Unity throws a MissingReferenceException for it.
            get { return GetNameInternal(); }
            set { SetNameInternal(value); }
        }

        internal virtual string GetNameInternal() { return m_Name ?? string.Empty; }
        internal virtual void SetNameInternal(string value) { m_Name = value; }

        /// <summary>
        /// An auto-property with no behaviour of its own in this stub, whereas in Unity these flags
        /// change whether the object is shown in the editor, saved or unloaded.
        /// </summary>
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return m_InstanceID; }

        public override int GetHashCode() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return CompareBaseObjects(this, o);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        private static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        private static bool CompareBaseObjects(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull && bNull) return true;
            if (aNull || bNull) return false;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // Destruction.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// The allowDestroyingAssets argument is ignored in this stub, so any object is destroyed,
        /// whereas Unity refuses to destroy an asset and logs an error unless this is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null)
            {
                Component c = target as Component;
                if ((object)c != null) go = c.gameObject;
            }
            if (IsNull(go)) return;
            go.transform.root.gameObject.SetSceneRecursive(EngineHost.DontDestroyOnLoadScene);
        }

        // Instantiation.
        public static Object Instantiate(Object original) { return Instantiate(original, null, false); }

        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, parent, true, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        // Finding.
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineHost.FindSceneObjects(type, false)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type) { return EngineHost.FindSceneObjects(type, false).ToArray(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = EngineHost.FindSceneObjects(typeof(T), false);
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
            return result;
        }
    }
}
