// Stand-in for the A* Pathfinding Project (Pathfinding): graph queries; with no obstacles any two nodes connect.
namespace Pathfinding
{
    public static class PathUtilities
    {
        public static bool IsPathPossible(GraphNode n1, GraphNode n2)
        {
            return n1 != null && n2 != null;
        }
    }
}
