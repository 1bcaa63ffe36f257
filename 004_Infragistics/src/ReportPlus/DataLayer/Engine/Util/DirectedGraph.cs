/*
 * Orders named nodes so that each comes after every node it has an edge to, and reports the nodes
 * left over when a cycle blocks that order. AnalyzeDependencies works on copies of the edge lists
 * that AddEdge builds, which leaves the graph intact, and returns its results through the two
 * lists the caller passes in.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Util
{
    public class DirectedGraph
    {
        List<string> nodes;
        /// <summary>
        /// Maps a source node to a List&lt;string&gt; of its destinations; the list is stored as
        /// object and cast back on every read.
        /// </summary>
        Dictionary<string, object> edges;

        public DirectedGraph()
        {
            nodes = new List<string>();
            edges = new Dictionary<string, object>();
        }

        public void AddNode(string node)
        {
            nodes.Add(node);
        }

        /// <summary>
        /// Creates the destination list on the first edge from a node. The node need not have been
        /// added with AddNode, and repeating a pair appends a duplicate destination.
        /// </summary>
        public void AddEdge(string from, string to)
        {
            List<string> destinations = edges.ContainsKey(from) ? (List<string>)edges[from] : null;
            if (destinations == null)
            {
                destinations = new List<string>();
                edges[from] = destinations;
            }
            destinations.Add(to);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, or null when the node has no outgoing edges.
        /// </summary>
        public List<string> GetDirectlyConnectedNodes(string node)
        {
            if (!edges.ContainsKey(node))
            {
                return null;
            }
            return (List<string>)edges[node];
        }

        /// <summary>
        /// Appends to both caller-supplied lists, so they should arrive empty. Example: edges A→B
        /// and B→C let the passes remove C, then B, then A, so the sorted list is C, B, A and the
        /// result is true. With A→B and B→A no node is free in the first pass, so it returns false
        /// and the cycle list still holds A and B.
        /// </summary>
        public bool AnalyzeDependencies(List<string> outputSortedNodes, List<string> outputNodesInCycles)
        {
            List<string> sortedNodes = outputSortedNodes;
            List<string> nodesInCycles = outputNodesInCycles;
            foreach (string node in nodes)
            {
                nodesInCycles.Add(node);
            }

            Dictionary<string, object> thisPassEdges = new Dictionary<string, object>();
            foreach (string node in nodes)
            {
                List<string> nodeEdges = GetDirectlyConnectedNodes(node);
                if (nodeEdges != null)
                {
                    List<string> edgesCopy = new List<string>();
                    foreach (string connNode in nodeEdges)
                    {
                        edgesCopy.Add(connNode);
                    }
                    thisPassEdges[node] = edgesCopy;
                }
            }
            while (nodesInCycles.Count > 0)
            {
                // Free nodes are gathered first and removed afterwards, because removing from
                // nodesInCycles while enumerating it would throw.
                List<string> removed = new List<string>();
                foreach (string node in nodesInCycles)
                {
                    List<string> edgeList = thisPassEdges.ContainsKey(node) ? 
                        (List<string>)thisPassEdges[node] : null;
                    if (edgeList == null || edgeList.Count == 0)
                    {
                        removed.Add(node);
                        sortedNodes.Add(node);
                    }
                }
                // No free node means every remaining node still points at one that was not
                // removed. This includes destinations that were never added as nodes.
                if (removed.Count == 0)
                {
                    return false;
                }
                foreach (string element in removed)
                {
                    foreach (string node in nodes)
                    {
                        List<string> edgeList = thisPassEdges.ContainsKey(node) ? 
                            (List<string>)thisPassEdges[node] : null;
                        if (edgeList != null)
                        {
                            edgeList.Remove(element);
                        }
                        nodesInCycles.Remove(element);
                    }
                }
            }
            return true;
        }
    }
}
