// Stand-in for the A* Pathfinding Project (Pathfinding): a random walk from a start; with no graph it stays at the start.
using UnityEngine;

namespace Pathfinding
{
    public class RandomPath : ABPath
    {
        public static RandomPath Construct(Vector3 start, int length, OnPathDelegate callback = null)
        {
            return new RandomPath { startPoint = start, endPoint = start, callback = callback };
        }
    }
}
