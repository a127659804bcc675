using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Utilities.Numerics;
using BoundedObject = YJv.oJ2;
using GridSource = pJE.tJh;
using XPoint = global::Geometry.Vector2D;
using XRect = gxqi.Qxqy;
namespace Quaratia.DocumentModel.Objects;
public partial class ConnectorGrid
{
	internal struct HEdge
	{
		public readonly Platform.Position Side;

		public readonly double Y;

		public readonly double Start;

		public readonly double End;

		public int StartLine;

		public int EndLine;

		public Guid ObjectId;

		public HEdge(Platform.Position side, double y, double start, double end, Guid objectId)
		{
			// Assigning default first gives every field a value before the readonly ones are set,
			// so StartLine and EndLine stay zero until Initialize resolves them.
			this = default(HEdge);
			Side = side;
			Y = y;
			Start = start;
			End = end;
			ObjectId = objectId;
		}
	}

	internal partial struct VEdge
	{
		public readonly Platform.Position Side;

		public readonly double X;

		public readonly double Start;

		public readonly double End;

		public int StartLine;

		public int EndLine;

		public Guid ObjectId;

		public VEdge(Platform.Position side, double x, double start, double end, Guid objectId)
		{
			// As in HEdge, StartLine and EndLine start at zero.
			this = default(VEdge);
			Side = side;
			X = x;
			Start = start;
			End = end;
			ObjectId = objectId;
		}
	}

	public class VLine
	{
		internal double X;

		internal int Index;

		internal bool IsConnectorLine;

		/// <summary>
		/// Filled by BuildLines in ascending Start order, because the edges are sorted by X and
		/// then Start before grouping.
		/// </summary>
		internal readonly List<VEdge> Edges = new List<VEdge>();

		/// <summary>
		/// Null on lines made by BuildLines and set on lines made by AddPointLines; Initialize and
		/// RemoveConnector use this to tell the two kinds apart.
		/// </summary>
		internal Collection<Guid> ConnectorIds;

		internal void Add(VEdge edge)
		{
			Edges.Add(edge);
		}
	}

	public class HLine
	{
		internal double Y;

		internal int Index;

		internal bool IsConnectorLine;

		internal readonly List<HEdge> Edges = new List<HEdge>();

		internal Collection<Guid> ConnectorIds;

		internal void Add(HEdge edge)
		{
			Edges.Add(edge);
		}
	}

	public class Query
	{
		public XPoint Start;

		public Platform.Position StartSide;

		public XPoint End;

		public Platform.Position EndSide;

		public Guid Id;

		public BoundedObject StartObject;

		public BoundedObject EndObject;

		/// <summary>
		/// Returns zero, one or two objects, skipping null ends; if both ends are the same object
		/// it appears twice.
		/// </summary>
		public IEnumerable<BoundedObject> GetObjects()
		{
			var list = new List<BoundedObject>();
			if (null != StartObject)
			{
				list.Add(StartObject);
			}
			if (null != EndObject)
			{
				list.Add(EndObject);
			}
			return list;
		}
	}

	/// <summary>
	/// Coordinates closer than this are treated as the same line when merging, searching and
	/// inserting.
	/// </summary>
	private const double Tolerance = 1e-05;

	protected internal List<HLine> hLines;

	protected internal List<VLine> vLines;

	/// <summary>
	/// Added to every object's bounding rectangle in Initialize, shifting the whole grid.
	/// </summary>
	private XPoint offset;

	protected ConnectorGrid()
	{
	}

	/// <summary>
	/// Searches the sorted vLines, testing both ends and the middle against x within Tolerance. The
	/// bounds move to middle rather than past it, so the search only ends when some line matches x.
	/// Initialize keeps this precondition, because each edge end it looks up is the coordinate of a
	/// line built from that same edge.
	/// </summary>
	private int FindVLineIndex(double x)
	{
		var low = 0;
		var high = vLines.Count - 1;
		while (true)
		{
			if (NumericExtensions.IsNear(vLines[low].X, x, Tolerance))
			{
				return low;
			}
			if (NumericExtensions.IsNear(vLines[high].X, x, Tolerance))
			{
				return high;
			}
			var middle = (low + high) / 2;
			var value = vLines[middle].X;
			if (NumericExtensions.IsNear(value, x, Tolerance))
			{
				return middle;
			}
			if (value < x)
			{
				low = middle;
			}
			else
			{
				high = middle;
			}
		}
	}

