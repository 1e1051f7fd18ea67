/*
 * Builds a camera-facing ribbon mesh along the path of this transform, with the work split between
 * the main thread and a thread-pool worker. UpdateMesh runs on a timer, records positions and
 * timestamps with the newest at index 0, applies any mesh data the worker left in meshCommand, and
 * then signals tickResetEvent. ThreadedUpdate waits for that signal, drops expired points, smooths
 * a copy of the points into a Catmull-Rom curve and builds vertices, triangles, colors and UVs
 * into a MeshData. The positions and times lists are shared between the two threads, and inserts,
 * removals and the copy take a lock on positions. OnDisable sets disabled and signals the event so
 * the worker loop ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

public class BetterTrailRenderer : CachedMonoBehaviour
{
    /// <summary>
    /// Seconds between UpdateMesh calls; at zero or below no timer is scheduled and UpdateMesh is
    /// not invoked from here.
    /// </summary>
    public float tickRate = 0.032f;

    /// <summary>
    /// Lifetime of each point in seconds: a point is removed once its timestamp plus time is less
    /// than currentTime.
    /// </summary>
    public float time = 1.0f;

    public float startWidth = 1.0f;

    public float endWidth = 1.0f;

    public bool ignoreTimeScale;

    /// <summary>
    /// Compared squared against the distance to the newest point, which avoids a square root on
    /// every tick.
    /// </summary>
    public float minVertexDistance = .1f;

    public Material material;

    /// <summary>
    /// Gradient along the trail, with index 0 at the newest end.
    /// </summary>
    public Color[] colors = new Color[] { Color.white };

    private MeshFilter renderFilter;

    private MeshRenderer renderRenderer;

    private Mesh mesh;

    /// <summary>
    /// Newest point first and kept parallel to times, index for index.
    /// </summary>
    private List<Vector3> positions = new List<Vector3>();

    private List<float> times = new List<float>();

    /// <summary>
    /// Camera position at the last tick that did work, so a tick where neither the object nor the
    /// camera moved can be skipped.
    /// </summary>
    private Vector3 lastCameraPosition;

    private Vector3 cameraPosition;

    /// <summary>
    /// Auto-reset, so each Set releases one WaitOne in the worker.
    /// </summary>
    private AutoResetEvent tickResetEvent = new AutoResetEvent(false);

    private bool disabled = false;

    private float currentTime;

    /// <summary>
    /// Written by the worker and consumed, then nulled, by UpdateMesh on the main thread.
    /// </summary>
    private MeshData meshCommand;

    void OnEnable()
    {
        if (renderFilter == null)
        {
            // The mesh lives on a new, unparented object created at the origin, so the world-space
            // points in the vertex data draw where they were recorded.
            renderFilter = (new GameObject(mGameObject.name + "_BetterTrail")).AddComponent<MeshFilter>();
            renderRenderer = renderFilter.gameObject.AddComponent<MeshRenderer>();
            renderRenderer.sharedMaterial = material;
            mesh = new Mesh();
            renderFilter.sharedMesh = mesh;
        }
        else
        {
            // On a later enable the existing mesh object is reused and emptied rather than created
            // again.
            renderFilter.sharedMesh.Clear();
            renderFilter.gameObject.SetActive(true);
        }
        positions.Clear();
        times.Clear();
        if (tickRate > 0)
        {
            InvokeRepeating("UpdateMesh", 0.0001f, tickRate);
        }
        ThreadPool.QueueUserWorkItem(ThreadedUpdate);
        disabled = false;
    }

    void OnDisable()
    {
        if (renderFilter != null)
        {
            renderFilter.gameObject.SetActive(false);
        }
        CancelInvoke("UpdateMesh");
        disabled = true;
        tickResetEvent.Set();
    }

    private void UpdateMesh()
    {
        Vector3 newPos = mTransform.position;
        // With ignoreTimeScale, real time is used, so points keep expiring while the time scale is
        // 0.
        currentTime = this.ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;

        if (Camera.main)
        {
            cameraPosition = Camera.main.transform.position;
        }

        // Add point if we've moved far enough
        bool needsNewPosition = true;
        // If the object has not moved past minVertexDistance and the camera is still, the tick
        // returns without signaling the worker, so no rebuild happens. If only the camera moved,
        // the ribbon is rebuilt to face it but no point is added.
        if (positions.Count > 0)
        {
            if ((positions[0] - newPos).sqrMagnitude < minVertexDistance * minVertexDistance)
            {
                if (lastCameraPosition == cameraPosition)
                {
                    return;
                }
                needsNewPosition = false;
            }
        }
        lastCameraPosition = cameraPosition;

        if (needsNewPosition)
        {
            lock (positions)
            {
                positions.Insert(0, newPos);
                times.Insert(0, this.currentTime);
            }
        }

        // Apply the mesh command if we have one.
        if (meshCommand != null)
        {
            // Clearing first lets the vertex count change without the old triangle indices being
            // checked against the new vertex array.
            mesh.Clear();
            // Empty arrays, which come from two or fewer points, leave the mesh cleared.
            if (meshCommand.vertPositions.Length > 0)
            {
                mesh.vertices = meshCommand.vertPositions;
                mesh.triangles = meshCommand.triangles;
                mesh.uv = meshCommand.uvs;
                mesh.colors = meshCommand.vColors;
            }
            meshCommand = null;
        }

        // Wakes the worker once for this tick.
        tickResetEvent.Set();
    }

    private void ThreadedUpdate(System.Object state)
    {
        List<Vector3> vertPositions = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Color> vColors = new List<Color>();
        List<Vector2> uvs = new List<Vector2>();
        List<Vector3> innerPositions = new List<Vector3>();
        List<float> innerTimes = new List<float>();
        while (!disabled)
        {
            try
            {
                // Blocks until UpdateMesh or OnDisable signals the event.
                tickResetEvent.WaitOne();
                // The signal from OnDisable only wakes the worker so that it can leave here.
                if (disabled)
                {
                    break;
                }
                // Destroy old points
                for (int i = times.Count - 1; i >= 0; i--)
                {
                    // Walks from the oldest point at the end and stops at the first one still
                    // alive, because everything before it is newer. With time 1 and currentTime
                    // 5.2, a point stamped 4.1 is removed and the loop stops at one stamped 4.3.
                    if (times[i] + time < currentTime)
                    {
                        lock (positions)
                        {
                            times.RemoveAt(i);
                            positions.RemoveAt(i);
                        }
                    }
                    else { break; }
                }

                vertPositions.Clear();
                triangles.Clear();
                vColors.Clear();
                uvs.Clear();

                // With two points or fewer the arrays stay empty, and the MeshData built below
                // clears the mesh.
                if (positions.Count > 2)
                {
                    innerPositions.Clear();
                    innerTimes.Clear();
                    // A snapshot taken under the lock lets the main thread keep inserting while
                    // the mesh is built from the copy.
                    lock (positions)
                    {
                        innerPositions.AddRange(positions);
                        innerTimes.AddRange(times);
                    }

                    // Interpolate
                    if (innerPositions.Count > 3)
                    {
                        // With more than 3 points, the list is replaced by the output of the
                        // Catmull-Rom interpolation.
                        innerPositions = new List<Vector3>(Interpolate.NewCatmullRom(innerPositions.ToArray(), 4, false));
                    }

                    float viewPercent = 0f;
                    // Set up vertices
                    for (int i = 0; i < innerPositions.Count; i++)
                    {
                        // 0 at the newest point, rising toward but never reaching 1: with 10
                        // points the last one gets 0.9.
                        viewPercent = i / (float)innerPositions.Count;
                        Vector3 toCamera = cameraPosition - innerPositions[i];
                        Vector3 forward = Vector3.zero;
                        // The first point has no newer neighbour, so its direction comes from the
                        // next point. The other points use the previous one, so every direction
                        // points toward the newer end.
                        if (i == 0)
                        {
                            forward = (innerPositions[i] - innerPositions[i + 1]);
                        }
                        else
                        {
                            forward = (innerPositions[i - 1] - innerPositions[i]);
                        }
                        // Perpendicular to both the view direction and the trail direction, so the
                        // two vertices at each point spread sideways across the screen.
                        Vector3 right = -Vector3.Cross(toCamera.normalized, forward.normalized);
                        int connectionIndex = vertPositions.Count;

                        float percent = i / (float)innerPositions.Count;
                        // With startWidth 1 and endWidth 0, point 5 of 10 gets a width of 0.5,
                        // split evenly on both sides of the centre.
                        float width = Mathf.Lerp(startWidth, endWidth, percent);

                        Vector3 vertPos1 = innerPositions[i] + right * width * 0.5f;
                        Vector3 vertPos2 = innerPositions[i] - right * width * 0.5f;
                        vertPositions.Add(vertPos1);
                        vertPositions.Add(vertPos2);

                        Color vColor = Color.Lerp(Color.white, Color.clear, time);
                        if (colors != null && colors.Length > 0)
                        {
                            if (colors.Length > 1)
                            {
                                // Picks the two neighbouring gradient keys. With 3 colors and
                                // viewPercent 0.75, fKey is 1.5, the keys are 1 and 2, and the
                                // blend is 0.5. The clamps keep the pair valid at the ends, for
                                // example fKey 0 gives keys 0 and 1 with a blend of 0.
                                float fKey = viewPercent * (colors.Length - 1);
                                int iLow = Mathf.FloorToInt(fKey);
                                int iHigh = Mathf.CeilToInt(fKey);
                                iLow = Mathf.Clamp(iLow, 0, colors.Length - 2);
                                iHigh = Mathf.Clamp(iHigh, 1, colors.Length - 1);
                                float fDelta = fKey - iLow;
                                vColor = Color.Lerp(colors[iLow], colors[iHigh], fDelta);
                            }
                            else
                            {
                                vColor = colors[0];
                            }
                        }

                        vColors.Add(vColor);
                        vColors.Add(vColor);

                        float u = i / (float)innerPositions.Count;
                        uvs.Add(new Vector2(u, 0));
                        uvs.Add(new Vector2(u, 1));

                        // Triangle indices
                        if (i > 0)
                        {
                            // Each new vertex pair forms a quad with the previous pair as two
                            // triangles; at i = 1, connectionIndex is 2, giving 0, 1, 2 and 1, 3,
                            // 2.
                            triangles.Add(connectionIndex - 2);
                            triangles.Add(connectionIndex - 1);
                            triangles.Add(connectionIndex);
                            triangles.Add(connectionIndex - 1);
                            triangles.Add(connectionIndex + 1);
                            triangles.Add(connectionIndex);
                        }
                    }
                }
                // ToArray gives UpdateMesh arrays of its own while the worker reuses its lists on
                // the next pass.
                meshCommand = new MeshData() { vertPositions = vertPositions.ToArray(), triangles = triangles.ToArray(), vColors = vColors.ToArray(), uvs = uvs.ToArray() };
            }
            catch (System.Exception ex)
            {
                // An exception is logged and the loop goes back to waiting instead of ending the
                // worker.
                GLog.LogException(GLogCategory.GENERAL, ex);
            }
        }
    }

    private class MeshData
    {
        public Vector3[] vertPositions;
        public int[] triangles;
        public Vector2[] uvs;
        public Color[] vColors;
    }
}
