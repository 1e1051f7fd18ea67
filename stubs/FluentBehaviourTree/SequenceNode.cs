// Stand-in for FluentBehaviourTree: runs its children in order until one does not succeed.
namespace FluentBehaviourTree
{
    public class SequenceNode : ParentBehaviourTreeNode
    {
        public override BehaviourTreeStatus Tick(TimeData time)
        {
            foreach (var child in children)
            {
                var status = child.Tick(time);
                if (status != BehaviourTreeStatus.Success)
                {
                    return status;
                }
            }
            return BehaviourTreeStatus.Success;
        }
    }
}
