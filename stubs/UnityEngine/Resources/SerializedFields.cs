// Stand-in for the Unity engine (UnityEngine): Unity's rule for which fields of a script are serialized
// (public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type); used by
// Instantiate (copy) and by Resources (prefab and ScriptableObject descriptions).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Cache = new Dictionary<Type, FieldInfo[]>();

        // Engine classes (UnityEngine.*) keep their state in private fields: all of them are copied.
        internal static bool IsEngineType(Type t)
        {
            return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.", StringComparison.Ordinal));
        }

        private static bool IsBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(ValueType);
        }

        internal static FieldInfo[] Get(Type type)
        {
            lock (s_Cache)
            {
                FieldInfo[] result;
                if (s_Cache.TryGetValue(type, out result)) return result;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && !IsBase(t); t = t.BaseType)
                {
                    bool engine = IsEngineType(t);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (engine)
                        {
                            list.Add(f);
                            continue;
                        }
                        if (!f.IsPublic && !Attribute.IsDefined(f, typeof(SerializeField))) continue;
                        if (!IsSerializableType(f.FieldType)) continue;
                        list.Add(f);
                    }
                }
                result = list.ToArray();
                s_Cache[type] = result;
                return result;
            }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (IsEngineType(t)) return !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            // A field typed as an interface, as an abstract script class or as object is not
            // serialized here. Unity serializes such fields when they carry [SerializeReference],
            // which this stub does not check.
            if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object)) return false;
            if (t.IsGenericType && t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)) return false;
            return t.IsSerializable;
        }

        // Unity's serializer leaves no serialized field of a class type null: a new component's UnityEvents, lists,
        // arrays (empty) and [Serializable] classes get an instance, nested ones too down to its depth limit (7).
        internal static void Fill(object o, int depth)
        {
            foreach (FieldInfo f in Get(o.GetType()))
            {
                Type t = f.FieldType;
                if (IsEngineType(f.DeclaringType) || t.IsValueType) continue;
                object value = f.GetValue(o);
                if (value == null && depth < 7)
                {
                    if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) : Creatable(t))
                    {
                        try { value = Activator.CreateInstance(t); }
                        catch (Exception e) { EngineHost.ReportException(e); }
                    }
                    if (value != null) f.SetValue(o, value);
                }
                if (value != null && depth < 7 && !IsEngineType(t) && !t.IsGenericType && Creatable(t)) Fill(value, depth + 1);
            }
        }

        private static bool Creatable(Type t)
        {
            if (t.IsAbstract || typeof(Object).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null) return false;
            return IsEngineType(t) || t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal);
        }

        // Unity calls ISerializationCallbackReceiver around each copy it serializes.
        internal static void BeforeSerialize(object o)
        {
            ISerializationCallbackReceiver r = o as ISerializationCallbackReceiver;
            if (r == null) return;
            try { r.OnBeforeSerialize(); }
            catch (Exception e) { EngineHost.ReportException(e); }
        }

        internal static void AfterDeserialize(object o)
        {
            ISerializationCallbackReceiver r = o as ISerializationCallbackReceiver;
            if (r == null) return;
            try { r.OnAfterDeserialize(); }
            catch (Exception e) { EngineHost.ReportException(e); }
        }

        internal static FieldInfo Find(Type type, string name)
        {
            foreach (FieldInfo f in Get(type))
            {
                if (f.Name == name) return f;
                foreach (Serialization.FormerlySerializedAsAttribute a in f.GetCustomAttributes(typeof(Serialization.FormerlySerializedAsAttribute), false))
                    if (a.oldName == name) return f;
            }
            return null;
        }
    }
}
