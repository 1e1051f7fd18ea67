// Stand-in for the Unity engine (UnityEngine): builds a prefab template from its description (format in
// Resources.cs). The template is in no scene: it gets no messages until Instantiate copies it.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class PrefabBuilder
    {
        internal static GameObject Build(JObject description, string defaultName)
        {
            List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();
            GameObject root = BuildObject(description, defaultName, pending);
            GameObject previous = AssetReader.s_RefRoot;
            AssetReader.s_RefRoot = root;
            try
            {
                foreach (KeyValuePair<Component, JObject> p in pending)
                {
                    foreach (KeyValuePair<string, JToken> field in p.Value)
                    {
                        try { AssetReader.SetMember(p.Key, field.Key, field.Value); }
                        catch (Exception e) { Debug.LogError("Resources: prefab " + root.name + ", " + p.Key.GetType().Name + "." + field.Key + ": " + e.Message); }
                    }
                    SerializedFields.AfterDeserialize(p.Key);
                }
            }
            finally
            {
                AssetReader.s_RefRoot = previous;
            }
            return root;
        }

        private static GameObject BuildObject(JObject d, string defaultName, List<KeyValuePair<Component, JObject>> pending)
        {
            string nestedPrefab = (string)d["prefab"];
            GameObject go;
            if (nestedPrefab != null)
            {
                GameObject template = Resources.Load<GameObject>(nestedPrefab);
                if (template == null) throw new UnityException("Resources: nested prefab '" + nestedPrefab + "' not found.");
                go = Cloner.CloneHierarchy(template, null, false, false, Vector3.zero, Quaternion.identity, new Dictionary<object, object>(), false);
                go.SetSceneRecursive(0);
            }
            else
            {
                bool rect = (bool?)d["rect"] ?? false;
                JArray comps = d["components"] as JArray;
                if (comps != null)
                    foreach (JToken c in comps)
                        if ((string)c["type"] == "UnityEngine.RectTransform") rect = true;
                go = new GameObject((string)d["name"] ?? defaultName, 0, rect);
            }
            if (d["name"] != null) go.name = (string)d["name"];
            if (d["active"] != null) go.m_ActiveSelf = (bool)d["active"];
            if (d["tag"] != null) go.tag = (string)d["tag"];
            if (d["layer"] != null) go.layer = (int)d["layer"];
            Transform t = go.transform;
            if (d["position"] != null) t.m_LocalPosition = (Vector3)AssetReader.Convert(d["position"], typeof(Vector3));
            if (d["rotation"] != null) t.m_LocalRotation = Quaternion.Euler((Vector3)AssetReader.Convert(d["rotation"], typeof(Vector3)));
            if (d["scale"] != null) t.m_LocalScale = (Vector3)AssetReader.Convert(d["scale"], typeof(Vector3));

            JArray components = d["components"] as JArray;
            if (components != null)
            {
                HashSet<Component> described = new HashSet<Component>();
                foreach (JObject c in components)
                {
                    string typeName = (string)c["type"];
                    Type type = TypeResolver.Find(typeName);
                    if (type == null)
                    {
                        Debug.LogError("Resources: component type '" + typeName + "' not found (prefab object " + go.name + ").");
                        continue;
                    }
                    Component component;
                    if (typeof(Transform).IsAssignableFrom(type)) component = go.transform;
                    else
                    {
                        foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                            foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                                if (r != null && !r.IsAbstract && !typeof(Transform).IsAssignableFrom(r) && go.GetComponent(r) == null) EngineHost.CreateComponent(go, r);
                        component = go.GetComponent(type);
                        if (component == null || component.GetType() != type || described.Contains(component)) component = EngineHost.CreateComponent(go, type);
                    }
                    described.Add(component);
                    if (c["enabled"] != null && component is Behaviour) ((Behaviour)component).m_Enabled = (bool)c["enabled"];
                    JObject fields = c["fields"] as JObject;
                    pending.Add(new KeyValuePair<Component, JObject>(component, fields ?? new JObject()));
                }
            }

            JArray children = d["children"] as JArray;
            if (children != null)
            {
                foreach (JObject childDesc in children)
                {
                    GameObject child = BuildObject(childDesc, "GameObject", pending);
                    child.m_Transform.m_Parent = t;
                    t.m_Children.Add(child.m_Transform);
                }
            }
            return go;
        }
    }
}
