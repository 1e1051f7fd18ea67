// Stand-in for the Unity engine (UnityEngine): Font; a placeholder (no glyphs).
namespace UnityEngine
{
    /// <summary>
    /// Has no glyph data: RequestCharactersInTexture does nothing and fontSize is fixed at 14.
    /// </summary>
    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public Material material { get; set; }
        public bool dynamic { get { return true; } }
        public int fontSize { get { return 14; } }
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }
}
