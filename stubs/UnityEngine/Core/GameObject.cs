// Stand-in for the Unity engine (UnityEngine): GameObject, a working object model (components, hierarchy,
// active state, scene membership, messages).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        // 0: not in a scene (a prefab loaded from Resources); otherwise the handle of its scene.
        internal int m_SceneHandle;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, EngineHost.ActiveSceneHandle) { }

        public GameObject(string name, params Type[] components) : this(name, EngineHost.ActiveSceneHandle)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, int sceneHandle, bool rect = false)
        {
            this.name = name;
            m_SceneHandle = sceneHandle;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, and null becomes "Untagged"; Unity throws a UnityException
        /// for a tag that is not defined in the Tag Manager.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                return m_SceneHandle != 0 && !m_Destroyed && ActiveChain;
            }
        }

        // Every ancestor is active (a prefab loaded from Resources answers queries as if it were in a scene).
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public bool isStatic { get; set; }
        public Scene scene { get { return new Scene(m_SceneHandle); } }

        /// <summary>
        /// Any string is simply compared here; Unity reports a tag that is not defined in the Tag
        /// Manager as an error.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) EngineHost.ActiveChanged(this, nowActive);
        }

        [Obsolete]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        internal void SetSceneRecursive(int handle)
        {
            m_SceneHandle = handle;
            for (int i = 0; i < m_Transform.m_Children.Count; i++) m_Transform.m_Children[i].m_GameObject.SetSceneRecursive(handle);
        }

        // Components.
        public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            CollectComponents(type, list, false);
            return list.ToArray();
        }

        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in GetComponents(typeof(T))) results.Add((T)(object)c);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || ActiveChain)
            {
                Component c = GetComponent(type);
                if (c != null) return c;
            }
            for (int i = 0; i < m_Transform.m_Children.Count; i++)
            {
                GameObject child = m_Transform.m_Children[i].m_GameObject;
                if (!includeInactive && !child.m_ActiveSelf) continue;
                Component c = child.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectComponents(type, list, true, includeInactive, true);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return Cast<T>(GetComponentsInChildren(typeof(T), false)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (Component c in GetComponentsInChildren(typeof(T), includeInactive)) results.Add((T)(object)c);
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.ActiveChain) continue;
                Component c = t.m_GameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.ActiveChain) continue;
                t.m_GameObject.CollectComponents(type, list, false);
            }
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>() { return Cast<T>(GetComponentsInParent(typeof(T), false)); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return Cast<T>(GetComponentsInParent(typeof(T), includeInactive)); }

        internal void CollectComponents(Type type, List<Component> list, bool recursive, bool includeInactive = true, bool isTop = true)
        {
            bool skipSelf = recursive && !includeInactive && !ActiveChain;
            if (!skipSelf)
            {
                for (int i = 0; i < m_Components.Count; i++)
                {
                    Component c = m_Components[i];
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
                }
            }
            if (!recursive) return;
            for (int i = 0; i < m_Transform.m_Children.Count; i++)
            {
                GameObject child = m_Transform.m_Children[i].m_GameObject;
                if (!includeInactive && !child.m_ActiveSelf) continue;
                child.CollectComponents(type, list, true, includeInactive, false);
            }
        }

        internal static T[] Cast<T>(Component[] components)
        {
            T[] result = new T[components.Length];
            for (int i = 0; i < components.Length; i++) result[i] = (T)(object)components[i];
            return result;
        }

        // Messages.
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                received |= Messages.Send(t.m_GameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        private bool Broadcast(string methodName, object parameter)
        {
            if (!activeInHierarchy) return false;
            bool received = Messages.Send(this, methodName, parameter);
            Transform[] children = m_Transform.m_Children.ToArray();
            foreach (Transform child in children) received |= child.m_GameObject.Broadcast(methodName, parameter);
            return received;
        }

        // Finding.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                bool rooted = name[0] == '/';
                string path = rooted ? name.Substring(1) : name;
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in EngineHost.AllGameObjects())
                {
                    if (!go.activeInHierarchy || go.name != first) continue;
                    if (rooted && go.m_Transform.m_Parent != null) continue;
                    if (slash < 0) return go;
                    Transform t = go.m_Transform.Find(path.Substring(slash + 1));
                    if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.AllGameObjects())
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag;
        /// Unity throws a UnityException for it in both.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.AllGameObjects())
                if (go.activeInHierarchy && go.m_Tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineHost.AllGameObjects())
                if (go.activeInHierarchy && go.m_Tag == tag) list.Add(go);
            return list.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            // The mesh here has only a name and is otherwise empty; Unity assigns the primitive's
            // built-in mesh, and the renderer gets a default material.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>();
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Quad: go.AddComponent<MeshCollider>(); break;
                case PrimitiveType.Plane: go.AddComponent<MeshCollider>(); break;
                // Cube, Capsule and Cylinder all get a BoxCollider here; Unity gives Capsule and
                // Cylinder a CapsuleCollider.
                default: go.AddComponent<BoxCollider>(); break;
            }
            return go;
        }

        internal override void DestroyNow() { EngineHost.DestroyGameObject(this); }
    }
}
