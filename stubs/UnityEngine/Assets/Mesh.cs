// Stand-in for the Unity engine (UnityEngine): Mesh; the arrays are kept and bounds are computed, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Normals, tangents and optimization are never computed, because the Recalculate and upload
    /// calls do nothing. Submeshes are not kept apart: every index list goes into one array
    /// whatever submesh is named, where Unity keeps one index list per submesh.
    /// </summary>
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return m_Vertices.Length; } }
        public int subMeshCount { get; set; } = 1;
        public bool isReadable { get { return true; } }

        public void Clear() { Clear(true); }

        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
            colors = new Color[0];
            colors32 = new Color32[0];
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals() { }
        public void RecalculateTangents() { }
        public void Optimize() { }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
        public int[] GetTriangles(int submesh) { return triangles; }
        public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
        public void SetTriangles(List<int> triangles, int submesh) { this.triangles = triangles.ToArray(); }
        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); }
        public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
        /// <summary>
        /// The topology is ignored, so the indices are stored as triangles.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { triangles = indices; }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<int> tris = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                foreach (Vector3 v in ci.mesh.m_Vertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
                foreach (int t in ci.mesh.triangles) tris.Add(t + offset);
            }
            m_Vertices = verts.ToArray();
            triangles = tris.ToArray();
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }
}
