// Stand-in for the Unity engine (UnityEngine): Object.Instantiate. A GameObject (or a component's GameObject)
// is copied with its whole hierarchy: names, tags, layers, active flags, transforms and components with their
// serialized fields; references to objects inside the copied hierarchy point at the copies. The copy is then
// placed in the scene, which sends Awake/OnEnable when it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation)
        {
            GameObject srcGo = original as GameObject;
            Component srcComponent = original as Component;
            if (srcComponent != null) srcGo = srcComponent.gameObject;
            if (srcGo != null)
            {
                Dictionary<object, object> map = new Dictionary<object, object>(ReferenceComparer.Instance);
                GameObject clone = CloneHierarchy(srcGo, parent, worldSpace, setPose, position, rotation, map, true);
                object result;
                map.TryGetValue(original, out result);
                return (Object)result ?? clone;
            }
            ScriptableObject so = original as ScriptableObject;
            if (so != null)
            {
                ScriptableObject copy = ScriptableObject.CreateBlank(so.GetType());
                CopyFields(so, copy, new Dictionary<object, object>(ReferenceComparer.Instance));
                copy.name = so.name + "(Clone)";
                copy.SendCreated();
                return copy;
            }
            Material mat = original as Material;
            if (mat != null) return new Material(mat) { name = mat.name + "(Clone)" };
            Object other = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyAllFields(original, other, original.GetType());
            other.name = original.name + "(Clone)";
            return other;
        }

        // Builds the copy outside any scene, copies the fields, then attaches it (sending Awake/OnEnable when active).
        internal static GameObject CloneHierarchy(GameObject src, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation, Dictionary<object, object> map, bool rename)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = Build(src, map, pairs);
            if (rename) clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                if (p.Key is Transform) continue;
                CopyFields(p.Key, p.Value, map);
                Behaviour sb = p.Key as Behaviour;
                if (sb != null) ((Behaviour)p.Value).m_Enabled = sb.m_Enabled;
            }
            Transform t = clone.m_Transform;
            Vector3 srcWorldPos = src.m_Transform.position;
            Quaternion srcWorldRot = src.m_Transform.rotation;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                clone.SetSceneRecursive(parent.m_GameObject.m_SceneHandle);
            }
            else
            {
                clone.SetSceneRecursive(EngineHost.ActiveSceneHandle);
            }
            RectTransform srcRect = src.m_Transform as RectTransform;
            if (srcRect != null && parent != null && !worldSpace && !setPose) ((RectTransform)t).anchoredPosition = srcRect.anchoredPosition;
            if (setPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else if (worldSpace || parent == null)
            {
                t.position = srcWorldPos;
                t.rotation = srcWorldRot;
            }
            if (clone.activeInHierarchy) EngineHost.ActiveChanged(clone, true);
            return clone;
        }

        private static GameObject Build(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, 0, src.m_Transform is RectTransform);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            map[src] = go;
            Transform st = src.m_Transform, dt = go.m_Transform;
            map[st] = dt;
            CopyAllFields(st, dt, st.GetType());
            pairs.Add(new KeyValuePair<Component, Component>(st, dt));
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = EngineHost.CreateComponent(go, c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject childCopy = Build(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = dt;
                dt.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        // Transform state (position, rotation, scale, RectTransform layout) is copied field by field.
        private static void CopyAllFields(object src, object dst, Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.Name == "m_Parent" || f.Name == "m_GameObject") continue;
                    f.SetValue(dst, f.GetValue(src));
                }
            }
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            SerializedFields.BeforeSerialize(src);
            foreach (FieldInfo f in SerializedFields.Get(src.GetType()))
                f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
            SerializedFields.AfterDeserialize(dst);
        }

        private static object CloneValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            Object uo = value as Object;
            if ((object)uo != null)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (depth > 10) return null;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CloneValue(item, map, depth + 1));
                return copy;
            }
            if (SerializedFields.IsEngineType(t) && t.IsValueType) return value;
            if (!SerializedFields.IsSerializableType(t))
            {
                if (t.IsGenericType && value is IEnumerable && t.GetConstructor(new[] { t }) == null)
                {
                    try { return Activator.CreateInstance(t, value); }
                    catch (Exception) { return value; }
                }
                return value;
            }
            object result;
            if (t.IsValueType) result = value;
            else
            {
                try { result = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { result = FormatterServices.GetUninitializedObject(t); }
            }
            SerializedFields.BeforeSerialize(value);
            foreach (FieldInfo f in SerializedFields.Get(t))
                f.SetValue(result, CloneValue(f.GetValue(value), map, depth + 1));
            SerializedFields.AfterDeserialize(result);
            return result;
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
        }
    }
}
