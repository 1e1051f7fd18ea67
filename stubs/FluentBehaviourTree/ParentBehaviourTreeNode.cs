// Stand-in for FluentBehaviourTree: a node that holds child nodes.
using System.Collections.Generic;

namespace FluentBehaviourTree
{
    public abstract class ParentBehaviourTreeNode : BehaviourTreeNode
    {
        protected readonly List<BehaviourTreeNode> children = new List<BehaviourTreeNode>();

        public void AddChild(BehaviourTreeNode child)
        {
            children.Add(child);
        }
    }
}
