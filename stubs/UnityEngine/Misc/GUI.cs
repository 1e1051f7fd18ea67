// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI, Gizmos, GL and Graphics; plain: nothing is
// drawn, buttons are never pressed, text sizes are estimated.
using System;

namespace UnityEngine
{
    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class GUILayout
    {
        public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
    }

    public sealed class GUILayoutOption
    {
    }

    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    [Serializable]
    public sealed class GUIStyle
    {
        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            // border and padding below are the same RectOffset objects as in other, so editing the
            // copy's offsets also changes the source style. In Unity the copied style has offsets
            // of its own.
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            border = other.border;
            padding = other.padding;
        }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public RectOffset border { get; set; } = new RectOffset();
        public RectOffset padding { get; set; } = new RectOffset();
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }

        public Vector2 CalcSize(GUIContent content)
        {
            // Width is estimated as 0.6 of the font size per character plus horizontal padding,
            // and height as 1.2 of the font size plus vertical padding. A fontSize of 0 counts as
            // 13, so "abc" with no padding gives 23.4 by 15.6, where Unity measures the actual
            // font.
            float size = fontSize > 0 ? fontSize : 13f;
            string text = content == null || content.text == null ? "" : content.text;
            return new Vector2(text.Length * size * 0.6f + padding.horizontal, size * 1.2f + padding.vertical);
        }
    }

    [Serializable]
    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    [Serializable]
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }

        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    [Serializable]
    public class GUIContent
    {
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }

        public string text { get; set; } = "";
    }

    public sealed class Event
    {
        public static Event current { get; set; } = new Event();

        public EventType type { get; set; } = EventType.Layout;
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        ScrollWheel = 6,
        Repaint = 7,
        Layout = 8,
        Used = 12
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
    }

    public sealed class GL
    {
        public const int LINES = 1;

        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
        public static void Color(Color c) { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
    }

    public sealed class Graphics
    {
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
    }
}
