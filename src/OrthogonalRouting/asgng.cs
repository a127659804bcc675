using System.Collections.Generic;
using System.Linq;
using OrthogonalRouting.Graph;

namespace OrthogonalRouting
{
  internal class Edge
  {
    ///The list of coordinates that this edge visits.
    internal List<Oxq5.Axqg> Points;
    ///Input source vertex
    internal rx7U.Jx7X Source;
    ///Input target vertex
    internal rx7U.Jx7X Target;
    ///The temporary source node of this edge in the graph.
    internal Node SourceNode;
    ///The temporary target node of this edge in the graph.
    internal Node TargetNode;
    ///Indicates whether this edge has been visited in a search.
    internal bool Visited;
    internal bool Marked;

    internal Quaratia.Platform.Drawing.EdgeType Kind = Quaratia.Platform.Drawing.EdgeType.Sideways;
    ///The summed length of the coordinates this edge visits.
    internal double Length;

    /// <summary>
    /// Summed over every point in Points, so Points must be non-null; Build calls this for every
    /// edge it receives.
    /// </summary>
    internal void ComputeLength()
    {
      this.Length = this.Points.Sum(x => x.Length());
    }
  }
}

namespace OrthogonalRouting.Graph
{
  internal class Node
  {
    private rx7U.Jx7X Vertex; //Vertex
    ///All edges where this node is a source node
    private Edge[] OutEdges; //Edges sources
    ///All edges where this node is a target node
    private Edge[] InEdges; //Edges targets
    private bool Discovered;
    private bool Finished;
    private int DiscoveryTime;
    private int FinishTime;
    private double Distance;
    private Edge ParentEdge;
    private static int time;

    private void Reset()
    {
      this.Discovered = false;
      this.Finished = false;
      this.DiscoveryTime = -1;
      this.FinishTime = -1;
      this.Distance = double.NaN;
      this.ParentEdge = null;
    }

    /// <summary>
    /// Builds one Node per distinct vertex from Source and Target and sets each edge's SourceNode
    /// and TargetNode. Nodes that have outgoing edges come first; nodes with only incoming edges
    /// are appended after them.
    /// </summary>
    internal static List<Node> Build(IEnumerable<Edge> edges)
    {
      var dict = new Dictionary<rx7U.Jx7X, int[]>();
      var outdict = new Dictionary<rx7U.Jx7X, List<Edge>>();
      var indict = new Dictionary<rx7U.Jx7X, List<Edge>>();
      foreach (var edge in edges)
      {
        //Count the in and out degree for each node
        if (!dict.ContainsKey(edge.Source))
          dict[edge.Source] = new int[4];
        if (!outdict.ContainsKey(edge.Source))
          outdict[edge.Source] = new List<Edge>();
        if (!dict.ContainsKey(edge.Target))
          dict[edge.Target] = new int[4];
        if (!indict.ContainsKey(edge.Target))
          indict[edge.Target] = new List<Edge>();

        //Increment out degree of edges starting at the node
        dict[edge.Source][0] = dict[edge.Source][0] + 1;
        // Each vertex gets four counters: slots 0 and 1 are raised once per outgoing edge, and
        // slots 2 and 3 once per incoming edge.
        dict[edge.Target][2] = dict[edge.Target][2] + 1;
        outdict[edge.Source].Add(edge);
        indict[edge.Target].Add(edge);

        dict[edge.Source][1] = dict[edge.Source][1] + 1;
        dict[edge.Target][3] = dict[edge.Target][3] + 1;

        edge.ComputeLength();
      }
      var nodes = new List<Node>();
      //Create all nodes
      foreach (var kv in outdict)
      {
        var node = new Node { Vertex = kv.Key, OutEdges = kv.Value.ToArray() };

        foreach (var x in node.OutEdges)
          x.SourceNode = node;

        if (indict.ContainsKey(kv.Key))
        {
          node.InEdges = indict[kv.Key].ToArray();
          foreach (var x in node.InEdges)
            x.TargetNode = node;
          // Removing the key here leaves only the vertices with no outgoing edge in indict, which
          // become the rest list below.
          indict.Remove(kv.Key);
        }
        else
          node.InEdges = new Edge[0];
        nodes.Add(node);
      }
      //Add nodes that only have incoming edges
      var rest = indict.Select(kv => new Node { Vertex = kv.Key, OutEdges = new Edge[0], InEdges = kv.Value.ToArray() }).ToList();

      foreach (var node in rest)
      {
        foreach (var x in node.InEdges)
          x.TargetNode = node;
      }

      nodes.AddRange(rest);

      return nodes;
    }

