// Stand-in for the A* Pathfinding Project (Pathfinding): a path request and its result.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public abstract class Path
    {
        private static ushort nextPathID;

        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error;
        public string errorLog = string.Empty;
        internal OnPathDelegate callback;

        protected Path()
        {
            nextPathID++;
            pathID = nextPathID;
        }

        public ushort pathID { get; private set; }

        public PathCompleteState CompleteState { get; protected set; }

        internal abstract void Calculate();

        public float GetTotalLength()
        {
            float length = 0f;
            for (int i = 1; i < vectorPath.Count; i++)
            {
                length += (vectorPath[i] - vectorPath[i - 1]).magnitude;
            }
            return length;
        }

        /// <summary>
        /// Empty here; the A* Pathfinding Project counts these claims before pooling a path.
        /// </summary>
        public void Claim(object o)
        {
        }

        public void Release(object o)
        {
        }
    }
}
