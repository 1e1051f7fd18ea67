// Stand-in for the A* Pathfinding Project (Pathfinding): the graphs of the manager. It starts with the
// recast graph of the default manager.
using System;
using System.Collections.Generic;

namespace Pathfinding
{
    public class AstarData
    {
        public NavGraph[] graphs = { new RecastGraph() };

        public RecastGraph recastGraph
        {
            get { return Array.Find(graphs, g => g is RecastGraph) as RecastGraph; }
        }

        public NavGraph AddGraph(Type type)
        {
            var graph = (NavGraph)Activator.CreateInstance(type);
            var list = new List<NavGraph>(graphs);
            list.Add(graph);
            graphs = list.ToArray();
            return graph;
        }

        public bool RemoveGraph(NavGraph graph)
        {
            var list = new List<NavGraph>(graphs);
            bool removed = list.Remove(graph);
            graphs = list.ToArray();
            return removed;
        }
    }
}
