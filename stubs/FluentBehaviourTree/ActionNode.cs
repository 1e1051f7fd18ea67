// Stand-in for FluentBehaviourTree: a leaf that runs a function.
using System;

namespace FluentBehaviourTree
{
    public class ActionNode : BehaviourTreeNode
    {
        private readonly Func<TimeData, BehaviourTreeStatus> fn;

        public ActionNode(Func<TimeData, BehaviourTreeStatus> fn)
        {
            this.fn = fn;
        }

        public override BehaviourTreeStatus Tick(TimeData time)
        {
            return fn(time);
        }
    }
}
