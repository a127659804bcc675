/*
 * Lays out a tree of flow nodes as a diagram: each node gets a depth and a slot on the other axis,
 * the style fills in the slots, and then one rectangle per node and one connector per parent-child
 * link are built. The CenterOfChildren style numbers the leaves in order and centres each parent
 * between its first and last child, deepest level first. The Standard style gives every node its
 * own slot in subtree order. Shapes must be created before edges, because each connector looks up
 * its parent's shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Resources;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Vector = global::Geometry.Vector2D;
using FlowNode = global::iFk.TreeMapNode;
using IShape = global::YJv.oJ2;
using IPageReference = global::CF1.MF5;

namespace Quaratia.DocumentModel.Objects
{
  public partial class FlowGenerator
  {
    /// <summary>
    /// Gap between neighbouring nodes: X is added between columns and Y between rows.
    /// </summary>
    private Vector preferredNodeDiameter = new Vector(25, 25);
    private readonly FlowStyle style;
    private static readonly Size nodeSize = new Size(100, 60);
    private FlowStyle Style => style;

    /// <summary>
    /// Standard lays out horizontally and CenterOfChildren vertically; reading this with any other
    /// style throws, and Position and CreateEdges both read it.
    /// </summary>
    private FlowTreeOrientation Orientation
    {
      get
      {
        switch (Style)
        {
          case FlowStyle.Standard: return FlowTreeOrientation.Horizontal;
          case FlowStyle.CenterOfChildren: return FlowTreeOrientation.Vertical;
          default: throw new Exception(Strings.FlowGenerator_UnsupportedFlowStyle);
        }
      }
    }

    public FlowGenerator(FlowStyle flowStyle)
    {
      style = flowStyle;
    }

    public IEnumerable<IShape> GenerateTreeFlowToDiagram(FlowNode root, wYP.wYl sitemap, yFn.SFf page)
    {
      List<IShape> shapes = new List<IShape>();

      // Calc positions
      var nodeToPosition = new Dictionary<FlowNode, DiagramPosition>();
      int maxDepth = 0;
      // Creates a position for every node reachable from root, with root at depth 0, and leaves
      // maxDepth at the deepest level.
      InitializeNodeRecurse(root, 0, nodeToPosition, ref maxDepth);

      Dictionary<FlowNode, VectorShape> nodeToShape;
      if (Style == FlowStyle.CenterOfChildren)
      {
        List<FlowNode> leaves = new();
        GetLeaves(root, leaves);
        CalculateLeafPositons2(leaves, nodeToPosition);

        // Calculate intermediate positions, working from the bottom of the tree upward, so that we can position them at the average position of their children.
        for (int position0IndexOffset = maxDepth; position0IndexOffset >= 0; position0IndexOffset--)
        {
          CalculateIntermediatePositions(position0IndexOffset, nodeToPosition);
        }
      }
      else if (Style == FlowStyle.Standard)
      {
        // We don't have any computation to do for the standard hierarchical layout
        FlowNode[] nodesInOrder = root.GetAllNodesInSubTree();
        for (int i = 0; i < nodesInOrder.Length; i++)
        {
          FlowNode node = nodesInOrder[i];
          // The slot equals the index, so with nodes [A, B, C] node C lands two rows below A
          // whatever its depth.
          nodeToPosition[node].PositionIn1Dimension = i;
        }
      }

      // Generate shapes
      CreateShapes(sitemap, shapes, nodeToPosition, page, out nodeToShape);

      // Create edges
      CreateEdges(root, shapes, nodeToShape, page);

      return shapes;
    }

    private void CreateEdges(FlowNode root, ICollection<IShape> shapes, Dictionary<FlowNode, VectorShape> nodeToShape, gzw.qzn generateContext)
    {
      // Each non-root node yields one connector from its parent's shape to its own; a parent
      // missing from the map would throw.
      foreach (var nodeToShapeKVP in nodeToShape.Where(pair => pair.Key != root))
      {
        Connector connector = new Connector(generateContext, Guid.NewGuid());
        connector.StartObj = nodeToShape[nodeToShapeKVP.Key.ParentNode];
        connector.EndObj = nodeToShapeKVP.Value;
        connector.StartConnectorName = ConnectorPoint.South;
        connector.EndConnectorName = Orientation == FlowTreeOrientation.Vertical ? ConnectorPoint.North : ConnectorPoint.West;
        connector.EndPivot = connector.EndPoint = connector.EndPoint;
        connector.StartPivot = connector.StartPoint = connector.StartPoint;

        shapes.Add(connector);
      }
    }

    private void CreateShapes(wYP.wYl sitemap, ICollection<IShape> shapes, Dictionary<FlowNode, DiagramPosition> nodeToPosition, gzw.qzn generateContext,
      out Dictionary<FlowNode, VectorShape> nodeToShape)
    {
      nodeToShape = new Dictionary<FlowNode, VectorShape>();
      foreach (var nodeToValueKVP in nodeToPosition)
      {
        Rect bounds = Position(nodeToValueKVP.Value);
        VectorShape shape = new VectorShape(generateContext, Shape.Rectangle, "", VectorLegacyType.FlowShape, true);
        shape.j0hZ(bounds, false);

        // Only a Guid or a page reference sets the target id, using the reference's FolderId in
        // the second case; any other value leaves the id unset.
        var reference = sitemap.J01S(nodeToValueKVP.Key);
        if (reference is Guid)
          shape.ReferencePageOrFolderId = (Guid)reference;
        else if (reference is IPageReference)
          shape.ReferencePageOrFolderId = ((IPageReference)reference).FolderId;

        shapes.Add(shape);
        nodeToShape[nodeToValueKVP.Key] = shape;
      }
    }

    /// <summary>
    /// Numbers the leaves 0, 1, 2 and so on in the order given, which GetLeaves makes depth-first
    /// in child order.
    /// </summary>
    private void CalculateLeafPositons2(IEnumerable<FlowNode> leaves, Dictionary<FlowNode, DiagramPosition> nodeToPosition)
    {
      var j = 0;
      foreach (DiagramPosition position in leaves.Select(leaf => nodeToPosition[leaf]))
      {
        var i = j;
        j += 1;

        position.PositionIn1Dimension = (double)i;
      }
    }

    private void CalculateIntermediatePositions(int position0IndexOffset, Dictionary<FlowNode, DiagramPosition> nodeToPosition)
    {
      foreach (var nodeToDimDatum in nodeToPosition)
      {
        // Only non-leaf nodes at this depth move, and leaves keep their numbered slots; because
        // this is called from maxDepth down, children are placed before their parent.
        if (nodeToDimDatum.Value.PositionIn0Dimension == position0IndexOffset && !nodeToDimDatum.Key.IsLeafNode())
        {
          var children = nodeToDimDatum.Key.Children;
          var begin = nodeToPosition[children[0]];
          var end = nodeToPosition[children.Last()];
          switch (Style)
          {
            // Children at slots 0 and 2 put the parent at 1, and a single child at 3 puts it at 3;
            // middle children are not consulted.
            case FlowStyle.CenterOfChildren: nodeToDimDatum.Value.PositionIn1Dimension = (begin.PositionIn1Dimension + end.PositionIn1Dimension) / 2; break;
            case FlowStyle.Standard: break;
          }
        }
      }
    }

    private void InitializeNodeRecurse(FlowNode node, int position0Index, Dictionary<FlowNode, DiagramPosition> nodeToPosition, ref int maxDepth)
    {
      // A node that is already present keeps its position object, but it takes the depth of the
      // latest visit.
      if (!nodeToPosition.ContainsKey(node))
      {
        nodeToPosition[node] = new DiagramPosition();
      }
      var diagramPosition = nodeToPosition[node];
      diagramPosition.PositionIn0Dimension = position0Index;
      maxDepth = Math.Max(maxDepth, position0Index);
      foreach (var next1 in node.Children)
      {
        var position0Index1 = position0Index + 1;
        InitializeNodeRecurse(next1, position0Index1, nodeToPosition, ref maxDepth);
      }
    }

    private void GetLeaves(FlowNode node, List<FlowNode> leaves)
    {
      if (node.IsLeafNode())
      {
        leaves.Add(node);
        return;
      }
      foreach (var next in node.Children)
        GetLeaves(next, leaves);
    }

    /// <summary>
    /// Each step along either dimension is one node plus the preferred gap. A horizontal (indented
    /// list) layout moves deeper nodes right and slots down; a vertical one moves depth down and
    /// slots right.
    /// </summary>
    private Rect Position(DiagramPosition position)
    {
      // Horizontal example: depth 2 and slot 3 give x = 2*(100+25) = 250 and y = 3*(60+25) = 255.
      // Vertical example: depth 2 and slot 1.5 give x = 1.5*125 = 187.5 and y = 2*85 = 170.
      double depth = position.PositionIn0Dimension * (Orientation == FlowTreeOrientation.Horizontal ? nodeSize.Width + preferredNodeDiameter.X : nodeSize.Height + preferredNodeDiameter.Y);
      double slot = position.PositionIn1Dimension * (Orientation == FlowTreeOrientation.Horizontal ? nodeSize.Height + preferredNodeDiameter.Y : nodeSize.Width + preferredNodeDiameter.X);
      return Orientation == FlowTreeOrientation.Horizontal ? new Rect(depth, slot, nodeSize) : new Rect(slot, depth, nodeSize);
    }

    /// <summary>
    /// Holds a node's integer depth and its slot on the other axis, which can be fractional after
    /// children are averaged.
    /// </summary>
    class DiagramPosition
    {
      public int PositionIn0Dimension;
      public double PositionIn1Dimension;
    }
  }
}