    /// <summary>
    /// Both endpoints are cast to Node, so callers must pass nodes from Build. Returns an empty
    /// list when source and target are the same object or when target cannot be reached.
    /// </summary>
    internal static List<Oxq5.Axqg> ShortestPath(IEnumerable<Node> nodes, object source, object target)
    {
      //Find edges on the relationial path
      var edges = new List<Oxq5.Axqg>();

      if (source == target)
        return edges;

      foreach (var x in nodes)
        x.Reset();
      //Just find single shortest path from source to target
      var sourceNode = (Node)source;
      var targetNode = (Node)target;
      var queue = new List<Node> { sourceNode };
      sourceNode.Distance = 0.0;
      sourceNode.Discovered = true;
      // The search stops as soon as the target is queued. A node's distance is set only the first
      // time it is discovered.
      while (queue.Any() && !queue.Contains(targetNode))
      {
        var current = queue[0];
        queue.RemoveAt(0);
        var outEdges = current.OutEdges;
        for (int i = 0; i < outEdges.Length; i++)
        {
          var edge = outEdges[i];
          // Edges set to Visited by earlier calls are skipped, so repeated calls never route two
          // paths over the same edge.
          if (!edge.TargetNode.Discovered && !edge.Visited)
          {
            edge.TargetNode.Distance = current.Distance + edge.Length;
            edge.TargetNode.Discovered = true;
            edge.TargetNode.ParentEdge = edge;
            queue.Add(edge.TargetNode);
          }
        }
        current.Finished = true;
        // Sorting by distance puts the closest pending node at the front, where it is expanded
        // next.
        queue = queue.OrderBy(x => x.Distance).ToList();
      }
      //Construct the shortest path
      if (targetNode.Discovered)
      {
        var pathList = new List<List<Oxq5.Axqg>>();
        var current = targetNode;
        while (current != sourceNode)
        {
          var edge = current.ParentEdge;
          pathList.Add(edge.Points);
          // Marks the edges used by this path, which later ShortestPath and FindCycles calls then
          // skip.
          edge.Visited = true;
          current = edge.SourceNode;
        }
        // Parent edges are collected from target back to source, so they are appended in reverse
        // to give the points in source-to-target order.
        for (int i = pathList.Count - 1; i >= 0; i--)
          edges.AddRange(pathList[i]);
      }
      return edges;
    }

    /// <summary>
    /// Each cycle starts at a node with an unvisited outgoing edge and follows unvisited edges
    /// until it returns to that node. First throws if a node on the walk has no unvisited outgoing
    /// edge left, so every node reached must still have one.
    /// </summary>
    internal static List<List<Oxq5.Axqg>> FindCycles(IEnumerable<Node> nodes)
    {
      //Take all nodes with unvisited outgoing edges
      var pending = nodes.Where(node => node.OutEdges.Any(edge => !edge.Visited)).ToList();
      var cycles = new List<List<Oxq5.Axqg>>();
      while (pending.Any())
      {
        var root = pending[0];
        var firstEdge = root.OutEdges.First(edge => !edge.Visited);
        var path = new List<Oxq5.Axqg>(firstEdge.Points);
        firstEdge.Visited = true;
        var current = firstEdge.TargetNode;
        //Follow unvisited edges back to the root
        while (current != root)
        {
          var nextEdge = current.OutEdges.First(edge => !edge.Visited);
          path.AddRange(nextEdge.Points);
          nextEdge.Visited = true;
          current = nextEdge.TargetNode;
        }
        cycles.Add(path);
        // Nodes whose outgoing edges are now all visited drop out, and the loop ends when no
        // unvisited edge remains.
        pending = pending.Where(node => node.OutEdges.Any(edge => !edge.Visited)).ToList();
      }
      return cycles;
    }

    /// <summary>
    /// Runs a depth-first search from nodes[0], so the list must not be empty. Only nodes reachable
    /// from that root are visited. Edges whose target is already finished keep their current Kind,
    /// which starts as Sideways.
    /// </summary>
    internal static void ClassifyEdges(List<Node> nodes)
    {
      foreach (var x in nodes)
        x.Reset();
      var root = nodes[0];
      // The timer is static, so every node shares one clock and two classifications must not run
      // at the same time.
      time = 0;
      root.Visit();
    }

    private void Visit()
    {
      this.Discovered = true;
      time = time + 1;
      this.DiscoveryTime = time;
      var outEdges = this.OutEdges;
      for (int i = 0; i < outEdges.Length; i++)
      {
        var edge = outEdges[i];
        var node = edge.TargetNode;
        if (!node.Discovered)
        {
          node.ParentEdge = edge;
          // The search recurses, so the call depth can grow as long as the longest chain of tree
          // edges.
          node.Visit();
          edge.Kind = Quaratia.Platform.Drawing.EdgeType.Tree;
        }
        else if (!node.Finished)
          edge.Kind = Quaratia.Platform.Drawing.EdgeType.Backwards;
      }
      this.Finished = true;
      time = time + 1;
      this.FinishTime = time;
    }

    internal static void Print(List<Node> nodes)
    {
      foreach (var node in nodes) { }
    }
  }
}
