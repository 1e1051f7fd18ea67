// Stand-in for FluentBehaviourTree: the fluent builder of a tree.
using System;
using System.Collections.Generic;

namespace FluentBehaviourTree
{
    public class BehaviourTreeBuilder
    {
        private BehaviourTreeNode curNode;
        private readonly Stack<ParentBehaviourTreeNode> parentNodeStack = new Stack<ParentBehaviourTreeNode>();

        public BehaviourTreeBuilder Do(string name, Func<TimeData, BehaviourTreeStatus> fn)
        {
            if (parentNodeStack.Count <= 0)
            {
                // This stub throws InvalidOperationException here and in Build, where
                // FluentBehaviourTree throws ApplicationException; it also drops the name that the
                // library gives each node.
                throw new InvalidOperationException("Can't create an unnested ActionNode, it must be a leaf node.");
            }
            parentNodeStack.Peek().AddChild(new ActionNode(fn));
            return this;
        }

        public BehaviourTreeBuilder Condition(string name, Func<TimeData, bool> fn)
        {
            return Do(name, t => fn(t) ? BehaviourTreeStatus.Success : BehaviourTreeStatus.Failure);
        }

        public BehaviourTreeBuilder Sequence(string name)
        {
            return Push(new SequenceNode());
        }

        public BehaviourTreeBuilder Selector(string name)
        {
            return Push(new SelectorNode());
        }

        public BehaviourTreeBuilder End()
        {
            curNode = parentNodeStack.Pop();
            return this;
        }

        public BehaviourTreeNode Build()
        {
            if (curNode == null)
            {
                throw new InvalidOperationException("Can't create a behaviour tree with zero nodes");
            }
            return curNode;
        }

        private BehaviourTreeBuilder Push(ParentBehaviourTreeNode node)
        {
            if (parentNodeStack.Count > 0)
            {
                parentNodeStack.Peek().AddChild(node);
            }
            parentNodeStack.Push(node);
            return this;
        }
    }
}
