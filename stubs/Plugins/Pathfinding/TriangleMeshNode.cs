// Stand-in for the A* Pathfinding Project (Pathfinding): a triangle of a navmesh tile.
namespace Pathfinding
{
    public class TriangleMeshNode : GraphNode
    {
        public int GetVertexArrayIndex(int i)
        {
            return 0;
        }
    }
}
