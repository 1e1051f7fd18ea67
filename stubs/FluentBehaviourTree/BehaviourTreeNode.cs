// Stand-in for FluentBehaviourTree: a node of the tree.
namespace FluentBehaviourTree
{
    public abstract class BehaviourTreeNode
    {
        public abstract BehaviourTreeStatus Tick(TimeData time);
    }
}
