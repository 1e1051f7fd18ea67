// Stand-in for the A* Pathfinding Project (Pathfinding): a graph. It has no nodes, so nothing blocks a line.
using UnityEngine;

namespace Pathfinding
{
    public abstract class NavGraph
    {
        public NNInfo GetNearest(Vector3 position)
        {
            return new NNInfo(new GraphNode(), position);
        }

        public bool Linecast(Vector3 origin, Vector3 end, GraphNode hint, out GraphHitInfo hit)
        {
            hit = new GraphHitInfo();
            hit.point = end;
            return false;
        }
    }
}
