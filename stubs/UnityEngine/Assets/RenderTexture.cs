// Stand-in for the Unity engine (UnityEngine): RenderTexture; a blank target (nothing is rendered).
namespace UnityEngine
{
    /// <summary>
    /// Holds no pixels: Create and IsCreated always report success, and GetTemporary makes a new
    /// texture each call instead of reusing a pooled one as Unity does.
    /// </summary>
    public class RenderTexture : Texture
    {
        public RenderTexture() : this(256, 256, 0) { }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }

        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static void ReleaseTemporary(RenderTexture temp) { }

        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
        public void DiscardContents() { }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Default = 7,
        R8 = 16
    }
}
