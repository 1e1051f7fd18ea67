// Stand-in for the A* Pathfinding Project (Pathfinding): a recast graph; it has no tiles.
using UnityEngine;

namespace Pathfinding
{
    public class RecastGraph : NavGraph
    {
        public Vector3 forcedBoundsCenter;
        public Vector3 forcedBoundsSize;

        public NavmeshTile[] GetTiles()
        {
            return new NavmeshTile[0];
        }

        public class NavmeshTile
        {
            public Vector3[] verts = new Vector3[0];
            public TriangleMeshNode[] nodes = new TriangleMeshNode[0];
        }
    }
}
