// Stand-in for the Unity engine (UnityEngine): Camera; the projection is computed for real (for screen/world
// conversions); nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();
        private readonly List<Rendering.CommandBuffer> m_Buffers = new List<Rendering.CommandBuffer>();

        public Camera()
        {
            lock (s_Cameras) s_Cameras.Add(this);
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Live())
                    if (c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>
        /// current returns the main camera in this stub, while Unity gives the camera that is
        /// rendering and null outside of rendering.
        /// </summary>
        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in Live()) if (c.isActiveAndEnabled) list.Add(c);
                return list.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public static int GetAllCameras(Camera[] cameras)
        {
            Camera[] all = allCameras;
            int n = System.Math.Min(all.Length, cameras.Length);
            for (int i = 0; i < n; i++) cameras[i] = all[i];
            return n;
        }

        private static List<Camera> Live()
        {
            lock (s_Cameras)
            {
                s_Cameras.RemoveAll(c => c.m_Destroyed);
                return new List<Camera>(s_Cameras);
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        /// <summary>
        /// An assigned aspect is ignored, so the aspect always follows the pixel size, while Unity
        /// keeps the set value until ResetAspect.
        /// </summary>
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } set { } }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(rect.width * Screen.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(rect.height * Screen.height); } }
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public bool allowHDR { get; set; }
        public bool hdr { get; set; }
        public bool allowMSAA { get; set; } = true;
        public bool useOcclusionCulling { get; set; } = true;
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool layerCullSpherical { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }
        public int commandBufferCount { get { return m_Buffers.Count; } }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
                // Camera space looks down -z.
                m.m20 = -m.m20; m.m21 = -m.m21; m.m22 = -m.m22; m.m23 = -m.m23;
                return m;
            }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                Matrix4x4 p = new Matrix4x4();
                float n = nearClipPlane, f = farClipPlane;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    p.m00 = 1f / w; p.m11 = 1f / h; p.m22 = -2f / (f - n); p.m23 = -(f + n) / (f - n); p.m33 = 1f;
                }
                else
                {
                    float t = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                    p.m00 = t / aspect; p.m11 = t; p.m22 = -(f + n) / (f - n); p.m23 = -2f * f * n / (f - n); p.m32 = -1f;
                }
                return p;
            }
            // An assigned projection matrix is ignored in this stub, while Unity uses it until
            // ResetProjectionMatrix.
            set { }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = clip.w == 0f ? 1f : clip.w;
            return new Vector3(clip.x / w * 0.5f + 0.5f, clip.y / w * 0.5f + 0.5f, -cam.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 ndc = new Vector3(position.x * 2f - 1f, position.y * 2f - 1f, 0f);
            Vector3 local;
            if (orthographic) local = new Vector3(ndc.x * orthographicSize * aspect, ndc.y * orthographicSize, position.z);
            else
            {
                float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
                local = new Vector3(ndc.x * t * aspect, ndc.y * t, position.z);
            }
            return transform.TransformPoint(new Vector3(local.x, local.y, local.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return ViewportToWorldPoint(new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            return ViewportPointToRay(v);
        }

        public void Render() { }
        public void ResetProjectionMatrix() { }
        public void ResetAspect() { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        /// <summary>
        /// Only these settings are copied here, while Unity copies all of the camera's settings and
        /// also matches the transform and the layer of the other camera.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
            orthographic = other.orthographic; orthographicSize = other.orthographicSize; depth = other.depth;
            cullingMask = other.cullingMask; clearFlags = other.clearFlags; backgroundColor = other.backgroundColor;
            rect = other.rect; targetTexture = other.targetTexture;
        }

        public void AddCommandBuffer(Rendering.CameraEvent evt, Rendering.CommandBuffer buffer) { m_Buffers.Add(buffer); }
        public void RemoveCommandBuffer(Rendering.CameraEvent evt, Rendering.CommandBuffer buffer) { m_Buffers.Remove(buffer); }
        /// <summary>
        /// evt is ignored by RemoveCommandBuffers and GetCommandBuffers in this stub, so every
        /// buffer is removed or returned, while Unity acts only on the buffers added for that
        /// event.
        /// </summary>
        public void RemoveCommandBuffers(Rendering.CameraEvent evt) { m_Buffers.Clear(); }
        public void RemoveAllCommandBuffers() { m_Buffers.Clear(); }
        public Rendering.CommandBuffer[] GetCommandBuffers(Rendering.CameraEvent evt) { return m_Buffers.ToArray(); }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2,
        DeferredShading = 3
    }

    public enum TransparencySortMode
    {
        Default = 0,
        Perspective = 1,
        Orthographic = 2
    }
}
