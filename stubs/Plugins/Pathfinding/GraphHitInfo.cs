// Stand-in for the A* Pathfinding Project (Pathfinding): where a line cast on a graph stopped.
using UnityEngine;

namespace Pathfinding
{
    public struct GraphHitInfo
    {
        public Vector3 point;
    }
}
