// Stand-in for the A* Pathfinding Project (Pathfinding): called with a calculated path.
namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);
}
