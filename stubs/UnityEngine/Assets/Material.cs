// Stand-in for the Unity engine (UnityEngine): Material and Shader; property values are kept so that
// what is set is read back; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Values are kept by property name with no shader behind them, so HasProperty is always true,
    /// while Unity answers by the properties its shader declares.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();

        public Material() { shader = new Shader(); }

        public Material(Shader shader) { this.shader = shader; }

        public Material(string contents) { shader = new Shader { name = contents }; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Values = new Dictionary<string, object>(source.m_Values);
            m_Keywords = new HashSet<string>(source.m_Keywords);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public int passCount { get { return 1; } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public string[] shaderKeywords { get { return new List<string>(m_Keywords).ToArray(); } set { m_Keywords.Clear(); foreach (string k in value) m_Keywords.Add(k); } }

        private static string Key(int id) { return Shader.NameOf(id); }

        private T Get<T>(string name, T fallback)
        {
            object v;
            return m_Values.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }

        public bool HasProperty(string name) { return true; }
        public bool HasProperty(int nameID) { return true; }

        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Key(nameID), value); }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public Color GetColor(int nameID) { return GetColor(Key(nameID)); }
        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Key(nameID), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int nameID) { return GetFloat(Key(nameID)); }
        public void SetInt(string name, int value) { SetFloat(name, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Key(nameID), value); }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public Vector4 GetVector(int nameID) { return GetVector(Key(nameID)); }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Key(nameID), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public Texture GetTexture(int nameID) { return GetTexture(Key(nameID)); }
        public void SetTextureOffset(string name, Vector2 value) { m_Values[name + "_ST_Offset"] = value; }
        public void SetTextureOffset(int nameID, Vector2 value) { SetTextureOffset(Key(nameID), value); }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_Offset", Vector2.zero); }
        public Vector2 GetTextureOffset(int nameID) { return GetTextureOffset(Key(nameID)); }
        public void SetTextureScale(string name, Vector2 value) { m_Values[name + "_ST_Scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_Scale", Vector2.one); }
        public void SetMatrix(string name, Matrix4x4 value) { m_Values[name] = value; }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
        public bool SetPass(int pass) { return true; }
        public void CopyPropertiesFromMaterial(Material mat) { foreach (KeyValuePair<string, object> e in mat.m_Values) m_Values[e.Key] = e.Value; }
    }

    public sealed class Shader : Object
    {
        private static readonly List<string> s_Properties = new List<string>();
        private static readonly HashSet<string> s_GlobalKeywords = new HashSet<string>();

        /// <summary>
        /// Any name gives a new Shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            lock (s_Properties)
            {
                int i = s_Properties.IndexOf(name);
                if (i < 0) { s_Properties.Add(name); i = s_Properties.Count - 1; }
                return i;
            }
        }

        internal static string NameOf(int id)
        {
            lock (s_Properties) return id >= 0 && id < s_Properties.Count ? s_Properties[id] : "#" + id;
        }

        public static void EnableKeyword(string keyword) { s_GlobalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_GlobalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return s_GlobalKeywords.Contains(keyword); }
        /// <summary>
        /// Global values are dropped here; Unity keeps them for every shader.
        /// </summary>
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalColor(string name, Color value) { }
        public static void SetGlobalVector(string name, Vector4 value) { }
        public static void SetGlobalTexture(string name, Texture value) { }

        public bool isSupported { get { return true; } }
        public int maximumLOD { get; set; }
    }
}
