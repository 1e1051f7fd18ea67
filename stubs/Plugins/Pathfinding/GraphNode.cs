// Stand-in for the A* Pathfinding Project (Pathfinding): a node of a graph (always of the first graph).
namespace Pathfinding
{
    public class GraphNode
    {
        public uint GraphIndex
        {
            get { return 0; }
        }
    }
}
