/*
 * Combines the mesh renderers under this object into fewer meshes once LevelManager raises
 * OnNavigationSetup. With useUnityStaticBatching it only hands the hierarchy to Unity static
 * batching. Otherwise DoBatch copies each material's submesh with its lightmap scale and offset
 * baked into uv2. It groups the copies by lightmap index and IBatchable settings, then by
 * material. Each group is split into spatially ordered pieces under a vertex cap and becomes one
 * new object under a "BatchedObjects" container. Source renderers are then destroyed or disabled.
 * DoBatchCoroutine and DoCombine follow the same steps spread over frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

public class PostNavmeshBatcher : MonoBehaviour
{
    /// <summary>
    /// Vertex cap per combined mesh; GetCombineSegments also clamps it to UInt16.MaxValue (65535),
    /// so a piece stays within 16-bit indices unless a single instance is larger.
    /// </summary>
    private const ushort MAX_SEGMENT_VERT_COUNT = 5000;
    /// <summary>
    /// Width in world units of the square x/z cells used to order instances so nearby meshes land
    /// in the same piece.
    /// </summary>
    private const int COMBINE_GRID_SIZE = 10;

    /// <summary>
    /// One entry per renderer material slot that has a matching submesh.
    /// </summary>
    private class BatchInfo
    {
        public Material mat;
        public CombineInstance combine;
        public MeshFilter sourceFilter;
        public MeshRenderer sourceRenderer;
        public int lightmapIndex;
        public Vector4 lightmapOffset;

        public List<IBatchable> uniqueComponents = new List<IBatchable>();
    }

    /// <summary>
    /// Accumulates the instances and IBatchable components for one settings key and material;
    /// lightmapIndex comes from the first entry added.
    /// </summary>
    private class MeshSegmentInfo
    {
        public int lightmapIndex;

        public List<CombineInstance> combineInstances = new List<CombineInstance>();
        public List<IBatchable> components = new List<IBatchable>();
    }

    public bool instantBatch;
    public bool useUnityStaticBatching;

    /// <summary>
    /// Starts with an empty handler so it can be raised without a null check.
    /// </summary>
    public event Action<GameObject> OnMeshBatched = (a) => { };

    public List<GameObject> ignoreObjects = new List<GameObject>();

    public bool destroySourceObjects = true;

    #region Unity Methods
    void Awake()
    {
        LevelManager.OnNavigationSetup += BatchMeshes;
    }

    void OnDestroy()
    {
        LevelManager.OnNavigationSetup -= BatchMeshes;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Editor entry point; passes null, and the body below does not read the nav argument.
    /// </summary>
    [ContextMenu("Run Batch")]
    void BatchMeshes()
    {
        BatchMeshes(null);
    }

    void BatchMeshes(AstarPath nav)
    {
        // Unsubscribes on the first call, so later OnNavigationSetup raises do not batch again.
        LevelManager.OnNavigationSetup -= BatchMeshes;

        if (useUnityStaticBatching)
        {
            foreach (MeshRenderer mr in gameObject.GetComponentsInChildren<MeshRenderer>())
            {
                // In static mode listeners get each original renderer object, since no new objects
                // are created.
                OnMeshBatched(mr.gameObject);
            }

            StaticBatchingUtility.Combine(gameObject);
        }
        else
        {
            // A failure is logged here rather than thrown back to whoever raised the event.
            try
            {
                DoBatch(gameObject, destroySourceObjects, ignoreObjects);
            }
            catch (Exception e)
            {
                GLog.LogError("PostNavmeshBatcher failed");
                GLog.LogException(e);
            }
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Frame-spread variant of DoBatch: yields every 100 renderers unless instantBatch, keys groups
    /// by an int, runs one DoCombine per material group, then removes each renderer found in the
    /// first scan, one per frame.
    /// </summary>
    IEnumerator DoBatchCoroutine(GameObject objToCombine, bool destroyBatchedObjects, List<GameObject> ignoreObjects)
    {
        GLog.LogFormat(GLogCategory.GAME, "Batching {0}", objToCombine);

        Stopwatch sw = Stopwatch.StartNew();
        MeshRenderer[] meshRenderers = objToCombine.GetComponentsInChildren<MeshRenderer>();

        List<Mesh> tempMeshes = new List<Mesh>();

        List<BatchInfo> meshBatches = new List<BatchInfo>();

        HashSet<MeshRenderer> renderersToSkip = new HashSet<MeshRenderer>();

        foreach (GameObject obj in ignoreObjects)
        {
            renderersToSkip.UnionWith(obj.GetComponentsInChildren<MeshRenderer>());
        }

        for (int mrIT = 0; mrIT < meshRenderers.Length; ++mrIT)
        {
            MeshFilter mf = meshRenderers[mrIT].GetComponent<MeshFilter>();
            MeshRenderer mr = meshRenderers[mrIT];

            if (mf == null || mf.sharedMesh == null || mr.sharedMaterials.Length == 0 || renderersToSkip.Contains(mr))
                continue;

            if (!mr.gameObject.activeInHierarchy || !mr.enabled)
                continue;

            for (int materialIT = 0; materialIT < mr.sharedMaterials.Length; ++materialIT)
            {
                Material mat = mr.sharedMaterials[materialIT];
                for (int subMeshIT = 0; subMeshIT < mf.sharedMesh.subMeshCount; ++subMeshIT)
                {
                    // Material slot i is paired only with submesh i. For example, 3 materials on a
                    // 2-submesh mesh give pieces for slots 0 and 1; slot 2 produces nothing.
                    if (subMeshIT != materialIT)
                        continue;

                    // Lightmap re-locating magic! Unity is not great at this
                    var subMeshCopy = Instantiate(mf.sharedMesh);
                    // The copy keeps all vertices but only this submesh's triangles.
                    subMeshCopy.triangles = mf.sharedMesh.GetTriangles(subMeshIT);

                    Vector4 offset = mr.lightmapScaleOffset;
                    Vector2[] uv2 = subMeshCopy.uv2;
                    // Bakes the renderer's lightmap scale/offset into uv2 as uv*(x,y)+(z,w). For
                    // example, uv (0.5,0.5) with offset (0.25,0.25,0.5,0) becomes (0.625,0.125).
                    // The combined renderer then uses an identity scale/offset.
                    for (var i = 0; i < uv2.Length; ++i)
                    {
                        uv2[i].Scale(new Vector2(offset.x, offset.y));
                        uv2[i] += new Vector2(offset.z, offset.w);
                    }

                    subMeshCopy.uv2 = uv2;

                    CombineInstance combine = new CombineInstance
                    {
                        mesh = subMeshCopy,
                        subMeshIndex = subMeshIT,
                        transform = mf.transform.localToWorldMatrix
                    };

                    BatchInfo batchInfo = new BatchInfo
                    {
                        combine = combine,
                        lightmapIndex = mr.lightmapIndex,
                        lightmapOffset = mr.lightmapScaleOffset,
                        mat = mat,
                        sourceFilter = mf,
                        sourceRenderer = mr
                    };

                    SetupUniqueComponents(batchInfo, mr.gameObject);

                    meshBatches.Add(batchInfo);

                    tempMeshes.Add(subMeshCopy);
                }
            }

            // Yields at renderers 0, 100, 200 and so on, to spread the scan across frames.
            if (mrIT % 100 == 0 && !instantBatch)
                yield return null;
        }

        Dictionary<int, Dictionary<Material, MeshSegmentInfo>> meshSegments = new Dictionary<int, Dictionary<Material, MeshSegmentInfo>>();

        foreach (var info in meshBatches)
        {
            string allSettings = string.Empty;
            foreach (var comp in info.uniqueComponents)
            {
                allSettings += comp.GetSettings();
            }

            int uniqueSettings = allSettings.GetHashCode();
            // The group key mixes the settings hash with the lightmap index by shifting.
            int segmentIndex = uniqueSettings << info.lightmapIndex;

            if (!meshSegments.ContainsKey(segmentIndex))
            {
                meshSegments.Add(segmentIndex, new Dictionary<Material, MeshSegmentInfo>());
            }

            Dictionary<Material, MeshSegmentInfo> combinesByMaterial = meshSegments[segmentIndex];

            if (!combinesByMaterial.ContainsKey(info.mat))
            {
                combinesByMaterial.Add(info.mat, new MeshSegmentInfo { lightmapIndex = info.lightmapIndex });
            }

            combinesByMaterial[info.mat].combineInstances.Add(info.combine);
            combinesByMaterial[info.mat].components.AddRange(info.uniqueComponents);
        }

        List<Coroutine> routines = new List<Coroutine>();

        foreach (var combineInfo in meshSegments)
        {
            foreach (KeyValuePair<Material, MeshSegmentInfo> kvp in combineInfo.Value)
            {
                // All combines start at once; the loop below waits on each in turn, so cleanup
                // runs only after every one has finished.
                routines.Add(StartCoroutine(DoCombine(objToCombine, combineInfo, kvp)));
            }
        }

        for (int i = 0; i < routines.Count; i++)
        {
            yield return routines[i];
        }

        for (int i = 0; i < meshRenderers.Length; i++)
        {
            if (destroyBatchedObjects && meshRenderers[i])
            {
                Destroy(meshRenderers[i].gameObject);
            }
            else if (meshRenderers[i])
            {
                meshRenderers[i].enabled = false;
            }

            if (!instantBatch)
                yield return null;
        }

        foreach (Mesh m in tempMeshes)
            DestroyImmediate(m);

        GLog.LogFormat(GLogCategory.GAME, "Batching Complete {0} in {1}ms", objToCombine, sw.ElapsedMilliseconds);
    }

    /// <summary>
    /// Builds one object per piece of a single material group. The object is left at the origin, so
    /// its mesh stays in world coordinates; SetParent keeps the world pose. IBatchable components
    /// are cloned but the originals are kept.
    /// </summary>
    private IEnumerator DoCombine(GameObject objToCombine, KeyValuePair<int, Dictionary<Material, MeshSegmentInfo>> combineInfo, KeyValuePair<Material, MeshSegmentInfo> kvp)
    {
        var combineSegments = GetCombineSegments(objToCombine, kvp);

        for (int i = 0; i < combineSegments.Count; ++i)
        {
            Material mat = kvp.Key;
            var combinedMesh = new Mesh();
            combinedMesh.name = string.Format("{0}_CombinedMesh", mat.name);

            // Merging submeshes leaves one submesh, drawn with the group's single material.
            combinedMesh.CombineMeshes(combineSegments[i].ToArray(), true);

            var g = new GameObject(string.Format("{0}_Combined_Segment{1}", kvp.Key.name, combineInfo.Key));

            var mf = g.AddComponent<MeshFilter>();
            mf.sharedMesh = combinedMesh;

            var mr = g.AddComponent<MeshRenderer>();
            mr.sharedMaterial = kvp.Key;
            mr.lightmapIndex = kvp.Value.lightmapIndex;
            mr.lightmapScaleOffset = new Vector4(1, 1, 0, 0);

            g.transform.SetParent(objToCombine.transform);

            OnMeshBatched(g);

            foreach (IBatchable batchableScript in kvp.Value.components)
            {
                batchableScript.Clone(g);
            }

            if (!instantBatch)
                yield return null;
        }
    }

    /// <summary>
    /// Synchronous batching path used by BatchMeshes. The steps run in order: collect copies, group
    /// them, combine each piece, clean up the sources, then static-batch the container.
    /// </summary>
    private void DoBatch(GameObject objToCombine, bool destroyBatchedObjects, List<GameObject> ignoreObjects)
    {
        GLog.LogFormat(GLogCategory.GAME, "Batching {0}", objToCombine.name);

        var sw = Stopwatch.StartNew();
        MeshRenderer[] meshRenderers = objToCombine.GetComponentsInChildren<MeshRenderer>();

        List<Mesh> tempMeshes = new List<Mesh>();
        List<BatchInfo> meshBatches = new List<BatchInfo>();

        var renderersToSkip = new HashSet<MeshRenderer>();
        foreach (var obj in ignoreObjects)
        {
            renderersToSkip.UnionWith(obj.GetComponentsAndInChildren<MeshRenderer>());
        }

        // The container sits at the root's local origin, so static batching at the end covers only
        // the new combined objects.
        var parent = new GameObject("BatchedObjects").transform;
        parent.SetParent(objToCombine.transform);
        parent.localPosition = Vector3.zero;

        for (int mrIT = 0; mrIT < meshRenderers.Length; ++mrIT)
        {
            MeshFilter mf = meshRenderers[mrIT].GetComponent<MeshFilter>();
            MeshRenderer mr = meshRenderers[mrIT];

            if (mf == null || mf.sharedMesh == null || mr.sharedMaterials.Length == 0 || renderersToSkip.Contains(mr))
            {
                // Skipped renderers are recorded so the cleanup loop leaves them untouched.
                renderersToSkip.Add(mr);
                continue;
            }

            if (!mr.gameObject.activeInHierarchy || !mr.enabled)
            {
                renderersToSkip.Add(mr);
                continue;
            }

            for (int materialIT = 0; materialIT < mr.sharedMaterials.Length; ++materialIT)
            {
                Material mat = mr.sharedMaterials[materialIT];
                for (int subMeshIT = 0; subMeshIT < mf.sharedMesh.subMeshCount; ++subMeshIT)
                {
                    if (subMeshIT != materialIT)
                        continue;

                    // Lightmap re-locating magic! Unity is not great at this
                    var subMeshCopy = Instantiate(mf.sharedMesh);
                    subMeshCopy.triangles = mf.sharedMesh.GetTriangles(subMeshIT);

                    Vector4 offset = mr.lightmapScaleOffset;
                    Vector2[] uv2 = subMeshCopy.uv2;
                    for (var i = 0; i < uv2.Length; ++i)
                    {
                        uv2[i].Scale(new Vector2(offset.x, offset.y));
                        uv2[i] += new Vector2(offset.z, offset.w);
                    }

                    subMeshCopy.uv2 = uv2;

                    CombineInstance combine = new CombineInstance
                    {
                        mesh = subMeshCopy,
                        subMeshIndex = 0,
                        transform = mf.transform.localToWorldMatrix
                    };

                    BatchInfo batchInfo = new BatchInfo
                    {
                        combine = combine,
                        lightmapIndex = mr.lightmapIndex,
                        lightmapOffset = mr.lightmapScaleOffset,
                        mat = mat,
                        sourceFilter = mf,
                        sourceRenderer = mr
                    };

                    SetupUniqueComponents(batchInfo, mr.gameObject);

                    meshBatches.Add(batchInfo);

                    tempMeshes.Add(subMeshCopy);
                }
            }
        }

        Dictionary<string, Dictionary<Material, MeshSegmentInfo>> meshSegments = new Dictionary<string, Dictionary<Material, MeshSegmentInfo>>();

        foreach (var info in meshBatches)
        {
            string allSettings = string.Empty;
            foreach (var comp in info.uniqueComponents)
            {
                allSettings += comp.GetSettings();
            }

            // String key "lightmapIndex|settings". For example, lightmap 2 with settings "AB"
            // gives "2|AB". Only entries with equal lightmap and equal concatenated settings share
            // a group.
            string segmentIndex = info.lightmapIndex + "|" + allSettings;

            if (!meshSegments.ContainsKey(segmentIndex))
            {
                meshSegments.Add(segmentIndex, new Dictionary<Material, MeshSegmentInfo>());
            }

            Dictionary<Material, MeshSegmentInfo> combinesByMaterial = meshSegments[segmentIndex];

            if (!combinesByMaterial.ContainsKey(info.mat))
            {
                combinesByMaterial.Add(info.mat, new MeshSegmentInfo { lightmapIndex = info.lightmapIndex });
            }

            combinesByMaterial[info.mat].combineInstances.Add(info.combine);
            combinesByMaterial[info.mat].components.AddRange(info.uniqueComponents);
        }

        foreach (var combineInfo in meshSegments)
        {
            foreach (KeyValuePair<Material, MeshSegmentInfo> kvp in combineInfo.Value)
            {
                var combineSegments = GetCombineSegments(objToCombine, kvp);

                for (int i = 0; i < combineSegments.Count; ++i)
                {
                    Material mat = kvp.Key;
                    var combinedMesh = new Mesh();
                    combinedMesh.name = string.Format("{0}_CombinedMesh", mat.name);

                    combinedMesh.CombineMeshes(combineSegments[i].ToArray(), true);
                    combinedMesh.RecalculateBounds();

                    // Recentres the piece on the mean of its instances' matrix positions.
                    // Instances at (0,0,0) and (10,0,0) give (5,0,0), so a world vertex at
                    // (10,0,1) is stored as (5,0,1) and the object is placed at (5,0,0).
                    Vector3 avg = Vector3.zero;
                    for (int j = 0; j < combineSegments[i].Count; ++j)
                        avg += combineSegments[i][j].transform.GetPosition();

                    avg /= (float)combineSegments[i].Count;
                    var verts = combinedMesh.vertices;
                    for (int j = 0; j < verts.Length; ++j)
                    {
                        verts[j] -= avg;
                    }

                    combinedMesh.vertices = verts;
                    combinedMesh.Optimize();

                    combinedMesh.RecalculateBounds();

                    var g = new GameObject(string.Format("{0}_Combined_Segment{1}", kvp.Key.name, combineInfo.Key));
                    g.transform.position = avg;

                    var mf = g.AddComponent<MeshFilter>();
                    mf.sharedMesh = combinedMesh;

                    var mr = g.AddComponent<MeshRenderer>();
                    mr.sharedMaterial = kvp.Key;
                    mr.lightmapIndex = kvp.Value.lightmapIndex;
                    mr.lightmapScaleOffset = new Vector4(1, 1, 0, 0);

                    // SetParent keeps the world position set above, so the recentred mesh still
                    // renders in place.
                    g.transform.SetParent(parent);

                    OnMeshBatched(g);

                    // The settings that defined this group are carried to the new object; the
                    // source components are then destroyed.
                    foreach (IBatchable batchableScript in kvp.Value.components)
                    {
                        batchableScript.Clone(g);
                        Destroy(batchableScript as Component);
                    }
                }
            }
        }

        // Ignore objects nested under a renderer that is about to be destroyed are first moved up
        // to its parent, keeping their world pose, so they survive.
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            if (renderersToSkip.Contains(meshRenderers[i]))
                continue;

            if (destroyBatchedObjects && meshRenderers[i])
            {
                foreach (var ignored in ignoreObjects)
                {
                    if (ignored.transform.IsChildOf(meshRenderers[i].transform))
                        ignored.transform.SetParent(meshRenderers[i].transform.parent, true);
                }

                Destroy(meshRenderers[i].gameObject);
            }
            else if (meshRenderers[i])
            {
                meshRenderers[i].enabled = false;
            }
        }

        // Destroy is deferred to the end of the frame, so DestroyEmptyChildren is put off until
        // the next frame, when the removed objects are gone.
        ThreadedDelegate.ExecuteNextFrame(() => transform.DestroyEmptyChildren());

        foreach (Mesh m in tempMeshes)
            DestroyImmediate(m);

        StaticBatchingUtility.Combine(parent.gameObject);

        GLog.LogFormat(GLogCategory.GAME, "Batching Complete {0} in {1}ms", objToCombine.name, sw.ElapsedMilliseconds);
    }

    /// <summary>
    /// Bounds start at the root's position with zero size and grow over the instances' matrix
    /// positions. Cells of COMBINE_GRID_SIZE are laid out over x and z: x from one cell before the
    /// minimum, z from the minimum. Instances are sorted by the first cell containing them, with x
    /// as the outer order. An instance in no cell gets -1 and sorts first.
    /// </summary>
    private List<List<CombineInstance>> GetCombineSegments(GameObject objToCombine, KeyValuePair<Material, MeshSegmentInfo> kvp)
    {
        List<List<CombineInstance>> combinesList = new List<List<CombineInstance>>();
        combinesList.Add(new List<CombineInstance>());

        int currentVertCount = 0;
        int currentSegment = 0;

        Bounds bounds = new Bounds(objToCombine.transform.position, Vector3.zero);
        for (int j = 0; j < kvp.Value.combineInstances.Count; ++j)
        {
            bounds.Encapsulate(kvp.Value.combineInstances[j].transform.GetColumn(3));
        }

        {
            PooledList<Bounds> gridBounds = new PooledList<Bounds>();

            for (float x = bounds.min.x - COMBINE_GRID_SIZE; x < bounds.max.x + COMBINE_GRID_SIZE; x += COMBINE_GRID_SIZE)
            {
                for (float z = bounds.min.z; z < bounds.max.z + COMBINE_GRID_SIZE; z += COMBINE_GRID_SIZE)
                {
                    // Cells are centred on (x,z) and twice the bounds' height, so any point within
                    // the bounds' y range fits in y.
                    gridBounds.Add(new Bounds(new Vector3(x, bounds.center.y, z), new Vector3(COMBINE_GRID_SIZE, bounds.size.y * 2, COMBINE_GRID_SIZE)));
                }
            }

            kvp.Value.combineInstances.Sort((CombineInstance seg1, CombineInstance seg2) =>
            {
                int tileIndex1 = -1;
                int tileIndex2 = -1;
                Vector3 pos1 = seg1.transform.GetColumn(3);
                Vector3 pos2 = seg2.transform.GetColumn(3);

                for (int i = 0; i < gridBounds.Count; ++i)
                {
                    if (tileIndex1 == -1)
                    {
                        if (gridBounds[i].Contains(pos1))
                        {
                            tileIndex1 = i;
                        }
                    }

                    if (tileIndex2 == -1)
                    {
                        if (gridBounds[i].Contains(pos2))
                        {
                            tileIndex2 = i;
                        }
                    }

                    if (tileIndex2 > -1 && tileIndex1 > -1)
                        break;
                }

                return tileIndex1.CompareTo(tileIndex2);
            });

            gridBounds.ReturnToPool();

            // Splits the sorted list into pieces under the cap. For example, with a cap of 5000,
            // instances of 3000, 1500 and 600 vertices: 4500+600 reaches 5000, so the third starts
            // a new piece.
            for (int j = 0; j < kvp.Value.combineInstances.Count; ++j)
            {
                var element = kvp.Value.combineInstances[j];

                // A new piece starts when adding this element would reach the cap and the current
                // piece is not empty. A single element that is over the cap still gets a piece of
                // its own.
                if (combinesList[currentSegment].Count > 0 && currentVertCount + element.mesh.vertexCount >= Mathf.Min(MAX_SEGMENT_VERT_COUNT, UInt16.MaxValue))
                {
                    currentVertCount = 0;
                    ++currentSegment;
                    combinesList.Add(new List<CombineInstance>());
                }

                combinesList[currentSegment].Add(element);
                currentVertCount += element.mesh.vertexCount;
            }

            return combinesList;
        }
    }

    /// <summary>
    /// Reads components on the renderer's own object only, not its children; each IBatchable found
    /// shapes the grouping key and is cloned onto the combined object.
    /// </summary>
    private void SetupUniqueComponents(BatchInfo info, GameObject target)
    {
        foreach (Component comp in target.GetComponents<Component>())
        {
            IBatchable batchable = comp as IBatchable;
            if (batchable != null)
            {
                info.uniqueComponents.Add(batchable);
            }
        }
    }
    #endregion
}
