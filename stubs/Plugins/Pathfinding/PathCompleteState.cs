// Stand-in for the A* Pathfinding Project (Pathfinding): how far a path got.
namespace Pathfinding
{
    public enum PathCompleteState
    {
        NotCalculated,
        Error,
        Complete,
        Partial
    }
}
