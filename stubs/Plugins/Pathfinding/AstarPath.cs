// Stand-in for the A* Pathfinding Project: the pathfinding manager. There is no navmesh: the nearest point
// is the point itself, paths are straight lines, and a scan only raises the scan events.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public static OnScanDelegate OnLatePostScan;

    public static OnScanDelegate OnGraphsUpdated;

    public AstarData astarData = new AstarData();

    private void Awake()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    public void Scan()
    {
        if (OnLatePostScan != null)
        {
            OnLatePostScan(this);
        }
    }

    public NNInfo GetNearest(Vector3 position)
    {
        return GetNearest(position, NNConstraint.Default, null);
    }

    public NNInfo GetNearest(Vector3 position, NNConstraint constraint)
    {
        return GetNearest(position, constraint, null);
    }

    public NNInfo GetNearest(Vector3 position, NNConstraint constraint, GraphNode hint)
    {
        return new NNInfo(astarData.graphs.Length > 0 ? new GraphNode() : null, position);
    }

    public static void StartPath(Path p, bool pushToFront = false)
    {
        p.Calculate();
    }

    public static void WaitForPath(Path p)
    {
    }
}
