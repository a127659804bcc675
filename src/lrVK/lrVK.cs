/*
 * Builds a directed graph from prVN edges keyed by their Rrb8 start and end values, then walks it
 * three ways: a distance-ordered search that pulls out one start-to-end chain of urxJ segments, a
 * loop that splits the unused edges into closed cycles, and a depth-first pass that labels edges.
 * The jnvc flag on edges is shared state: envi sets it on every edge of a found path, and both
 * envi and dnv3 skip flagged edges, so call order decides which edges are still available.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Trbo;
using GrxU;

using Quaratia.Platform.Drawing;

namespace lrVK
{
    class prVN
    {
        internal List<urxJ> hnvY;
        internal bool znvn;
        internal bool jnvc;            //isdrawn
        internal Trbo.Rrb8 DnvI;       //startnode
        internal Trbo.Rrb8 CnvE;       //endnode
        /// <summary>
        /// QnvR points unve at the node for DnvI and vnv1 at the node for CnvE.
        /// </summary>
        internal grVb.nrVV unve;
        internal grVb.nrVV vnv1;
        internal EdgeType Nnvu;      //type
        internal double Gnvl;       //length

        /// <summary>
        /// Gnvl stays 0 until this runs; QnvR calls it on every edge it receives, so lengths are
        /// ready before envi reads them.
        /// </summary>
        internal void qnvq()
        {
            Gnvl = hnvY.Sum(x => x.Length());
        }

        public prVN()
        {
            Nnvu = EdgeType.Sideways;
        }
    }

}
namespace grVb
{
    using Trbo;
    using GrxU;
    using lrVK;
    using Quaratia.Platform.Drawing;

    class nrVV
    {
        private Rrb8 nodeKey;
        //All edges start at this node 
        private prVN[] outEdges;

        //All edges that end at this node
        private prVN[] inEdges;

        private bool visited;

        private bool finished;

        private int entryIndex;
        private int exitIndex;
        private double distance;

        private prVN parentEdge;



        /// <summary>
        /// Each distinct start key becomes one node holding its outgoing edges and any incoming
        /// ones; keys seen only as ends become sinks with empty outEdges, appended last. For edges
        /// A→B and B→C the result is A and B, then sink C.
        /// </summary>
        internal static List<nrVV> QnvR(IEnumerable<prVN> edges)
        {
            var counts = new Dictionary<Rrb8, int[]>();
            var outgoing = new Dictionary<Rrb8, List<prVN>>();
            var incoming = new Dictionary<Rrb8, List<prVN>>();
            foreach (var edge in edges)
            {
                if (!counts.ContainsKey(edge.DnvI))
                    counts[edge.DnvI] = new int[4];
                if (!outgoing.ContainsKey(edge.DnvI))
                    outgoing[edge.DnvI] = new List<prVN>();


                if (!counts.ContainsKey(edge.CnvE))
                    counts[edge.CnvE] = new int[4];
                if (!incoming.ContainsKey(edge.CnvE))
                    incoming[edge.CnvE] = new List<prVN>();


                counts[edge.DnvI][0]++;
                counts[edge.CnvE][2]++;
                outgoing[edge.DnvI].Add(edge);
                incoming[edge.CnvE].Add(edge);


                counts[edge.DnvI][1]++;
                counts[edge.CnvE][3]++;
                edge.qnvq();
            }

            var nodes = new List<nrVV>();
            foreach (var kv in outgoing)
            {
                var created = new nrVV();
                created.nodeKey = kv.Key;
                created.outEdges = kv.Value.ToArray();
                var node = created;
                foreach (var v in node.outEdges)
                    v.unve = node;
                if (incoming.ContainsKey(kv.Key))
                {
                    node.inEdges = incoming[kv.Key].ToArray();
                    foreach (var z in node.inEdges)
                        z.vnv1 = node;
                    // Removing the key leaves in incoming only end keys without outgoing edges,
                    // which become the sinks below.
                    incoming.Remove(kv.Key);
                }
                else
                {
                    node.inEdges = new prVN[0];
                }
                nodes.Add(node);
            }

            var sinks = incoming.Select(kv => new nrVV { nodeKey = kv.Key, inEdges = kv.Value.ToArray(), outEdges = new prVN[0] }).ToList();
            foreach (var z in sinks)
                foreach (var v in z.inEdges)
                    v.vnv1 = z;

            nodes.AddRange(sinks);


            return nodes;
        }

        /// <summary>
        /// start and end must be nrVV instances from nodes; the check is by reference, and an
        /// unreachable end yields an empty list.
        /// </summary>
        internal static List<urxJ> envi(IEnumerable<nrVV> nodes, object start, object end)
        {
            var path = new List<urxJ>();

            if (start == end)
                return path;

            foreach (var ie in nodes)
                ie.Reset();


            List<nrVV> open = new List<nrVV> { (nrVV)start };
            ((nrVV)start).distance = 0;
            ((nrVV)start).visited = true;
            // The open list is re-sorted by distance after each expansion, and a node's distance
            // and parent are set only when it is first reached; the loop stops once end is added,
            // and edges marked jnvc are never followed.
            while (open.Any() && !open.Contains((nrVV)end))
            {
                var current = open[0];
                open.RemoveAt(0);
                foreach (var k in current.outEdges)
                {
                    if (!k.vnv1.visited && !k.jnvc)
                    {
                        k.vnv1.distance = current.distance + k.Gnvl;
                        k.vnv1.visited = true;
                        k.vnv1.parentEdge = k;
                        open.Add(k.vnv1);
                    }
                }
                current.finished = true;
                open = open.OrderBy(x => x.distance).ToList();
            }
            if (((nrVV)end).visited)
            {
                var segments = new List<List<urxJ>>();

                var node = (nrVV)end;
                // Walking parent edges back from end collects segments in reverse and marks each
                // edge jnvc; for A→B→C the list holds BC then AB, and the loop below appends AB's
                // segments before BC's.
                while (node != start)
                {
                    var edge = node.parentEdge;
                    segments.Add(edge.hnvY);
                    edge.jnvc = true;
                    node = edge.unve;
                }
                for (int index = segments.Count - 1; index >= 0; index--)
                {
                    path.AddRange(segments[index]);

                }
            }
            return path;
        }
        private void Reset()
        {
            parentEdge = null;
            distance = double.NaN;

            entryIndex = exitIndex = -1;
            finished = visited = false;
        }

        /// <summary>
        /// Follows unused outgoing edges from the first node that has one until returning to it,
        /// marking each edge used, and repeats until none remain. Every node reached must still
        /// have an unused outgoing edge, otherwise First throws InvalidOperationException.
        /// </summary>
        internal static List<List<urxJ>> dnv3(IEnumerable<nrVV> nodes)
        {
            var remaining = nodes.Where(k => k.outEdges.Any(x => !x.jnvc)).ToList();
            var cycles = new List<List<urxJ>>();

            while (remaining.Any())
            {
                var first = remaining[0];
                var edge = first.outEdges.First(k => !k.jnvc);
                var cycle = new List<urxJ>(edge.hnvY);

                edge.jnvc = true;
                var next = edge.vnv1;
                while (next != first)
                {
                    edge = next.outEdges.First(k => !k.jnvc);
                    cycle.AddRange(edge.hnvY);
                    edge.jnvc = true;
                    next = edge.vnv1;
                }
                cycles.Add(cycle);

                remaining = remaining.Where(k => k.outEdges.Any(x => !x.jnvc)).ToList();
            }

            return cycles;
        }

        /// <summary>
        /// Only nodes reachable from nodes[0] get visited, and an empty list throws.
        /// </summary>
        internal static void lnvF(List<nrVV> nodes)
        {
            foreach (var ie in nodes)
                ie.Reset();
            var root = nodes[0];
            visitCounter = 0;
            root.Visit();
        }

        static int visitCounter;
        /// <summary>
        /// Entry and exit indices come from the shared static counter: the root enters at 1, a
        /// single child enters at 2 and exits at 3, and the root exits at 4. An edge to an
        /// unvisited node becomes Tree once the recursive visit returns, an edge to a still-open
        /// node becomes Backwards, and edges to finished nodes keep their previous type.
        /// </summary>
        private void Visit()
        {
            visited = true;
            ++visitCounter;

            entryIndex = visitCounter;
            for (var ii = 0; ii < outEdges.Length; ++ii)
            {
                var iie = outEdges[ii];
                var inew = iie.vnv1;
                if (!inew.visited)
                {
                    inew.parentEdge = iie;
                    inew.Visit();
                    iie.Nnvu = EdgeType.Tree;
                }
                else if (!inew.finished)
                    // X is already open, le's consider the 
                    // edge r ---> X as a back edge
                    iie.Nnvu = EdgeType.Backwards;
            }
            finished = true;
            ++visitCounter;

            exitIndex = visitCounter;
        }

        internal static void Print(List<nrVV> nodes)
        {
            foreach (var ie in nodes)
            {
            }
        }
    }
}