	private int FindHLineIndex(double y)
	{
		var low = 0;
		var high = hLines.Count - 1;
		while (true)
		{
			if (NumericExtensions.IsNear(hLines[low].Y, y, Tolerance))
			{
				return low;
			}
			if (NumericExtensions.IsNear(hLines[high].Y, y, Tolerance))
			{
				return high;
			}
			var middle = (low + high) / 2;
			var value = hLines[middle].Y;
			if (NumericExtensions.IsNear(value, y, Tolerance))
			{
				return middle;
			}
			if (value < y)
			{
				low = middle;
			}
			else
			{
				high = middle;
			}
		}
	}

	/// <summary>
	/// Snaps the rectangle outward to multiples of 10, so a rect with Left 23 and Right 47 gives
	/// edges at 20 and 50. Vertical edges span top to bottom and horizontal edges span left to
	/// right.
	/// </summary>
	private static void CreateEdges(KeyValuePair<Guid, XRect> entry, out List<VEdge> vEdges, out List<HEdge> hEdges)
	{
		var value = entry.Value;
		var left = FloorTo(value.Left, 10.0);
		var right = CeilingTo(value.Right, 10.0);
		var top = FloorTo(value.Top, 10.0);
		var bottom = CeilingTo(value.Bottom, 10.0);
		var list = new List<VEdge>();
		list.Add(new VEdge(Platform.Position.Left, left, top, bottom, entry.Key));
		list.Add(new VEdge(Platform.Position.Right, right, top, bottom, entry.Key));
		vEdges = list;
		var list2 = new List<HEdge>();
		list2.Add(new HEdge(Platform.Position.Top, top, left, right, entry.Key));
		list2.Add(new HEdge(Platform.Position.Bottom, bottom, left, right, entry.Key));
		hEdges = list2;
	}

	private static double FloorTo(double value, double step)
	{
		return Math.Floor(value / step) * step;
	}

	private static double CeilingTo(double value, double step)
	{
		return Math.Ceiling(value / step) * step;
	}

	private static void CreateAllEdges(Dictionary<Guid, XRect> rects, out List<HEdge> hEdges, out List<VEdge> vEdges)
	{
		hEdges = new List<HEdge>();
		vEdges = new List<VEdge>();
		foreach (var entry in rects)
		{
			CreateEdges(entry, out var objectVEdges, out var objectHEdges);
			hEdges.AddRange(objectHEdges);
			vEdges.AddRange(objectVEdges);
		}
	}

	private void BuildLines(IList<HEdge> hEdges, IList<VEdge> vEdges)
	{
		// For each edge, a padding edge with Side None is placed 10 units outside the object:
		// above a Top edge and below a Bottom edge. It creates a line but is not stored in it.
		var list = hEdges.Select(edge => new HEdge(Platform.Position.None, (edge.Side == Platform.Position.Top) ? (edge.Y - 10.0) : (edge.Y + 10.0), double.NaN, double.NaN, Guid.Empty)).ToList();
		list.AddRange(hEdges);
		// Sorting by Y lets the loop below merge neighbouring edges whose Y values are within
		// Tolerance into one HLine.
		list.Sort(CompareHEdges);
		var y = double.NaN;
		HLine hLine = new HLine();
		hLines = new List<HLine>(list.Count);
		var num = 0;
		foreach (var item in list)
		{
			// Starting y as NaN makes the first item always open a new line, since no value is
			// near NaN.
			if (!NumericExtensions.IsNear(item.Y, y, Tolerance))
			{
				y = item.Y;
				hLine = new HLine
				{
					Y = y,
					Index = num
				};
				num++;
				hLines.Add(hLine);
			}
			if (item.Side != Platform.Position.None)
			{
				hLine.Add(item);
			}
		}
		// Left edges get padding 10 units to the left; any other side gets padding 10 units to the
		// right.
		var list2 = vEdges.Select(edge => new VEdge(Platform.Position.None, (edge.Side != Platform.Position.Left) ? (edge.X + 10.0) : (edge.X - 10.0), double.NaN, double.NaN, Guid.Empty)).ToList();
		list2.AddRange(vEdges);
		list2.Sort(CompareVEdges);
		var x = double.NaN;
		VLine vLine = new VLine();
		vLines = new List<VLine>(list2.Count);
		num = 0;
		foreach (var item2 in list2)
		{
			if (!NumericExtensions.IsNear(item2.X, x, Tolerance))
			{
				x = item2.X;
				vLine = new VLine
				{
					X = x,
					Index = num
				};
				num++;
				vLines.Add(vLine);
			}
			if (item2.Side != Platform.Position.None)
			{
				vLine.Add(item2);
			}
		}
	}

