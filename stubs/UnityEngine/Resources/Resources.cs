// Stand-in for the Unity engine (UnityEngine): Resources, read from a folder that stands for Assets/Resources
// (EngineHost.Initialize sets it; default: "Resources" beside the program).
//
// Files, for an asset path P (forward slashes, no extension, as in Resources.Load("UI/Menus/Menu_Login")):
// - P.prefab.json  a prefab (GameObject). Load gives a template that is in no scene (it gets no messages and
//                  Find functions do not see it); Instantiate copies it into the scene. Format:
//     {
//       "name": "Menu_Login",                 optional; default: the file name
//       "active": true, "tag": "Untagged", "layer": 5,      optional
//       "rect": true,                         optional; use a RectTransform (also when a component is UnityEngine.RectTransform)
//       "position": [0,0,0], "rotation": [0,0,0], "scale": [1,1,1],   optional local values (rotation in Euler degrees)
//       "components": [
//         { "type": "Menu_Login",             full type name (namespace.Class, Outer+Inner) of any loaded assembly
//           "enabled": true,                  optional
//           "fields": { "someInt": 3, "someVector": [1,2,3], "someColor": {"r":1,"g":0,"b":0,"a":1},
//                       "label": { "ref": "Panel/Title", "component": "UnityEngine.UI.Text" },
//                       "icon": { "resource": "Sprites/Icon" }, "list": [ ... ] } }
//       ],
//       "children": [ { ...the same shape... }, { "prefab": "Other/Prefab", "name": "Optional new name" } ]
//     }
//   "fields" sets serialized fields (public or [SerializeField], or FormerlySerializedAs names) and, failing that,
//   writable properties. Values are JSON as Newtonsoft reads them; vectors/colors/quaternions may be arrays.
//   An object field takes { "ref": "path/from/root" } (a GameObject, Transform or component inside this prefab;
//   "" is the root; "component" picks a type when the field's type is broad), { "resource": "Path" } or a plain
//   "Path" string (another resource), or null. A UnityEvent takes
//   { "persistentCalls": [ { "target": {"ref": ".."}, "methodName": "OnClick", "intArgument": 1 } ] }.
// - P.asset.json   a ScriptableObject: a new instance of the requested type, or of "$type" (full type name),
//                  populated by Newtonsoft from its serialized fields ({"field": value, ...}); object fields as above
//                  (resource or path string). P.json serves too when the requested type is a ScriptableObject.
//                  Asked for as a RuntimeAnimatorController: an Animator controller (format in Animator.cs).
// - P.<any other extension> (or P.json) a TextAsset (text and bytes of the file).
// - Missing art (Sprite, Texture2D, Material, AudioClip, AudioMixer, Mesh, Font, ... any other Object type):
//   a blank placeholder named after the last path part, even without a file.
// Loads are cached (the same asset object is returned again) until UnloadAsset.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static string s_RootPath;
        private static readonly Dictionary<string, List<Object>> s_Cache = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);

        public static string RootPath
        {
            get { return s_RootPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
            internal set { s_RootPath = value; lock (s_Cache) s_Cache.Clear(); }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = Normalize(path);
            Type type = systemTypeInstance ?? typeof(Object);
            lock (s_Cache)
            {
                List<Object> cached;
                if (s_Cache.TryGetValue(path, out cached))
                {
                    foreach (Object o in cached)
                    {
                        if (!o) continue;
                        Object match = Match(o, type);
                        if (match != null) return match;
                    }
                }
                Object asset = LoadAsset(path, type);
                if (asset == null) return null;
                if (cached == null) s_Cache[path] = cached = new List<Object>();
                cached.Add(asset);
                return Match(asset, type);
            }
        }

        private static Object Match(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            GameObject go = asset as GameObject;
            if (go != null && (typeof(Component).IsAssignableFrom(type) || type.IsInterface)) return go.GetComponent(type) as Object;
            return null;
        }

        private static string Normalize(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        // As Unity's, paths are case-insensitive: per path part the exact entry, else one that matches ignoring case.
        private static string Entry(string dir, string name, bool file)
        {
            string exact = Path.Combine(dir, name);
            if (file ? File.Exists(exact) : Directory.Exists(exact)) return exact;
            string[] entries = file ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
            Array.Sort(entries, StringComparer.Ordinal);
            foreach (string e in entries)
                if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }

        private static string Folder(string path)
        {
            string dir = Directory.Exists(RootPath) ? RootPath : null;
            if (path.Length == 0) return dir;
            foreach (string part in path.Split('/'))
                if (dir != null) dir = Entry(dir, part, false);
            return dir;
        }

        private static string FilePath(string path, string suffix)
        {
            int slash = path.LastIndexOf('/');
            string dir = Folder(slash < 0 ? "" : path.Substring(0, slash));
            return dir == null ? null : Entry(dir, path.Substring(slash + 1) + suffix, true);
        }

        private static string AnyFile(string path)
        {
            int slash = path.LastIndexOf('/');
            string dir = Folder(slash < 0 ? "" : path.Substring(0, slash));
            if (dir == null) return null;
            string fileName = path.Substring(slash + 1);
            string best = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                string own = Path.GetFileName(f);
                if (!own.StartsWith(fileName + ".", StringComparison.OrdinalIgnoreCase)) continue;
                string rest = own.Substring(fileName.Length);
                if (rest.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) || rest.IndexOf('.', 1) >= 0) continue;
                if (best == null || string.CompareOrdinal(f, best) < 0) best = f;
            }
            return best;
        }

        // The file's own spelling of the requested name (the match ignores case, so it has the same length).
        private static string OwnName(string file, int length)
        {
            return Path.GetFileName(file).Substring(0, length);
        }

        private static Object LoadAsset(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            bool wantObject = type == typeof(Object);
            if (wantObject || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                string prefab = FilePath(path, ".prefab.json");
                if (prefab != null) return PrefabBuilder.Build(JObject.Parse(File.ReadAllText(prefab)), OwnName(prefab, name.Length));
                if (!wantObject) return null;
            }
            if (type == typeof(RuntimeAnimatorController))
            {
                string controller = FilePath(path, ".asset.json");
                if (controller != null) return RuntimeAnimatorController.Read(File.ReadAllText(controller), OwnName(controller, name.Length));
            }
            if (wantObject || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string asset = FilePath(path, ".asset.json");
                if (asset == null && !wantObject) asset = FilePath(path, ".json");
                if (asset != null)
                {
                    ScriptableObject so = AssetReader.ReadScriptableObject(File.ReadAllText(asset), type, OwnName(asset, name.Length));
                    if (so != null || !wantObject) return so;
                }
                if (!wantObject) return null;
            }
            if (wantObject || type == typeof(TextAsset))
            {
                string file = AnyFile(path);
                if (file == null) return null;
                return new TextAsset(File.ReadAllBytes(file)) { name = OwnName(file, name.Length) };
            }
            if (type.IsAbstract) return null;
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            path = Normalize(path);
            List<Object> result = new List<Object>();
            string dir = Folder(path);
            if (dir != null)
            {
                List<string> assetPaths = new List<string>();
                string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files)
                {
                    if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                    string rel = f.Substring(RootPath.Length).Replace(Path.DirectorySeparatorChar, '/').Trim('/');
                    int dot = rel.IndexOf('.', rel.LastIndexOf('/') + 1);
                    if (dot >= 0) rel = rel.Substring(0, dot);
                    if (!assetPaths.Contains(rel)) assetPaths.Add(rel);
                }
                foreach (string p in assetPaths)
                {
                    Object o = Load(p, systemTypeInstance);
                    if (o != null) result.Add(o);
                }
            }
            else
            {
                Object o = Load(path, systemTypeInstance);
                if (o != null) result.Add(o);
            }
            return result.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest();
            request.m_Asset = Load(path, type);
            request.Complete();
            return request;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            lock (s_Cache)
            {
                foreach (List<Object> list in s_Cache.Values) list.Remove(assetToUnload);
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static Object[] FindObjectsOfTypeAll(Type type) { return EngineHost.FindSceneObjects(type, true).ToArray(); }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<Object> all = EngineHost.FindSceneObjects(typeof(T), true);
            T[] result = new T[all.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)all[i];
            return result;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset { get { return m_Asset; } }
    }
}
