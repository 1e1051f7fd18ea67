// Stand-in for the A* Pathfinding Project (Pathfinding): adjusts the ends of a seeker's paths.
using UnityEngine;

namespace Pathfinding
{
    public class StartEndModifier
    {
        public LayerMask mask = -1;
    }
}
