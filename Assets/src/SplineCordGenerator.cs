/*
 * Builds a cord mesh along the BezierSpline on the same object. It samples the spline at
 * meshDensity steps, then emits two strips, one offset along up and one along right, each made of
 * vertex pairs set across the path. Width runs from startWidth toward endWidth. It runs on Awake
 * and from the context menu, and destroys the previously generated mesh first.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(BezierSpline))]
[RequireComponent(typeof(MeshFilter))]
public class SplineCordGenerator : MonoBehaviour
{
    private Mesh generatedMesh;
    private BezierSpline spline;
    private MeshFilter filter;

    [Range(0.01f, .99f)]
    public float meshDensity = 0.1f;    
    public float startWidth = .5f;
    public float endWidth = .5f;
    public bool UVEachSegment = true;

    void Awake()
    {
        GenerateMesh();
    }

    [ContextMenu("Generate Mesh")]
    void GenerateMesh()
    {
        spline = GetComponent<BezierSpline>();
        filter = GetComponent<MeshFilter>();
        if (generatedMesh != null)
        {
            // Destroy is not allowed outside play mode, so DestroyImmediate is used there.
            if (Application.isPlaying)
                Destroy(generatedMesh);
            else
                DestroyImmediate(generatedMesh);
        }

        PooledList<Vector3> verts = PooledList<Vector3>.Get();
        float i = 0;

        //get all the verts
        while (i <= 1.025f)
        {
            verts.Add(transform.InverseTransformPoint(spline.GetPoint(i)));
            i += meshDensity;
        }

        PooledList<Vector3> tempverts = PooledList<Vector3>.Get();
        PooledList<int> tris = PooledList<int>.Get();
        PooledList<Vector2> tempUVs = PooledList<Vector2>.Get();
       // Create each row of the mesh
        Vector3[] rows = new Vector3[2] { Vector3.up, Vector3.right };
            
        for (int j = 0; j < rows.Length; j++)
        {
            // Fewer than 3 samples give no vertices; density 0.6 yields 2 samples and an empty
            // mesh.
            if (verts.Count > 2)
            {
                                
                float splineProg = 0;
                for (int idx = 0; idx < verts.Count; idx++)
                {
                    
                    // The divisor is the sample count, so progress never reaches 1: with 11
                    // samples the last is 10/11, and endWidth is not fully reached.
                    splineProg = (float)idx / (float)verts.Count;

                    //get the direction by subtracting points
                    Vector3 dir = Vector3.zero;
                    // Direction points back along the path, previous minus current; the first
                    // sample uses current minus next to keep the same orientation.
                    if (idx == 0)                    
                        dir = verts[idx] - verts[idx + 1];                    
                    else
                        dir = verts[idx - 1] - verts[idx];
                    
                    Quaternion rot = Quaternion.LookRotation(dir);

                    // Index of this pair's first vertex, used to join it to the previous pair.
                    int id = tempverts.Count;

                    float width = Mathf.Lerp(startWidth, endWidth, splineProg);

                    //add the new verts

                    Vector3 vert = (verts[idx] + rot * rows[j] * width * .5f);
                    Vector3 vert2 = (verts[idx] - rot * rows[j] * width * .5f);

                    tempverts.Add(vert);
                    tempverts.Add(vert2);

                    float UVProg = (float)idx / (float)verts.Count;
                    // With UVEachSegment on, u is 0 and 1 across the width at every pair;
                    // otherwise both vertices take u from progress, with v 0 and 1.
                    tempUVs.Add(new Vector2(UVEachSegment ? 0 : UVProg, 0));
                    tempUVs.Add(new Vector2((UVEachSegment ? 1: UVProg), 1));

                    //add the verts for the faces
                    if (idx > 0)
                    {

                        // Two triangles join the previous pair (id-2, id-1) to this one (id,
                        // id+1). idx restarts at 0 for each strip, so the two strips are never
                        // joined.
                        tris.Add(id - 2);
                        tris.Add(id - 1);
                        tris.Add(id);

                        tris.Add(id - 1);
                        tris.Add(id + 1);
                        tris.Add(id);
                    }
                }
            }
        }

        //now recreate the mesh
        generatedMesh = new Mesh()
        {
            name = "GeneratedSplineMesh"
        };
        generatedMesh.vertices = tempverts.ToArray();
        generatedMesh.triangles = tris.ToArray();
        generatedMesh.uv = tempUVs.ToArray();
        // HideAndDontSave keeps the generated mesh out of the hierarchy and out of saved scenes.
        generatedMesh.hideFlags = HideFlags.HideAndDontSave;
        filter.mesh = generatedMesh;
        //cleanup
        verts.ReturnToPool();
        tempverts.ReturnToPool();
        tris.ReturnToPool();
        tempUVs.ReturnToPool();
    }

    void OnDrawGizmos()
    {
    }
}
