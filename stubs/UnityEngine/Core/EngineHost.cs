// Stand-in for the Unity engine (UnityEngine): the frame driver. Unity's player loop is replaced by this
// public static API (stand-in only): the host calls Initialize once, then Frame() (or RunFrames) in a loop
// until QuitRequested, then Shutdown().
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const int DontDestroyOnLoadScene = -1;

        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> s_TimedDestroy = new List<KeyValuePair<float, Object>>();
        internal static int s_MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        private static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        private static double s_LastFrameClock;
        private static bool s_AfterSceneLoadRun;
        private static bool s_Initialized;

        static EngineHost()
        {
            SceneManager.CreateInitialScene("Main");
        }

        // Seconds of game time that one Frame() advances (unscaled). Default: 60 frames per second.
        // Zero or less: Frame() advances by the real time passed since the previous frame.
        public static float FrameDeltaTime = 1f / 60f;

        // Set by Application.Quit(); the host ends its loop and calls Shutdown().
        public static bool QuitRequested { get; internal set; }

        // Exceptions thrown by game code inside engine callbacks (logged as Unity does, and counted here).
        public static int ExceptionCount { get; private set; }
        public static Exception LastException { get; private set; }

        internal static int ActiveSceneHandle { get { return SceneManager.s_ActiveHandle; } }

        // Sets the folder that stands for Assets/Resources, the folder for Application.persistentDataPath
        // (created when missing) and the name of the first scene; runs [RuntimeInitializeOnLoadMethod(BeforeSceneLoad)] methods.
        public static void Initialize(string resourcesPath, string persistentDataPath, string firstSceneName = "Main")
        {
            s_MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Resources.RootPath = resourcesPath;
            if (!string.IsNullOrEmpty(persistentDataPath))
            {
                Directory.CreateDirectory(persistentDataPath);
                Application.s_PersistentDataPath = persistentDataPath;
                PlayerPrefs.Reload();
            }
            SceneManager.RenameActiveScene(firstSceneName);
            QuitRequested = false;
            if (!s_Initialized)
            {
                s_Initialized = true;
                // Only BeforeSceneLoad methods and, on the first frame, AfterSceneLoad methods are
                // ever run here; Unity also runs methods marked SubsystemRegistration,
                // AfterAssembliesLoaded and BeforeSplashScreen before the first scene loads.
                RunInitializeOnLoadMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
            }
        }

        // One frame of Unity's player loop.
        public static void Frame()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            float real = (float)(now - s_LastFrameClock);
            s_LastFrameClock = now;
            Frame(FrameDeltaTime > 0f ? FrameDeltaTime : real);
        }

        public static void Frame(float unscaledDeltaTime)
        {
            // The thread that runs frames is the main thread (Unity raises logMessageReceived only there).
            s_MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Time.BeginFrame(unscaledDeltaTime);
            SceneManager.ProcessPendingLoads();
            if (!s_AfterSceneLoadRun)
            {
                s_AfterSceneLoadRun = true;
                RunInitializeOnLoadMethods(RuntimeInitializeLoadType.AfterSceneLoad);
            }
            RunPendingStarts();

            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    CallOnStarted(b => b.m_FixedUpdate);
                    Coroutines.Run(Coroutines.Phase.FixedUpdate);
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }

            CallOnStarted(b => b.m_Update);
            Invoker.Run();
            Coroutines.Run(Coroutines.Phase.Update);
            Animator.UpdateAll();
            CallOnStarted(b => b.m_LateUpdate);
            Coroutines.Run(Coroutines.Phase.EndOfFrame);
            ProcessDestroys();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) Frame();
        }

        // Runs frames until the condition holds (true) or maxFrames pass (false).
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        // As Unity does when the player quits: OnApplicationQuit, then every object is destroyed.
        public static void Shutdown()
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_Awoken) Messages.Call(b, "OnApplicationQuit");
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_SceneHandle != 0 && (object)go.m_Transform.m_Parent == null) DestroyGameObject(go);
            ProcessDestroys();
        }

        // Sends OnApplicationPause / OnApplicationFocus to every behaviour, as a player does.
        public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void SendApplicationFocus(bool focused) { Broadcast("OnApplicationFocus", focused); }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_Awoken && b.m_GameObject.activeInHierarchy) Messages.Call(b, message, arg);
        }

        internal static void ReportException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            ExceptionCount++;
            LastException = e;
            Debug.LogException(e);
        }

        private static void RunInitializeOnLoadMethods(RuntimeInitializeLoadType loadType)
        {
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                foreach (AssemblyName an in entry.GetReferencedAssemblies())
                {
                    try { Assembly a = Assembly.Load(an); if (!assemblies.Contains(a)) assemblies.Add(a); }
                    catch (Exception) { }
                }
            }
            foreach (Assembly a in assemblies)
            {
                if (!ReferencesEngine(a)) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null) continue;
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        RuntimeInitializeOnLoadMethodAttribute attr = (RuntimeInitializeOnLoadMethodAttribute)Attribute.GetCustomAttribute(m, typeof(RuntimeInitializeOnLoadMethodAttribute));
                        if (attr == null || attr.loadType != loadType || m.GetParameters().Length != 0) continue;
                        try { m.Invoke(null, null); }
                        catch (Exception e) { ReportException(e); }
                    }
                }
            }
        }

        private static bool ReferencesEngine(Assembly a)
        {
            foreach (AssemblyName an in a.GetReferencedAssemblies())
                if (an.Name == "UnityEngine") return true;
            return false;
        }

        // Registry.
        internal static void Register(GameObject go) { s_GameObjects.Add(go); }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            for (int i = 0; i < s_GameObjects.Count; i++)
            {
                GameObject go = s_GameObjects[i];
                if (!go.m_Destroyed && go.m_SceneHandle != 0) yield return go;
            }
        }

        internal static IEnumerable<GameObject> AllGameObjectsIncludingAssets()
        {
            for (int i = 0; i < s_GameObjects.Count; i++)
                if (!s_GameObjects[i].m_Destroyed) yield return s_GameObjects[i];
        }

        internal static List<Object> FindSceneObjects(Type type, bool includeInactiveAndAssets)
        {
            List<Object> result = new List<Object>();
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
            {
                foreach (ScriptableObject so in s_ScriptableObjects)
                    if (!so.m_Destroyed && type.IsInstanceOfType(so)) result.Add(so);
                if (type != typeof(Object)) return result;
            }
            bool wantGameObject = type.IsAssignableFrom(typeof(GameObject));
            bool wantComponent = typeof(Component).IsAssignableFrom(type) || type.IsInterface || type == typeof(Object);
            for (int i = 0; i < s_GameObjects.Count; i++)
            {
                GameObject go = s_GameObjects[i];
                if (go.m_Destroyed) continue;
                if (!includeInactiveAndAssets && !go.activeInHierarchy) continue;
                if (wantGameObject) result.Add(go);
                if (!wantComponent) continue;
                for (int j = 0; j < go.m_Components.Count; j++)
                {
                    Component c = go.m_Components[j];
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
                }
            }
            return result;
        }

        // Components.
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null) throw new ArgumentNullException("componentType");
            if (go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.m_Transform is RectTransform)) ReplaceTransform(go);
                return go.m_Transform;
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("Cannot add component of type " + type + ".");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t == null || t.IsAbstract) continue;
                    if (t == typeof(RectTransform) && !(go.m_Transform is RectTransform)) ReplaceTransform(go);
                    else if (go.GetComponent(t) == null) AddComponent(go, t);
                }
            }
            Component c = CreateComponent(go, type);
            if (go.activeInHierarchy) AwakeAndEnable(c);
            return c;
        }

        // Creates and attaches a component without sending it any message; its serialized fields get instances.
        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            SerializedFields.Fill(c, 0);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Messages.BindLoop(mb);
                s_Behaviours.Add(mb);
            }
            return c;
        }

        internal static void ReplaceTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = go;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children) child.m_Parent = rt;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
        }

        internal static void AwakeAndEnable(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Messages.Call(b, "Awake");
            }
            if (b.m_Enabled && !b.m_EnableCalled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_EnableCalled = true;
                Messages.Call(b, "OnEnable");
            }
        }

        private static void Disable(Behaviour b)
        {
            if (!b.m_EnableCalled) return;
            b.m_EnableCalled = false;
            Messages.Call(b, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || (object)b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
            if (b.m_Enabled) AwakeAndEnable(b);
            else Disable(b);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            List<GameObject> affected = new List<GameObject>();
            CollectActiveSubtree(go, affected);
            foreach (GameObject g in affected)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (g.activeInHierarchy != nowActive) break;
                    if (nowActive) AwakeAndEnable(c);
                    else
                    {
                        Behaviour b = c as Behaviour;
                        if (b == null) continue;
                        Disable(b);
                        if (b is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)b);
                    }
                }
            }
        }

        private static void CollectActiveSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                if (child.m_GameObject.m_ActiveSelf) CollectActiveSubtree(child.m_GameObject, list);
        }

        private static void CollectSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) CollectSubtree(child.m_GameObject, list);
        }

        // Frame phases.
        private static void RunPendingStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in s_Behaviours.ToArray())
                {
                    if (b.m_Started || !b.m_EnableCalled || b.m_Destroyed) continue;
                    b.m_Started = true;
                    any = true;
                    Messages.CallStart(b);
                }
                if (!any) return;
            }
        }

        private static void CallOnStarted(Func<MonoBehaviour, Action> pick)
        {
            MonoBehaviour[] snapshot = s_Behaviours.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                MonoBehaviour b = snapshot[i];
                if (!b.m_Started || !b.m_EnableCalled || b.m_Destroyed) continue;
                Action a = pick(b);
                if (a == null) continue;
                try { a(); }
                catch (Exception e) { ReportException(e); }
            }
        }

        // Destruction.
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay > 0f) s_TimedDestroy.Add(new KeyValuePair<float, Object>(Time.s_Time + delay, obj));
            else if (!obj.m_DestroyPending)
            {
                obj.m_DestroyPending = true;
                s_PendingDestroy.Add(obj);
            }
        }

        private static void ProcessDestroys()
        {
            for (int i = s_TimedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_TimedDestroy[i].Key > Time.s_Time) continue;
                Object o = s_TimedDestroy[i].Value;
                s_TimedDestroy.RemoveAt(i);
                if (!o.m_DestroyPending) { o.m_DestroyPending = true; s_PendingDestroy.Add(o); }
            }
            for (int guard = 0; guard < 64 && s_PendingDestroy.Count > 0; guard++)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (o.m_Destroyed) continue;
                    try { o.DestroyNow(); }
                    catch (Exception e) { ReportException(e); }
                }
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            List<GameObject> all = new List<GameObject>();
            CollectSubtree(go, all);
            foreach (GameObject g in all) g.m_DestroyPending = true;
            if (go.activeInHierarchy)
            {
                foreach (GameObject g in all)
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b != null && !b.m_Destroyed) Disable(b);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.m_Awoken && !b.m_Destroyed) Messages.Call(b, "OnDestroy");
                }
            }
            if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components) ForgetComponent(c);
                g.m_Destroyed = true;
                s_GameObjects.Remove(g);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                return;
            }
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                Disable(b);
                if (b.m_Awoken) Messages.Call(b, "OnDestroy");
            }
            ForgetComponent(c);
            if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
        }

        private static void ForgetComponent(Component c)
        {
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Remove(mb);
            Coroutines.StopAll(mb);
            Invoker.Cancel(mb, null);
        }

        // Scene change: every object of the unloaded scenes goes.
        internal static void DestroySceneObjects(Predicate<int> sceneHandle)
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && sceneHandle(go.m_SceneHandle)) DestroyGameObject(go);
        }

        internal static void SendLevelWasLoaded(int level)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_Awoken && b.m_GameObject.activeInHierarchy && Messages.FindMethod(b.GetType(), "OnLevelWasLoaded", 1) != null)
                    Messages.Call(b, "OnLevelWasLoaded", level);
        }
    }
}
