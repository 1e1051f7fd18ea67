// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager. Scenes are not written:
// loading a scene gives an empty scene of that name (objects not kept by DontDestroyOnLoad go), at the start
// of the next frame, and raises sceneLoaded / activeSceneChanged and the legacy OnLevelWasLoaded message.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        internal sealed class SceneData
        {
            public string name;
            public int buildIndex;
            public bool loaded;
        }

        private sealed class PendingLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation operation;
        }

        internal static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        internal static int s_ActiveHandle;
        private static int s_NextHandle = 1;
        private static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        private static readonly List<string> s_BuildIndexes = new List<string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Counts the DontDestroyOnLoad entry too, since it is kept as loaded, unlike Unity, whose
        /// sceneCount leaves that scene out.
        /// </summary>
        public static int sceneCount { get { int n = 0; foreach (SceneData d in s_Scenes.Values) if (d.loaded) n++; return n; } }
        public static int sceneCountInBuildSettings { get { return s_BuildIndexes.Count; } }

        internal static void CreateInitialScene(string name)
        {
            s_Scenes[EngineHost.DontDestroyOnLoadScene] = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
            s_ActiveHandle = NewScene(name);
        }

        internal static void RenameActiveScene(string name)
        {
            s_Scenes[s_ActiveHandle].name = name;
            s_Scenes[s_ActiveHandle].buildIndex = BuildIndexOf(name);
        }

        private static int BuildIndexOf(string name)
        {
            int i = s_BuildIndexes.IndexOf(name);
            if (i < 0) { s_BuildIndexes.Add(name); i = s_BuildIndexes.Count - 1; }
            return i;
        }

        private static int NewScene(string name)
        {
            int handle = s_NextHandle++;
            s_Scenes[handle] = new SceneData { name = name, buildIndex = BuildIndexOf(name), loaded = true };
            return handle;
        }

        public static Scene GetActiveScene() { return new Scene(s_ActiveHandle); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scene old = GetActiveScene();
            s_ActiveHandle = scene.handle;
            if (activeSceneChanged != null && old != scene) activeSceneChanged(old, scene);
            return true;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene) { go.SetSceneRecursive(scene.handle); }

        public static Scene GetSceneByName(string name)
        {
            foreach (KeyValuePair<int, SceneData> e in s_Scenes)
                if (e.Value.loaded && e.Value.name == name && e.Key != EngineHost.DontDestroyOnLoadScene) return new Scene(e.Key);
            return new Scene(0);
        }

        public static Scene GetSceneAt(int index)
        {
            int n = 0;
            foreach (KeyValuePair<int, SceneData> e in s_Scenes)
            {
                if (!e.Value.loaded || e.Key == EngineHost.DontDestroyOnLoadScene) continue;
                // An index out of range gives an invalid scene here, unlike Unity, which throws an
                // ArgumentException.
                if (n++ == index) return new Scene(e.Key);
            }
            return new Scene(0);
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single); }

        /// <summary>
        /// An unknown build index becomes a scene named "Scene" plus the index, unlike Unity, which
        /// logs an error and loads nothing.
        /// </summary>
        private static string NameOf(int buildIndex) { return buildIndex >= 0 && buildIndex < s_BuildIndexes.Count ? s_BuildIndexes[buildIndex] : "Scene" + buildIndex; }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Scene s = GetSceneByName(sceneName);
            AsyncOperation op = new AsyncOperation();
            if (s.IsValid()) Unload(s);
            op.Complete();
            return op;
        }

        private static AsyncOperation Queue(string name, LoadSceneMode mode)
        {
            PendingLoad p = new PendingLoad { name = name, mode = mode, operation = new AsyncOperation() };
            s_Pending.Add(p);
            return p.operation;
        }

        private static void Unload(Scene s)
        {
            int handle = s.handle;
            EngineHost.DestroySceneObjects(h => h == handle);
            s_Scenes[handle].loaded = false;
            if (sceneUnloaded != null) sceneUnloaded(s);
        }

        // Called by the frame driver at the start of a frame.
        internal static void ProcessPendingLoads()
        {
            while (s_Pending.Count > 0)
            {
                PendingLoad p = s_Pending[0];
                s_Pending.RemoveAt(0);
                if (!p.operation.allowSceneActivation)
                {
                    p.operation.m_Progress = 0.9f;
                    s_Pending.Insert(0, p);
                    return;
                }
                Scene old = GetActiveScene();
                if (p.mode == LoadSceneMode.Single)
                {
                    foreach (KeyValuePair<int, SceneData> e in new List<KeyValuePair<int, SceneData>>(s_Scenes))
                        if (e.Value.loaded && e.Key != EngineHost.DontDestroyOnLoadScene) Unload(new Scene(e.Key));
                }
                Scene scene = new Scene(NewScene(p.name));
                if (p.mode == LoadSceneMode.Single)
                {
                    s_ActiveHandle = scene.handle;
                    Time.LevelLoaded();
                }
                if (p.mode == LoadSceneMode.Single) EngineHost.SendLevelWasLoaded(scene.buildIndex);
                if (sceneLoaded != null) sceneLoaded(scene, p.mode);
                if (p.mode == LoadSceneMode.Single && activeSceneChanged != null) activeSceneChanged(old, scene);
                p.operation.Complete();
            }
        }
    }
}
