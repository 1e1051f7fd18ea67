/*
 * Merges submitted meshes into combined meshes, one set per material, and draws them from Update,
 * in edit mode as well. SubmitMesh creates the hidden manager object on first use. It bakes each
 * submission's vertices into world space through MeshProperties.SetMatrix, files the submission
 * under its material and sets the shared static dirty flag. While that flag is set, Update calls
 * UpdateMeshPool, which packs each material's list into pooled meshes and starts a new mesh when
 * MAX_VERTS would be exceeded. It then draws every pooled mesh with its material. RemoveMesh,
 * SetDirty, SetMatrix and SetMesh all raise the flag, so the next Update rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MeshDrawManager : MonoBehaviour {
    /// <summary>
    /// Holds one submitted instance: its source arrays, a world-space copy of its vertices, and its
    /// transform and draw settings. Arrays other than vertices may be shared through the SubmitMesh
    /// cache with other instances of the same Mesh, so writing into them in place affects those
    /// instances too.
    /// </summary>
    public class MeshProperties {
        public Vector3[]            originalVerts;
        public Vector3[]            vertices;
        public int[]                triangles;
        public Vector2[]            uvs;
        public Vector3[]            normals;
        public Color32[]            colors;
        public Mesh                 mesh;
        public Matrix4x4            matrix;
        public Matrix4x4            inverse;
        public Material             material;
        public int                  layer;
        public Camera               camera;
        public int                  subMesh;
        public MaterialPropertyBlock    matProperties;
        public bool                 castShadows;
        public bool                 recieveShadows;

        public Vector3      position    { get { return matrix.GetColumn(3); } }
        /// <summary>
        /// Built with the matrix's z column as forward and its y column as up; UpdateMeshPool uses
        /// it to turn normals into world space.
        /// </summary>
        public Quaternion   rotation    { get { return Quaternion.LookRotation(matrix.GetColumn(2), matrix.GetColumn(1)); } }
        public Vector3      scale       { get { return matrix.GetColumn(0); } }

        public void SetMatrix(Vector3 position, Quaternion rotation, Vector3 scale) {
            SetMatrix(Matrix4x4.TRS(position, rotation, scale));
        }

        /// <summary>
        /// Rebuilds vertices from originalVerts on each call, so repeated calls never stack
        /// transforms; for example, vertex (1,0,0) under a translation of (0,2,0) becomes (1,2,0)
        /// every time. Needs vertices and originalVerts to have the same length.
        /// </summary>
        public void SetMatrix(Matrix4x4 newMatrix) {
            for (int i = 0; i < vertices.Length; i++)
                vertices[i] = newMatrix.MultiplyPoint3x4(originalVerts[i]);
            matrix  = newMatrix;
            inverse = matrix.inverse;

            dirty = true;
        }

        /// <summary>
        /// Reads the geometry arrays from newMesh and keeps a private copy of its vertices as the
        /// new untransformed originals.
        /// </summary>
        public void SetMesh(Mesh newMesh) {
            mesh    = newMesh;
            vertices = mesh.vertices;
            triangles = mesh.triangles;
            normals = mesh.normals;
            uvs = mesh.uv;

            originalVerts = new Vector3[vertices.Length];
            System.Array.Copy(vertices, originalVerts, vertices.Length);

            // Reapplies the current matrix so the new local vertices are moved into world space.
            SetMatrix(matrix);
            dirty = true;
        } 
    }

    /// <summary>
    /// Vertex budget per combined mesh, kept below the 65535 vertices that Unity's default 16-bit
    /// index format allows.
    /// </summary>
    private const int MAX_VERTS = 64000;

    /// <summary>
    /// Submitted instances per material, in submission order; each list is packed separately, so a
    /// combined mesh never mixes materials.
    /// </summary>
    private static Dictionary<Material, List<MeshProperties>>   combinedMeshes      = new Dictionary<Material, List<MeshProperties>>();
    /// <summary>
    /// Source arrays per Mesh, filled on its first submission; nothing here removes or refreshes an
    /// entry, so later submissions of that Mesh reuse the arrays read the first time.
    /// </summary>
    private static Dictionary<Mesh, MeshProperties>             cachedMeshProperties= new Dictionary<Mesh, MeshProperties>();
    /// <summary>
    /// Combined meshes reused across rebuilds; entry i is drawn with meshMats[i].
    /// </summary>
    private static List<Mesh>                                   meshPool            = new List<Mesh>();
    /// <summary>
    /// Can hold more entries than meshPool; Update reads only the first meshPool.Count.
    /// </summary>
    private static List<Material>                               meshMats            = new List<Material>();

    /// <summary>
    /// Shared by the manager and every MeshProperties; set by any change and cleared only at the
    /// end of UpdateMeshPool.
    /// </summary>
    private static bool dirty = false;
    
    private static void UpdateMeshPool() {
        int meshNumber = 0;
        foreach (var t in combinedMeshes) {
            int i = 0;
            // Each pass of this loop fills one pooled mesh from the run of instances that starts
            // at start and ends just before i.
            while (i < t.Value.Count) {
                int verts = 0, tris = 0, uvCount = 0, cols = 0, norms = 0;
                int start = i;
                for (int m = start; m < t.Value.Count; m++) {
                    // The m > start test always takes the first instance of a run, even one that
                    // is over MAX_VERTS on its own, so i always advances. For example, instances
                    // of 30000, 30000 and 10000 vertices put 60000 in the first mesh; adding the
                    // third would make 70000, so it starts a second mesh.
                    if (m > start && verts + t.Value[m].vertices.Length > MAX_VERTS)
                        break;

                    verts += t.Value[m].vertices.Length;
                    tris += t.Value[m].triangles.Length;
                    uvCount += t.Value[m].uvs.Length;
                    // Colors are counted per vertex, because every vertex gets one, with white as
                    // padding.
                    cols += t.Value[m].vertices.Length;
                    norms += t.Value[m].normals.Length;
                    i++;
                }

                // Grows the pool only when there are more batches than pooled meshes; new meshes
                // are hidden and not saved.
                if (meshPool.Count <= meshNumber) {
                    Mesh meshInstance   = new Mesh();
                    meshInstance.hideFlags = HideFlags.HideAndDontSave;
                    meshPool.Add(meshInstance);
                }

                var meshToDraw      = meshPool[meshNumber];
                // Clearing first lets the vertex count change without old triangles pointing past
                // the new vertex array.
                meshToDraw.Clear();

                Vector3[] vertices  = AllocatedArray<Vector3>.Get(verts);
                int[] triangles     = AllocatedArray<int>.Get(tris);
                Vector3[] normals   = AllocatedArray<Vector3>.Get(norms);
                Vector2[] uvs       = AllocatedArray<Vector2>.Get(uvCount);
                Color32[] colors    = AllocatedArray<Color32>.Get(cols);

                int vOffset = 0, tOffset = 0, nOffset = 0, cOffset = 0, uOffset = 0;
                for (int m = start; m < i; m++) { 
                    var mesh = t.Value[m];
                    for (int v = 0; v < mesh.vertices.Length; v++)
                        vertices[vOffset + v] = mesh.vertices[v];

                    // Indices are shifted by vOffset, the number of vertices already written; in a
                    // second mesh that starts at 30000, index 5 becomes 30005.
                    for (int tri = 0; tri < mesh.triangles.Length; tri++)
                        triangles[tOffset + tri] = vOffset + mesh.triangles[tri];

                    // Only rotation is applied to normals; positions were already baked by
                    // SetMatrix.
                    for (int n = 0; n < mesh.normals.Length; n++)
                        normals[nOffset + n] = mesh.rotation * mesh.normals[n];

                    for (int uv = 0; uv < mesh.uvs.Length; uv++)
                        uvs[uOffset + uv] = mesh.uvs[uv];

                    // Where an instance has fewer colors than vertices, the remaining vertices get
                    // white.
                    for (int c = 0; c < mesh.vertices.Length; c++)
                        colors[cOffset + c] = c < mesh.colors.Length ? mesh.colors[c] : (Color32)Color.white;

                    vOffset += mesh.vertices.Length;
                    tOffset += mesh.triangles.Length;
                    nOffset += mesh.normals.Length;
                    cOffset += mesh.vertices.Length;
                    uOffset += mesh.uvs.Length;
                }

                meshToDraw.vertices      = vertices;
                meshToDraw.normals       = normals;
                meshToDraw.triangles     = triangles;
                meshToDraw.uv            = uvs;
                meshToDraw.colors32      = colors;
                meshToDraw.RecalculateBounds();

                AllocatedArray<Vector3>.Return(vertices);
                AllocatedArray<int>.Return(triangles);
                AllocatedArray<Vector3>.Return(normals);
                AllocatedArray<Vector2>.Return(uvs);
                AllocatedArray<Color32>.Return(colors);

                meshNumber++;

                // meshNumber has already been advanced, so matIndex points at the pool mesh just
                // filled.
                int matIndex = meshNumber - 1;
                if (meshMats.Count <= matIndex)
                    meshMats.Add(t.Key);
                else
                    meshMats[matIndex] = t.Key;
            }
        }


        // Destroys, from the end, the pooled meshes past the last one filled; with no materials
        // left, every pooled mesh goes.
        for (int i = combinedMeshes.Count > 0 ? meshNumber : -1, m = meshPool.Count - 1; m >= i && m >= 0; m--) {
            Destroy(meshPool[m]);
            meshPool.RemoveAt(m);
        }


        dirty = false;
    }

    /// <summary>
    /// Identity transform for drawing, because the combined vertices are already in world space.
    /// </summary>
    private static Matrix4x4 drawMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
    public static MeshProperties SubmitMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer = 0, 
        Camera camera = null, int submeshIndex = 0, MaterialPropertyBlock properties = null, bool castShadows = false, bool receiveShadows = false) {
        // Creates the single manager object on first use, hidden and not saved with the scene.
        if (mInstance == null) {
            mInstance               = new GameObject("_MeshDrawManager").AddComponent<MeshDrawManager>();
            mInstance.gameObject.hideFlags = HideFlags.HideAndDontSave;
        }

        // Copy mesh arrays
        var properties_ = new MeshProperties();
        MeshProperties cached;
        // The first submission of a Mesh reads its arrays once; later submissions share those
        // arrays instead of reading them again.
        if (cachedMeshProperties.TryGetValue(mesh, out cached)) {
            properties_.triangles   = cached.triangles;
            properties_.uvs         = cached.uvs;
            properties_.colors      = cached.colors;
            properties_.normals     = cached.normals;
            properties_.originalVerts = cached.originalVerts;
        } else {
            cached = new MeshProperties();
            cached.originalVerts        = mesh.vertices;
            cached.triangles            = mesh.triangles;
            cached.uvs                  = mesh.uv;
            cached.colors               = mesh.colors32;
            cached.normals              = mesh.normals;
            cachedMeshProperties.Add(mesh, cached);

            properties_.triangles       = cached.triangles;
            properties_.uvs             = cached.uvs;
            properties_.colors          = cached.colors;
            properties_.normals         = cached.normals;
        }

        properties_.originalVerts               = cached.originalVerts;
        // Each instance gets its own vertices array, because SetMatrix overwrites it with this
        // instance's transform.
        properties_.vertices                    = new Vector3[properties_.originalVerts.Length];
        System.Array.Copy(properties_.originalVerts, properties_.vertices, properties_.vertices.Length);
        // Must come after the vertices copy, since SetMatrix writes into that array; it also
        // raises dirty.
        properties_.SetMatrix(matrix);
        properties_.mesh        = mesh;
        properties_.matrix      = matrix;
        properties_.inverse     = matrix.inverse;
        properties_.material    = material;
        properties_.layer       = layer;
        properties_.camera      = camera;
        properties_.subMesh     = submeshIndex;
        properties_.matProperties   = properties;
        properties_.castShadows     = castShadows;
        properties_.recieveShadows  = receiveShadows;

        if (!combinedMeshes.ContainsKey(material))
            combinedMeshes.Add(material, new List<MeshProperties>());

        combinedMeshes[material].Add(properties_);

        dirty = true;

        return properties_;
    }

    public static void RemoveMesh(MeshProperties mesh) {
        if (combinedMeshes.ContainsKey(mesh.material)) {
            combinedMeshes[mesh.material].Remove(mesh);
            // Drops empty lists, so UpdateMeshPool visits only materials that still have
            // instances.
            if (combinedMeshes[mesh.material].Count == 0)
                combinedMeshes.Remove(mesh.material);
        }

        dirty = true;
    }

    public static void SetDirty() {
        dirty = true;
    }

    private static MeshDrawManager mInstance;
    private void Awake() {
        mInstance = this;
    }

    private void Update() {
        // Keeps a single manager: Awake records the latest instance, and any other copy destroys
        // its own object.
        if (mInstance != this) {
            DestroyImmediate(gameObject);
            return;
        }

        if (dirty)
            UpdateMeshPool();

        for (int i = 0; i < meshPool.Count; i++) {
            // Each pooled mesh is drawn as submesh 0 on layer 0 with the material of its batch.
            Graphics.DrawMesh(meshPool[i], drawMatrix, meshMats[i], 0);
        }
    }
}
