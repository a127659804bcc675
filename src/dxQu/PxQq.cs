using System.Collections.Generic;
using System.Linq;

namespace dxQu
{
    /// <summary>
    /// A node of the piece graph of an offset side (build C, used by qxug.jxuU.pWqQ; build A's
    /// YAXk.IAXa): one node per crossing node (rx7U.Jx7X) that the loop pieces (CxQ7.WxQQ) of
    /// rx7U.Jx7X.FmLB start or end at, with the pieces leaving and entering it.
    /// </summary>
    public class PxQq
    {
        private CxQ7.WxQQ[] outEdges, inEdges;
        private bool visited;
        private double distance;
        private CxQ7.WxQQ parentEdge;

        /// <summary>
        /// Builds one node per distinct key and sets each piece's start node (NmYA) and end node
        /// (ymYj); keys with no outgoing piece become sink nodes, after the others.
        /// </summary>
        public static List<PxQq> sm6w(IEnumerable<CxQ7.WxQQ> regions)
        {
            var outgoing = new Dictionary<rx7U.Jx7X, List<CxQ7.WxQQ>>();
            var incoming = new Dictionary<rx7U.Jx7X, List<CxQ7.WxQQ>>();
            foreach (var edge in regions)
            {
                if (!outgoing.ContainsKey(edge.zmYp))
                {
                    outgoing[edge.zmYp] = new List<CxQ7.WxQQ>();
                }
                if (!incoming.ContainsKey(edge.hmYX))
                {
                    incoming[edge.hmYX] = new List<CxQ7.WxQQ>();
                }
                outgoing[edge.zmYp].Add(edge);
                incoming[edge.hmYX].Add(edge);
            }

            var nodes = new List<PxQq>();
            foreach (var kv in outgoing)
            {
                var node = new PxQq { outEdges = kv.Value.ToArray() };
                foreach (var edge in node.outEdges)
                {
                    edge.NmYA = node;
                }
                if (incoming.ContainsKey(kv.Key))
                {
                    node.inEdges = incoming[kv.Key].ToArray();
                    foreach (var edge in node.inEdges)
                    {
                        edge.ymYj = node;
                    }
                    incoming.Remove(kv.Key);
                }
                else
                {
                    node.inEdges = new CxQ7.WxQQ[0];
                }
                nodes.Add(node);
            }

            // Sinks have no outEdges array, as in build A.
            var sinks = incoming.Select(kv => new PxQq { inEdges = kv.Value.ToArray() }).ToList();
            foreach (var sink in sinks)
            {
                foreach (var edge in sink.inEdges)
                {
                    edge.ymYj = sink;
                }
            }
            nodes.AddRange(sinks);
            return nodes;
        }

        /// <summary>
        /// Cheapest route from source to target by summed segment length over pieces not yet used
        /// (jmYr); the route's pieces are marked used and returned from source to target. Equal
        /// ends or an unreachable target give an empty route.
        /// </summary>
        public static List<Oxq5.Axqg> lm6t(IEnumerable<PxQq> nodes, PxQq source, PxQq target)
        {
            var path = new List<Oxq5.Axqg>();
            if (source == target)
            {
                return path;
            }
            foreach (var node in nodes)
            {
                node.parentEdge = null;
                node.distance = double.NaN;
                node.visited = false;
            }
            var queue = new List<PxQq> { source };
            source.distance = 0;
            source.visited = true;
            // Stops as soon as the target is enqueued, as build A's mAXD does.
            while (queue.Any() && !queue.Contains(target))
            {
                var current = queue[0];
                queue.RemoveAt(0);
                foreach (var edge in current.outEdges)
                {
                    if (edge.ymYj.visited || edge.jmYr)
                    {
                        continue;
                    }
                    edge.ymYj.distance = current.distance + edge.mmYY.Sum(segment => segment.Length());
                    edge.ymYj.visited = true;
                    edge.ymYj.parentEdge = edge;
                    queue.Add(edge.ymYj);
                }
                queue = queue.OrderBy(x => x.distance).ToList();
            }
            if (target.visited)
            {
                var segments = new List<List<Oxq5.Axqg>>();
                var node = target;
                while (node != source)
                {
                    var edge = node.parentEdge;
                    segments.Add(edge.mmYY);
                    edge.jmYr = true;
                    node = edge.NmYA;
                }
                for (var index = segments.Count - 1; index >= 0; index--)
                {
                    path.AddRange(segments[index]);
                }
            }
            return path;
        }

        /// <summary>
        /// Peels closed outlines by following unused pieces until back at the start; each piece is
        /// used once.
        /// </summary>
        public static List<List<Oxq5.Axqg>> am6h(IEnumerable<PxQq> nodes)
        {
            var pending = nodes.Where(node => node.outEdges.Any(edge => !edge.jmYr)).ToList();
            var cycles = new List<List<Oxq5.Axqg>>();
            while (pending.Any())
            {
                var start = pending[0];
                var edge = start.outEdges.First(e => !e.jmYr);
                var cycle = new List<Oxq5.Axqg>(edge.mmYY);
                edge.jmYr = true;
                PxQq node = edge.ymYj;
                while (node != start)
                {
                    edge = node.outEdges.First(e => !e.jmYr);
                    cycle.AddRange(edge.mmYY);
                    edge.jmYr = true;
                    node = edge.ymYj;
                }
                cycles.Add(cycle);
                pending = pending.Where(n => n.outEdges.Any(e => !e.jmYr)).ToList();
            }
            return cycles;
        }
    }
}
