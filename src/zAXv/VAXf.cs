/*
 * Turns a set of directed edges, each holding path segments plus start and end keys, into a graph
 * of nodes and runs searches over it. SAX7 groups the edges by key, links each edge to its source
 * and target nodes and computes each edge's length. mAXD, gAXC and AAXR all read those links, so
 * SAX7 must run first. mAXD finds a path between two nodes and marks its edges as used, gAXC
 * gathers closed loops from edges not yet used, and AAXR labels edges by a depth-first walk. The
 * used flag on edges persists across calls, and this code only ever sets it, never clears it.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using YAXk;
using zAXv;
using cAJU = global::PathGeometry.PathSegment;
using fAkD;
#pragma warning disable 1591 // Ignore "Missing XML comment for publicly visible type or member"

namespace zAXv
{
    class VAXf
    {
        /// <summary>
        /// Segments in travel order; mAXD and gAXC append them in this order when building a
        /// result.
        /// </summary>
        internal List<cAJU> mAXe;
        /// <summary>
        /// AAXW marks an edge as consumed: mAXD skips such edges and sets it on each edge of a
        /// found path, and gAXC follows only edges where it is false.
        /// </summary>
        internal bool IAX0, AAXW;
        /// <summary>
        /// Keys of the start (bAXX) and end (EAXZ) nodes; SAX7 groups edges by these keys using
        /// dictionary equality.
        /// </summary>
        internal HAk7 bAXX, EAXZ;
        /// <summary>
        /// Source (RAXS) and target (CAXu) nodes, filled in by SAX7.
        /// </summary>
        internal IAXa RAXS, CAXu;
        /// <summary>
        /// Visit sets this to Tree or Backwards; an edge the walk never labels keeps its earlier
        /// value, Sideways at first.
        /// </summary>
        internal EdgeType IAXK = EdgeType.Sideways;
        /// <summary>
        /// Total segment length, used by mAXD as the edge weight; it is valid only after yAXn has
        /// run.
        /// </summary>
        internal double bAXl;

        internal void yAXn()
        {
            // Sums each segment's Length, so segments of length 2 and 5 give 7, and an empty list
            // gives 0.
            bAXl = mAXe.Sum(x => x.Length());
        }
    }
}
namespace YAXk
{
    class IAXa
    {
        private HAk7 key;
        private VAXf[] outEdges, inEdges;
        private bool visited, finished;
        private int discoveryTime;
        private int finishTime;
        private double distance;
        private VAXf parentEdge;
        private static int counter;

        /// <summary>
        /// Each distinct start key becomes a node holding its out-edges, and gets in-edges too if
        /// it is also an end key. Keys seen only as end keys become nodes placed after these, with
        /// in-edges only. The list therefore opens with nodes that have out-edges, in the
        /// dictionary's enumeration order, and AAXR uses its first entry as the root.
        /// </summary>
        internal static List<IAXa> SAX7(IEnumerable<VAXf> edges)
        {
            var degrees = new Dictionary<HAk7, int[]>();
            var outgoing = new Dictionary<HAk7, List<VAXf>>();
            var incoming = new Dictionary<HAk7, List<VAXf>>();
            List<IAXa> nodes, sinks;

            foreach (var edge in edges)
            {
                if (!degrees.ContainsKey(edge.bAXX))
                {
                    degrees[edge.bAXX] = new int[4];
                }
                if (!outgoing.ContainsKey(edge.bAXX))
                {
                    outgoing[edge.bAXX] = new List<VAXf>();
                }

                if (!degrees.ContainsKey(edge.EAXZ))
                {
                    degrees[edge.EAXZ] = new int[4];
                }

                if (!incoming.ContainsKey(edge.EAXZ))
                {
                    incoming[edge.EAXZ] = new List<VAXf>();
                }

                degrees[edge.bAXX][0]++;
                degrees[edge.EAXZ][2]++;
                outgoing[edge.bAXX].Add(edge);
                incoming[edge.EAXZ].Add(edge);

                degrees[edge.bAXX][1]++;
                degrees[edge.EAXZ][3]++;
                // The length is computed here so that mAXD can use bAXl as a weight.
                edge.yAXn();
            }

            nodes = new List<IAXa>();
            foreach (var kv in outgoing)
            {
                var node = new IAXa
                { key = kv.Key, outEdges = kv.Value.ToArray() };

                foreach (var edge in node.outEdges)
                {
                    edge.RAXS = node;
                }

                if (incoming.ContainsKey(kv.Key))
                {
                    node.inEdges = incoming[kv.Key].ToArray();
                    foreach (var edge in node.inEdges)
                    {
                        edge.CAXu = node;
                    }

                    // Removing matched keys leaves incoming holding only end keys with no
                    // out-edges, which become the sink nodes below.
                    incoming.Remove(kv.Key);
                }
                else
                {
                    node.inEdges = new VAXf[0];
                }

                nodes.Add(node);
            }

            sinks = incoming.Select(kv => new IAXa { key = kv.Key, inEdges = kv.Value.ToArray() }).ToList();

            foreach (var sink in sinks)
            {
                foreach (var edge in sink.inEdges)
                {
                    edge.CAXu = sink;
                }
            }

            nodes.AddRange(sinks);

            return nodes;
        }

        /// <summary>
        /// source and target must be IAXa nodes of one graph. A list re-sorted by distance serves
        /// as the priority queue; each node's distance and parent edge are set when it is first
        /// discovered and are not changed later. Returns the path's segments from source to target,
        /// or an empty list if source equals target or target is not reached.
        /// </summary>
        internal static List<cAJU> mAXD(IEnumerable<IAXa> nodes, object source, object target)
        {
            var path = new List<cAJU>();

            if (source == target)
            {
                return path;
            }

            List<IAXa> queue;

            foreach (var node in nodes)
            {
                // Clears search state left by earlier calls; the used flag on edges is not
                // cleared.
                node.Reset();
            }

            queue = new List<IAXa> { (IAXa)source };

            ((IAXa)source).distance = 0;
            ((IAXa)source).visited = true;

            // The search stops as soon as target is discovered, not when target is taken from the
            // queue.
            while (queue.Any() && !queue.Contains((IAXa)target))

            {
                var current = queue[0];

                queue.RemoveAt(0);

                foreach (var edge in current.outEdges)
                {
                    if (edge.CAXu.visited || edge.AAXW)
                    {
                        continue;
                    }

                    edge.CAXu.distance = current.distance + edge.bAXl;
                    edge.CAXu.visited = true;
                    edge.CAXu.parentEdge = edge;
                    queue.Add(edge.CAXu);
                }

                current.finished = true;
                // Re-sorting puts the nearest discovered node first: queued nodes at distances 7
                // and 3 are reordered so the one at 3 expands next.
                queue = queue.OrderBy(x => x.distance).ToList();
            }

            if (((IAXa)target).visited)
            {
                var segments = new List<List<cAJU>>();
                var node = (IAXa)target;

                // Walks parent edges back from target, collecting segment lists in reverse and
                // marking each edge used so later calls avoid it.
                while (node != source)
                {
                    var edge = node.parentEdge;

                    segments.Add(edge.mAXe);
                    edge.AAXW = true;
                    node = edge.RAXS;
                }

                // Reading the collected lists backwards restores source-to-target order.
                for (var index = segments.Count - 1; index >= 0; index--)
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
            visited = finished = false;
            discoveryTime = finishTime = -1;
        }

        /// <summary>
        /// Each cycle starts at a node that still has an unused out-edge and follows the first
        /// unused out-edge from each node until it returns to the start, marking edges used and
        /// joining their segments. This needs the unused edges to leave each node as often as they
        /// enter it; otherwise First can throw InvalidOperationException.
        /// </summary>
        internal static List<List<cAJU>> gAXC(IEnumerable<IAXa> nodes)
        {
            var pending = nodes.Where(node => node.outEdges.Any(edge => edge.AAXW == false)).ToList();
            var cycles = new List<List<cAJU>>();

            while (pending.Any())
            {
                var start = pending[0];
                var edge = start.outEdges.First(e => !e.AAXW);
                var cycle = new List<cAJU>(edge.mAXe);

                edge.AAXW = true;
                IAXa node = edge.CAXu;

                while (node != start)
                {
                    edge = node.outEdges.First(e => !e.AAXW);
                    cycle.AddRange(edge.mAXe);
                    edge.AAXW = true;
                    node = edge.CAXu;
                }

                cycles.Add(cycle);
                // Drops nodes whose out-edges are now all used, so the loop ends when none remain.
                pending = pending.Where(n => n.outEdges.Any(e => e.AAXW == false)).ToList();
            }

            return cycles;
        }

        /// <summary>
        /// Runs a single depth-first walk from nodes[0]; nodes not reachable from it stay
        /// unvisited, and an empty list throws.
        /// </summary>
        internal static void AAXR(List<IAXa> nodes)
        {
            foreach (var node in nodes)
            {
                node.Reset();
            }

            var root = nodes[0];

            // counter is static, so it is shared by all instances; resetting it here makes times
            // start at 1.
            counter = 0;
            root.Visit();
        }

        /// <summary>
        /// An edge to a node that is visited but not finished, meaning it is still on the recursion
        /// stack, is labelled Backwards. An edge to a newly visited node becomes Tree once the
        /// recursive call returns. For a root with one child: root discovered at 1, child
        /// discovered at 2 and finished at 3, root finished at 4.
        /// </summary>
        private void Visit()
        {
            visited = true;
            counter++;
            discoveryTime = counter;
            foreach (var edge in outEdges)
            {
                var next = edge.CAXu;

                if (next.visited)
                {
                    if (!next.finished)
                    {
                        edge.IAXK = EdgeType.Backwards;
                    }
                    continue;
                }

                next.parentEdge = edge;
                next.Visit();
                edge.IAXK = EdgeType.Tree;
            }

            finished = true;
            counter++;
            finishTime = counter;
        }

        internal static void Print(List<IAXa> nodes)
        {
            foreach (var _ in nodes)
            {
            }
        }
    }
}
