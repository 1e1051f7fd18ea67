/*
 * Static helpers over the A* pathfinding graphs and the scene. They snap points to the navmesh,
 * run linecasts and vertical raycasts, test reachability, run blocking path queries and measure
 * their length. They also do geometry on polyline paths: closest segment, closest point and
 * progress fraction. Of the methods that read AstarPath.active, only ClosestPointOnNavmesh checks
 * it for null. The path geometry shares ClosestSegmentOnPath, and RandomPointOnNavmesh samples the
 * bounds built from mesh renderers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public static class World {

    /// <summary>
    /// Moves the transform to the clamped position of the nearest graph node.
    /// </summary>
    public static void SnapToWorld(Transform tForm) {
        NNInfo nn = AstarPath.active.GetNearest(tForm.position);
        Vector3 t = nn.clampedPosition;
        tForm.position = t;
    }

    public static Vector3 GetNormal(Vector3 point) {
        RaycastHit hit;
        // Falls back to straight up when the ray misses.
        if (World.RaycastNavmeshVertical(point, out hit)) {
            return hit.normal;
        }
        return Vector3.up;
    }

    public static bool RayCastNavmesh(Vector3 v1, Vector3 v2, out GraphHitInfo hit, int layermask = -1) {
        // The set drops the duplicate when both ends lie on the same graph; the loop returns on
        // the first recast or navmesh graph and skips other graph types.
        HashSet<uint> gids = new HashSet<uint>();
        NNInfo nn = AstarPath.active.GetNearest(v1);
        gids.Add(nn.node.GraphIndex);
        nn = AstarPath.active.GetNearest(v2);
        gids.Add(nn.node.GraphIndex);

        foreach (uint g in gids) {
            NavGraph graph = AstarPath.active.astarData.graphs[g];
            if (graph is RecastGraph) {
                return ((RecastGraph)graph).Linecast(v1, v2, null, out hit);
            } else if (graph is NavMeshGraph) {
                return ((NavMeshGraph)graph).Linecast(v1, v2, null, out hit);
            }
        }

        // No linecast-capable graph: an empty hit info and true are returned.
        hit = new GraphHitInfo();
        return true;
    }

    public static bool RaycastNavmeshVertical(Vector3 point, out RaycastHit hit) {

        // Starts 20 units above the point and casts down without limit against the navigation
        // layer only, so surfaces up to 20 units above the point can be found.
        return UnityEngine.Physics.Raycast(
            new Ray(point + Vector3.up * 20, Vector3.down),
            out hit,
            Mathf.Infinity,
            LayerMasks.BitShift(LayerMasks.Navigation)
        );
    }

    public static Vector3 ClosestPointOnNavmesh(Vector3 pt, out RaycastHit hit, ref GraphNode nearestNode, int layermask = -1) {
        // It is cleared here, so the value passed in is never used as a search hint; it only
        // receives the nearest node.
        nearestNode = null;
        // With no active pathfinder, the point comes back unchanged and hit carries only that
        // point.
        if (AstarPath.active == null) {
            hit = new RaycastHit() {
                point = pt
            };
            return pt;
        } else {
            var nn = AstarPath.active.GetNearest(pt, NNConstraint.NoFilter, nearestNode);
            nearestNode = nn.node;
            // Only point is set on the hit; its other fields keep default values.
            hit = new RaycastHit() {
                point = nn.clampedPosition
            };
            return nn.clampedPosition;
        }
    }

    /// <summary>
    /// Overload that discards the hit and the nearest node.
    /// </summary>
    public static Vector3 ClosestPointOnNavmesh(Vector3 pt, int layermask = -1) {
        RaycastHit hit;
        GraphNode nearestNode = null;
        return World.ClosestPointOnNavmesh(pt, out hit, ref nearestNode, layermask);
    }

    public static Vector3 ClosestPointOnPath(Vector3[] pathPoints, Vector3 position) {
        var pl = pathPoints.ToPooledList();
        var result = ClosestPointOnPath(pl, position);
        pl.ReturnToPool(false);
        return result;
    }

    public static Vector3 ClosestPointOnPath(PooledList<Vector3> pathPoints, Vector3 position) {
        var indexes = ClosestSegmentOnPath(pathPoints, position);
        // Projects the position onto the segment between the two indices chosen by
        // ClosestSegmentOnPath.
        return MathUtilities.NearestPointStrict(pathPoints[indexes[0]], pathPoints[indexes[1]], position);
    }

    /// <summary>
    /// Returns an ascending pair of adjacent indices and needs at least two points. Example: points
    /// (0,0),(10,0),(20,0) with position (12,1). Index 1 is the nearest vertex; neighbour 2 (about
    /// 8.1 away) is not farther than neighbour 0 (about 12.0), so the result is {1,2}.
    /// </summary>
    public static int[] ClosestSegmentOnPath(PooledList<Vector3> pathPoints, Vector3 position) {
        int n1 = 0;
        int n2 = 0;
        float d = float.MaxValue;

        for (int i = 0; i < pathPoints.Count; i++) {
            float _d = (pathPoints[i] - position).magnitude;
            // Strict comparison keeps the earliest index on ties.
            if (_d < d) {
                n1 = i;
                d = _d;
            }
        }

        // The end vertices have only one neighbour; inner ones take the closer neighbour, or the
        // next one on a tie.
        if (n1 == 0) {
            n2 = 1;
        } else if (n1 == pathPoints.Count - 1) {
            n2 = n1 - 1;
        } else if ((pathPoints[n1 + 1] - position).magnitude > (pathPoints[n1 - 1] - position).magnitude) {
            n2 = n1 - 1;
        } else {
            n2 = n1 + 1;
        }

        if (n2 < n1) {
            return new int[] { n2, n1 };
        } else {
            return new int[] { n1, n2 };
        }
    }

    /// <summary>
    /// Sums segment lengths, so the ratio is proportional to travelled distance; e.g. segments
    /// 1 and 3 give a total of 4.
    /// </summary>
    public static float PointOnPathPercentage(PooledList<Vector3> pathPoints, Vector3 position) {
        float length = 0;
        for (int i = 1; i < pathPoints.Count; i++) {
            length += (pathPoints[i - 1] - pathPoints[i]).magnitude;
        }

        // A path with no length (fewer than two points, or all points equal) counts as complete.
        if (length == 0f) { return 1f; }

        int[] indexes = ClosestSegmentOnPath(pathPoints, position);
        float distance = 0;
        for (int i = 1; i < pathPoints.Count; i++) {
            // Adds the straight-line distance from the segment's start vertex to the position. For
            // points (0,0),(10,0),(20,0) and position (12,0), the total is 20 and the segment is
            // {1,2}, giving 10 + 2 = 12 and a result of 0.6.
            if (i - 1 == indexes[0]) {
                distance += (pathPoints[i - 1] - position).magnitude;
                break;
            } else {
                distance += (pathPoints[i - 1] - pathPoints[i]).magnitude;
            }
        }
        // Clamped because that straight-line piece can push the sum past the full length.
        return Mathf.Clamp01(distance / length);
    }

    public static bool CanReach(Vector3 start, Vector3 end) {
        GraphNode t1 = AstarPath.active.GetNearest(start, NNConstraint.Default).node;
        GraphNode t2 = AstarPath.active.GetNearest(end, NNConstraint.Default).node;
        // Checks whether both nearest nodes are connected without running a path search.
        return PathUtilities.IsPathPossible(t1, t2);
    }

    public static Vector3 RandomPointOnNavmesh() {
        Vector3 v = Vector3.zero;
        // Rebuilt on each call by scanning every mesh renderer.
        Bounds bounds = WorldBounds();

        v.x = UnityEngine.Random.Range(bounds.min.x, bounds.max.x);
        v.y = UnityEngine.Random.Range(bounds.min.y, bounds.max.y);
        v.z = UnityEngine.Random.Range(bounds.min.z, bounds.max.z);

        // Snapping a uniform sample to the navmesh, so points are not spread evenly over the
        // navmesh.
        return World.ClosestPointOnNavmesh(v);
    }

    public static Vector3 RandomPointOnNavmesh(Vector3 center, Vector3 max) {
        // max is a half-extent per axis; for example, max (5,0,5) moves x and z by up to ±5 and
        // leaves y.
        center.x = center.x + UnityEngine.Random.Range(-max.x, max.x);
        center.y = center.y + UnityEngine.Random.Range(-max.y, max.y);
        center.z = center.z + UnityEngine.Random.Range(-max.z, max.z);

        return World.ClosestPointOnNavmesh(center);
    }

    public static ABPath GetPath(Vector3 start, Vector3 end, int layermask = -1, bool doFunnel = true) {
        var p = ABPath.Construct(start, end, null);
        AstarPath.StartPath(p, true);
        // WaitForPath blocks the caller until the path is done, so this method is synchronous.
        AstarPath.WaitForPath(p);
        if (doFunnel) {
            FunnelModifier.ApplyToPath(p, ModifierData.VectorPath);
        }
        return p;
    }

    /// <summary>
    /// Sum of segment lengths, the path length; e.g. segments 3 and 4
    /// give 7.
    /// </summary>
    public static float GetPathingDistance(Vector3 start, Vector3 end) {
        // Both ends are snapped to the navmesh before the path is built.
        ABPath p = GetPath(World.ClosestPointOnNavmesh(start), World.ClosestPointOnNavmesh(end));
        float s = 0;

        for (int i = 1; i < p.vectorPath.Count; i++) {
            s += (p.vectorPath[i] - p.vectorPath[i - 1]).magnitude;
        }

        return s;
    }

    /// <summary>
    /// Same sum for an existing path; zero when it has fewer than two points.
    /// </summary>
    public static float GetPathingDistance(ABPath p) {
        float s = 0;
        for (int i = 1; i < p.vectorPath.Count; i++) {
            s += (p.vectorPath[i] - p.vectorPath[i - 1]).magnitude;
        }

        return s;
    }


    public static bool CanReachPoint(Vector3 start, Vector3 point, float threshold = 0.5f) {
        ABPath p = GetPath(start, point);
        // An empty path counts as unreachable; otherwise the path's last point must lie within
        // threshold of the target, compared squared (0.5 gives 0.25).
        if (p.vectorPath.Count == 0) {
            return false;
        }
        if ((p.vectorPath[p.vectorPath.Count - 1] - point).sqrMagnitude > threshold * threshold) {
            return false;
        }
        return true;
    }

    public  static  List<GameObject>    GetAllObjectsInScene( bool bOnlyRoot )
    {
        // FindObjectsOfType returns only active objects.
        Transform [] objectsInScene = GameObject.FindObjectsOfType<Transform>();
     
        List<GameObject>    allObjects = new List<GameObject>();
     
        foreach ( Transform transform in   objectsInScene ) 
        {
            if ( bOnlyRoot && ( ( transform.parent == null ) == false ) ){ continue;}
                    
            // Exact equality, so other combinations of hide flags are kept.
            if (( transform.hideFlags == HideFlags.NotEditable || transform.hideFlags == HideFlags.HideAndDontSave ) ) { continue; }
    
            allObjects.Add( transform.gameObject );
        }
    
        return  allObjects;
    }

    public static List<GameObject> FindAll() {
        // FindObjectsOfTypeAll also returns inactive objects and loaded assets; the hideFlags test
        // keeps only those with no flags.
        UnityEngine.Object[] objArray = Resources.FindObjectsOfTypeAll(typeof(GameObject));
        var list = new List<GameObject>();
        foreach (UnityEngine.Object obj in objArray) {
            if (obj is GameObject) {
                var gameObject = (GameObject)obj;
                if (gameObject.hideFlags == HideFlags.None) {
                    list.Add(obj as GameObject);
                }
            }

        }
        return list;
    }

    public static Bounds WorldBounds() {
        MeshRenderer[] renderers = GameObject.FindObjectsOfType<MeshRenderer>();
        PooledList<Bounds> allRenderers = PooledList<Bounds>.Get(renderers.Length);
        // Starts as a zero-size box at the average renderer position and grows to enclose each
        // renderer; with no renderers, it is a zero-size box at the origin.
        Vector3 center = Vector3.zero;
        for (int i = 0; i < renderers.Length; i++) {
            center += renderers[i].transform.position;
            allRenderers.Add(renderers[i].bounds);
        }

        if (renderers.Length > 0) {
            center /= (float)renderers.Length;
        }

        Bounds newBounds = new Bounds(center, Vector3.zero);
        for(int i=0; i<allRenderers.Count; i++) {
            newBounds.Encapsulate(allRenderers[i]);
        }

		allRenderers.ReturnToPool (false);
        return newBounds;
    }
}
