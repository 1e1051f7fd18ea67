// Stand-in for the Unity engine (UnityEngine): Light, TextMesh and the lightmap settings; plain: values are kept.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
        public int cullingMask { get; set; } = -1;
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public float offsetZ { get; set; }
        public bool richText { get; set; } = true;
    }

    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
        public Texture2D lightmapColor { get { return lightmapFar; } set { lightmapFar = value; } }
        public Texture2D lightmapDir { get { return lightmapNear; } set { lightmapNear = value; } }
        public Texture2D shadowMask { get; set; }
    }

    public sealed class LightmapSettings : Object
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightmapsMode lightmapsMode { get; set; }
        public static LightProbes lightProbes { get; set; }
    }

    public enum LightmapsMode
    {
        NonDirectional = 0,
        CombinedDirectional = 1,
        SeparateDirectional = 2,
        SingleLighmap = 0,
        DualLightmaps = 2,
        Directional = 1
    }

    public sealed class LightProbes : Object
    {
        /// <summary>
        /// This is always 0, where Unity reports the number of baked light probes.
        /// </summary>
        public int count { get { return 0; } }
    }

    public sealed class RenderSettings : Object
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; }
        public static Color ambientLight { get; set; } = Color.gray;
        public static Material skybox { get; set; }
    }

    public sealed class QualitySettings : Object
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static float shadowDistance { get; set; } = 150f;
        /// <summary>
        /// The level is always 0, setting it is ignored, and names lists only "Default", where
        /// Unity uses the project's configured quality levels.
        /// </summary>
        public static int GetQualityLevel() { return 0; }
        public static void SetQualityLevel(int index) { }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
        public static string[] names { get { return new[] { "Default" }; } }
    }
}
