// Stand-in for FluentBehaviourTree: the result of ticking a node.
namespace FluentBehaviourTree
{
    public enum BehaviourTreeStatus
    {
        Success,
        Failure,
        Running,
        Continue
    }
}
