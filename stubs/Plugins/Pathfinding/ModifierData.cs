// Stand-in for the A* Pathfinding Project (Pathfinding): the data a modifier works on.
namespace Pathfinding
{
    public enum ModifierData
    {
        VectorPath
    }
}
