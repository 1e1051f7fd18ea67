// Stand-in for the A* Pathfinding Project (Pathfinding): the pool of paths; it hands out new ones.
namespace Pathfinding
{
    public static class PathPool<T> where T : Path, new()
    {
        public static T GetPath()
        {
            return new T();
        }

        public static void Warmup(int count, int length)
        {
        }
    }
}
