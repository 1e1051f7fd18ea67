// Stand-in for the A* Pathfinding Project (Pathfinding): marks an object's area for recast scans.
using UnityEngine;

namespace Pathfinding
{
    public class RecastMeshObj : MonoBehaviour
    {
        public int area;
    }
}