	private static int CompareHEdges(HEdge first, HEdge second)
	{
		if (first.Y < second.Y)
		{
			return -1;
		}
		if (first.Y > second.Y)
		{
			return 1;
		}
		if (first.Start < second.Start)
		{
			return -1;
		}
		if (first.Start > second.Start)
		{
			return 1;
		}
		return 0;
	}

	private static int CompareVEdges(VEdge first, VEdge second)
	{
		if (first.X < second.X)
		{
			return -1;
		}
		if (first.X > second.X)
		{
			return 1;
		}
		if (first.Start < second.Start)
		{
			return -1;
		}
		if (first.Start > second.Start)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// The query must be a Query, or the cast throws; the result is the path stored under its Id.
	/// </summary>
	public static IEnumerable<XPoint> FindPath(object source, object query, XPoint pathOffset)
	{
		var pathQuery = (Query)query;
		return FindPaths(source, eVaz.mVap.yVDZ(pathQuery), pathOffset)[pathQuery.Id];
	}

	internal FindPathGrid CreatePathGrid(Query query)
	{
		var bounds = exQj.dxQC.Nm6A(new XPoint[] { query.Start, query.End });
		// The margin is the span clamped to [200, 1000], so a span of 50 gives 200 and a span of
		// 1500 gives 1000. It is added on every side of the bounds.
		var marginX = NumericExtensions.Clamp(bounds.Width, 200.0, 1000.0);
		var marginY = NumericExtensions.Clamp(bounds.Height, 200.0, 1000.0);
		var area = bounds + new XRect(-marginX, -marginY, marginX * 2.0, marginY * 2.0);
		if (null != query.StartObject)
		{
			var startRect = query.StartObject.BoundingRect + 20.0;
			area = exQj.dxQC.Em6r(area, startRect, true);
		}
		// The end object is skipped when it is the same object as the start, so a self-connection
		// is added only once.
		if (null != query.EndObject && query.StartObject != query.EndObject)
		{
			var endRect = query.EndObject.BoundingRect + 20.0;
			area = exQj.dxQC.Em6r(area, endRect, true);
		}
		return CreateGrid(area);
	}

	/// <summary>
	/// Each query gets its own path grid; queries sharing an Id overwrite earlier results.
	/// </summary>
	public static Dictionary<Guid, List<XPoint>> FindPaths(object source, List<Query> queries, XPoint pathOffset = default(XPoint))
	{
		var connectorGrid = new ConnectorGrid((GridSource)source, pathOffset);
		var dictionary = new Dictionary<Guid, List<XPoint>>();
		foreach (var item in queries)
		{
			var grid = connectorGrid.CreatePathGrid(item);
			dictionary[item.Id] = grid.FindPath(item).ToList();
		}
		return dictionary;
	}

	internal void AddConnectorPoints(XPoint start, XPoint end, Guid connectorId)
	{
		AddPointLines(start, connectorId);
		AddPointLines(end, connectorId);
		// The middle point is floored, so start (0,0) and end (15,7) give (7,3).
		var middle = new XPoint(Math.Floor((end.X + start.X) / 2.0), Math.Floor((end.Y + start.Y) / 2.0));
		AddPointLines(middle, connectorId);
	}

	internal void RemoveConnector(Guid connectorId)
	{
		// ToList takes a snapshot so lines can be removed from hLines during the loop. A connector
		// line is removed whole, including any other ids merged into it, while an object line only
		// drops this id.
		foreach (var hLine in hLines.Where(line => line.ConnectorIds != null && line.ConnectorIds.Contains(connectorId)).ToList())
		{
			if (hLine.IsConnectorLine)
			{
				hLines.Remove(hLine);
			}
			else
			{
				hLine.ConnectorIds.Remove(connectorId);
			}
		}
		foreach (var vLine in vLines.Where(line => line.ConnectorIds != null && line.ConnectorIds.Contains(connectorId)).ToList())
		{
			if (vLine.IsConnectorLine)
			{
				vLines.Remove(vLine);
			}
			else
			{
				vLine.ConnectorIds.Remove(connectorId);
			}
		}
	}

	public ConnectorGrid(GridSource source, XPoint gridOffset = default(XPoint))
	{
		offset = gridOffset;
	}

	protected void Initialize(IEnumerable<BoundedObject> objects, double extent = 0.0)
	{
		var dictionary = new Dictionary<Guid, XRect>();
		foreach (var current in objects)
		{
			var rect = current.BoundingRect + offset;
			// Rectangles for which LWyC returns true get no entry.
			if (!rect.LWyC())
			{
				dictionary[current.EmsJ()] = rect;
			}
		}
		// With exactly two objects and an extent over 20, the last object's rectangle is replaced
		// by one built from the extent. The objects sequence is enumerated again here by Count and
		// Last.
		if (extent > 20.0 && objects.Count() == 2)
		{
			var last = objects.Last();
			dictionary[last.EmsJ()] = last.BoundingRect + offset + extent - 10.0;
		}
		CreateAllEdges(dictionary, out var hEdges, out var vEdges);
		BuildLines(hEdges, vEdges);
		// Only lines from BuildLines are resolved. Each vertical edge's Start and End are hLine Y
		// values, so FindHLineIndex finds them.
		foreach (var vLine in vLines.Where(line => line.ConnectorIds == null))
		{
			for (var i = 0; i < vLine.Edges.Count; i++)
			{
				var value = vLine.Edges[i];
				value.EndLine = FindHLineIndex(value.End);
				value.StartLine = FindHLineIndex(value.Start);
				vLine.Edges[i] = value;
			}
		}
		foreach (var hLine in hLines.Where(line => line.ConnectorIds == null))
		{
			for (var j = 0; j < hLine.Edges.Count; j++)
			{
				var value2 = hLine.Edges[j];
				// A horizontal edge's Start and End are the left and right X values that created
				// vLines, so each lookup matches.
				value2.StartLine = FindVLineIndex(value2.Start);
				value2.EndLine = FindVLineIndex(value2.End);
				hLine.Edges[j] = value2;
			}
		}
	}

	internal FindPathGrid CreateGrid(XRect area)
	{
		return new FindPathGrid();
	}

	/// <summary>
	/// Inserts one horizontal and one vertical line through the point, keeping each list sorted.
	/// </summary>
	private void AddPointLines(XPoint point, Guid connectorId)
	{
		HLine hLine = new HLine
		{
			Y = point.Y,
			ConnectorIds = new Collection<Guid> { connectorId },
			IsConnectorLine = true
		};
		VLine vLine = new VLine
		{
			X = point.X,
			ConnectorIds = new Collection<Guid> { connectorId },
			IsConnectorLine = true
		};
		// hLines must already exist, which Initialize provides through BuildLines.
		if (hLines.Count == 0)
		{
			hLines.Add(hLine);
		}
		else
		{
			for (var i = 0; i < hLines.Count; i++)
			{
				var current = hLines[i];
				if (hLine.Y < current.Y)
				{
					// A new line takes the Index of the line it goes before, or of the last line
					// when appended, so Index values can repeat and do not follow list positions.
					hLine.Index = current.Index;
					hLines.Insert(i, hLine);
					break;
				}
				if (NumericExtensions.IsNear(hLine.Y, current.Y, Tolerance))
				{
					// An existing line within Tolerance absorbs the id instead of getting a
					// duplicate. Lines from BuildLines have null ConnectorIds, so the id is not
					// recorded on them.
					current.ConnectorIds?.Add(connectorId);
					break;
				}
				if (i == hLines.Count - 1)
				{
					hLine.Index = hLines[i].Index;
					hLines.Add(hLine);
					break;
				}
			}
		}
		if (vLines.Count == 0)
		{
			vLines.Add(vLine);
			return;
		}
		for (var j = 0; j < vLines.Count; j++)
		{
			var current2 = vLines[j];
			if (vLine.X < current2.X)
			{
				vLine.Index = current2.Index;
				vLines.Insert(j, vLine);
				break;
			}
			if (NumericExtensions.IsNear(vLine.X, current2.X, Tolerance))
			{
				current2.ConnectorIds?.Add(connectorId);
				break;
			}
			// Appending happens only after every line has been checked and the point lies beyond
			// them all.
			if (j == vLines.Count - 1)
			{
				vLine.Index = vLines[j].Index;
				vLines.Add(vLine);
				break;
			}
		}
	}
}
