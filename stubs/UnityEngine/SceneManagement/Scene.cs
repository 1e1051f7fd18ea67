// Stand-in for the Unity engine (UnityEngine.SceneManagement): Scene, a handle to a scene kept by SceneManager.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        internal int handle { get { return m_Handle; } }

        private SceneManager.SceneData Data
        {
            get
            {
                SceneManager.SceneData d;
                SceneManager.s_Scenes.TryGetValue(m_Handle, out d);
                return d;
            }
        }

        public string name { get { SceneManager.SceneData d = Data; return d == null ? null : d.name; } }
        /// <summary>
        /// This stub always builds the path from the name under Assets/Scenes, while Unity returns
        /// the scene's actual asset path.
        /// </summary>
        public string path { get { SceneManager.SceneData d = Data; return d == null ? null : "Assets/Scenes/" + d.name + ".unity"; } }
        public int buildIndex { get { SceneManager.SceneData d = Data; return d == null ? -1 : d.buildIndex; } }
        public bool isLoaded { get { SceneManager.SceneData d = Data; return d != null && d.loaded; } }
        /// <summary>
        /// This is a fixed false here, while in Unity it reports unsaved changes made in the
        /// Editor.
        /// </summary>
        public bool isDirty { get { return false; } }
        public int rootCount { get { return GetRootGameObjects().Length; } }

        public bool IsValid() { return Data != null; }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in EngineHost.AllGameObjects())
                if (go.m_SceneHandle == m_Handle && (object)go.m_Transform.m_Parent == null) roots.Add(go);
            return roots.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
        public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }
}
