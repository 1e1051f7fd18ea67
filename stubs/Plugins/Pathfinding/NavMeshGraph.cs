// Stand-in for the A* Pathfinding Project (Pathfinding): a graph made from a mesh; scanning builds nothing.
using UnityEngine;

namespace Pathfinding
{
    public class NavMeshGraph : NavGraph
    {
        public Vector3 offset;
        public Vector3 rotation;
        public Mesh sourceMesh;

        public void ScanInternal()
        {
        }
    }
}
