// Stand-in for the A* Pathfinding Project (Pathfinding.Util): the pool of lists; it hands out new ones.
using System.Collections.Generic;

namespace Pathfinding.Util
{
    public static class ListPool<T>
    {
        public static List<T> Claim()
        {
            return new List<T>();
        }
    }
}
