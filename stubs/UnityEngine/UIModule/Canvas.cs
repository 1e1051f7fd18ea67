// Stand-in for the Unity engine (UnityEngine): Canvas, CanvasGroup and CanvasRenderer; values are kept,
// nothing is drawn. A root canvas in screen space takes the screen size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public static event WillRenderCanvases willRenderCanvases;

        public delegate void WillRenderCanvases();

        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private Camera m_WorldCamera;

        // The cameras of Screen Space - Camera canvases (RectTransformUtility maps UI points for them as for none).
        internal static readonly HashSet<Camera> screenSpaceCameras = new HashSet<Camera>();

        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; NoteScreenSpaceCamera(); } }
        public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; NoteScreenSpaceCamera(); } }

        private void NoteScreenSpaceCamera()
        {
            if (m_RenderMode == RenderMode.ScreenSpaceCamera && m_WorldCamera != null) screenSpaceCameras.Add(m_WorldCamera);
        }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float planeDistance { get; set; } = 100f;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
        public bool overridePixelPerfect { get; set; }
        public bool pixelPerfect { get; set; }
        public int renderOrder { get { return 0; } }
        public int targetDisplay { get; set; }
        public float sortingGridNormalizedSize { get; set; } = 0.1f;
        public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }

        public bool isRootCanvas
        {
            get
            {
                for (Transform t = transform.parent; t != null; t = t.parent)
                    if (t.GetComponent<Canvas>() != null) return false;
                return true;
            }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }

        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

        public static void ForceUpdateCanvases()
        {
            if (willRenderCanvases != null) willRenderCanvases();
        }

        public static Material GetDefaultCanvasMaterial() { return new Material { name = "Default UI Material" }; }
        public static Material GetETC1SupportedCanvasMaterial() { return GetDefaultCanvasMaterial(); }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [Flags]
    public enum AdditionalCanvasShaderChannels
    {
        None = 0,
        TexCoord1 = 1,
        TexCoord2 = 2,
        TexCoord3 = 4,
        Normal = 8,
        Tangent = 16
    }

    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;
        private float m_Alpha = 1f;

        public bool cull { get; set; }
        public bool hasPopInstruction { get; set; }
        public int materialCount { get; set; }
        public int absoluteDepth { get { return 0; } }
        public bool hasMoved { get { return false; } }
        public bool cullTransparentMesh { get; set; }

        public void SetColor(Color color) { m_Color = color; }
        public Color GetColor() { return m_Color; }
        public void SetAlpha(float alpha) { m_Alpha = alpha; }
        public float GetAlpha() { return m_Alpha; }
        public void SetMaterial(Material material, int index) { }
        public void SetMaterial(Material material, Texture texture) { }
        public Material GetMaterial() { return null; }
        public Material GetMaterial(int index) { return null; }
        public void SetTexture(Texture texture) { }
        public void SetAlphaTexture(Texture texture) { }
        public void SetMesh(Mesh mesh) { }
        public void Clear() { }
        public void EnableRectClipping(Rect rect) { }
        public void DisableRectClipping() { }
    }
}
