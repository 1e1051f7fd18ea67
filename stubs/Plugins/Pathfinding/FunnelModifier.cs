// Stand-in for the A* Pathfinding Project (Pathfinding): straightens a path; paths are already straight.
using UnityEngine;

namespace Pathfinding
{
    public class FunnelModifier : MonoBehaviour
    {
        public static void ApplyToPath(Path p, ModifierData source)
        {
        }
    }
}
