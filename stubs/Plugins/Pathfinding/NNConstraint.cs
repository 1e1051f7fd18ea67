// Stand-in for the A* Pathfinding Project (Pathfinding): which nodes a nearest-node query may return.
namespace Pathfinding
{
    public class NNConstraint
    {
        public static NNConstraint Default
        {
            get { return new NNConstraint(); }
        }

        public static NNConstraint NoFilter
        {
            get { return new NNConstraint(); }
        }
    }
}
