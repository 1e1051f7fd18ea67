// Stand-in for the A* Pathfinding Project (Pathfinding): a path from a start to an end; it is the straight line.
using UnityEngine;

namespace Pathfinding
{
    public class ABPath : Path
    {
        public Vector3 startPoint;
        public Vector3 endPoint;

        public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            return new ABPath { startPoint = start, endPoint = end, callback = callback };
        }

        internal override void Calculate()
        {
            vectorPath.Clear();
            vectorPath.Add(startPoint);
            vectorPath.Add(endPoint);
            CompleteState = PathCompleteState.Complete;
        }
    }
}
