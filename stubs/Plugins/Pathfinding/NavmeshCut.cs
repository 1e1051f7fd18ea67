// Stand-in for the A* Pathfinding Project (Pathfinding): cuts a hole in the navmesh; there is none to cut.
using UnityEngine;

namespace Pathfinding
{
    public class NavmeshCut : MonoBehaviour
    {
    }
}
