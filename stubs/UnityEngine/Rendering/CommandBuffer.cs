// Stand-in for the Unity engine (UnityEngine.Rendering): CommandBuffer and render enums; plain, records nothing.
namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
        public string name { get; set; }
        public int sizeInBytes { get { return 0; } }

        public void Clear() { }
        public void Release() { }
        public void Dispose() { }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) { }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) { }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass) { }
        public void Blit(Texture source, RenderTargetIdentifier dest) { }
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat) { }
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat, int pass) { }
        public void GetTemporaryRT(int nameID, int width, int height) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format) { }
        public void ReleaseTemporaryRT(int nameID) { }
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) { }
        public void SetGlobalTexture(int nameID, RenderTargetIdentifier value) { }
        public void SetGlobalVector(string name, Vector4 value) { }
        public void SetGlobalVector(int nameID, Vector4 value) { }
        public void SetGlobalFloat(string name, float value) { }
        public void SetRenderTarget(RenderTargetIdentifier rt) { }
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) { }
        public void DrawRenderer(Renderer renderer, Material material) { }
    }

    public struct RenderTargetIdentifier
    {
        private readonly int m_NameID;
        private readonly BuiltinRenderTextureType m_Type;

        public RenderTargetIdentifier(BuiltinRenderTextureType type) { m_Type = type; m_NameID = -1; }
        public RenderTargetIdentifier(int nameID) { m_Type = BuiltinRenderTextureType.PropertyName; m_NameID = nameID; }
        public RenderTargetIdentifier(string name) : this(Shader.PropertyToID(name)) { }
        public RenderTargetIdentifier(Texture tex) { m_Type = BuiltinRenderTextureType.None; m_NameID = -1; }

        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) { return new RenderTargetIdentifier(type); }
        public static implicit operator RenderTargetIdentifier(int nameID) { return new RenderTargetIdentifier(nameID); }
        public static implicit operator RenderTargetIdentifier(string name) { return new RenderTargetIdentifier(name); }
        public static implicit operator RenderTargetIdentifier(Texture tex) { return new RenderTargetIdentifier(tex); }
    }

    public enum BuiltinRenderTextureType
    {
        PropertyName = -4,
        BufferPtr = -3,
        RenderTexture = -2,
        BindableTexture = -1,
        None = 0,
        CurrentActive = 1,
        CameraTarget = 2,
        Depth = 3
    }

    public enum CameraEvent
    {
        BeforeDepthTexture = 0,
        AfterDepthTexture = 1,
        BeforeForwardOpaque = 4,
        AfterForwardOpaque = 5,
        BeforeImageEffects = 18,
        AfterImageEffects = 19,
        AfterEverything = 20
    }
}
