// Stand-in for FluentBehaviourTree: runs its children in order until one does not fail.
namespace FluentBehaviourTree
{
    public class SelectorNode : ParentBehaviourTreeNode
    {
        public override BehaviourTreeStatus Tick(TimeData time)
        {
            foreach (var child in children)
            {
                var status = child.Tick(time);
                if (status != BehaviourTreeStatus.Failure)
                {
                    return status;
                }
            }
            return BehaviourTreeStatus.Failure;
        }
    }
}
