/*
 * Keeps a connector's route as an ordered list of segments, with each segment's ToPoint treated as
 * the next one's FromPoint, and derives pivot points from that list. A drag goes through
 * MoveSegment. MoveSegment calls AnalyseCondition to add end stubs, then ChangeSegmentsToFit to
 * shift the segment and reconnect its neighbours, then HandleDesendants. Fit removes near-zero and
 * redundant segments. Intersections are detached before the list changes and recalculated
 * afterwards, both in the Segments setter and in a committing MoveSegment.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using PointF = global::Geometry.Vector2D;
using RectangleF = nxqb.IPointQuad;
using GeometryExtensions = global::Quaratia.Platform.PlatformEnumExtensions;
using GeometryHelper = SxqS.SxqM;
using MathHelper = global::Utilities.Numerics.NumericExtensions;

namespace Quaratia.DocumentModel.Objects
{
	public partial class Connector : RichTextObject
	{
		#region Properties

		public PointF StartPivot
		{
			get { return Uyap; }
			set
			{
				Uyap = value;
			}
		}

		public PointF EndPivot
		{
			get { return Qyaz; }
			set
			{
				Qyaz = value;
			}
		}

		internal ConnectorIntersections Intersections
		{
			get { return connectorIntersections; }
		}
	    /// <summary>
	    /// Uses the first segment's Direction passed through g1R0, while EndPointDirection returns
	    /// the last segment's Direction unchanged; both give None when there are no segments.
	    /// </summary>
	    protected Direction StartPointDirection
		{
			get
			{
				if (segments.Any())
				{
					return GeometryExtensions.g1R0(segments[0].Direction);
				}
				return Direction.None;
			}
		}

		/// <summary>
		/// Resolves only when a start object is attached, its connection id is not Guid.Empty and
		/// that object returns a connector point; any missing link gives Position.None.
		/// </summary>
		public Position AssignedStartPointDirection
		{
			get
			{
				if (directStartObj != null)
				{
					if (directStartConnName != Guid.Empty)
					{
						var point = directStartObj.GetConnectorPoint(directStartConnName);
						if (point != null)
						{
							return point.HighlightPosition(directStartObj);
						}
					}
						
				}
				return Position.None;
			}
		}

	    private Direction EndPointDirection
		{
			get
			{
				if (segments.Count > 0)
				{
					return segments[segments.Count - 1].Direction;
				}
				return Direction.None;
			}
		}

		private Position AssignedEndPointDirection
		{
			get
			{
				if (directEndObj != null)
				{
					if (directEndConnName != Guid.Empty)
					{
						var point = directEndObj.GetConnectorPoint(directEndConnName);
						if (point != null)
						{
							return point.HighlightPosition(directEndObj);
						}
					}
						
				}
				return Position.None;
			}
		}
	    public IEnumerable<ConnectorSegment> Segments
		{
			get
			{
				return (segments);
			}
			// Null is ignored. Intersections are detached from the old list and recalculated on
			// the new copy, and an empty list is flagged as degenerate before the dependent
			// updates run.
			set
			{
				if (value != null)
				{
					Intersections.DetachFromOthers();
					segments = new List<ConnectorSegment>(value); 
					Intersections.Calculate();
					if (value.Count() == 0)
					{
						Cya8 = "Connector is degenerate.";
					}
					HandleDesendants();
				}
			}
		}
	    #endregion
	    #region Methods

	    /// <summary>
	    /// Builds Count+1 vertices: StartPoint, each inner segment's ToPoint, then EndPoint, so
	    /// three segments give Start, seg0.To, seg1.To, End. With no segments, the single slot ends
	    /// up holding EndPoint.
	    /// </summary>
	    public PointF[] GetPoints()
		{
			var points = new PointF[segments.Count + 1];
			points[0] = StartPoint;
			for (int index = 0; index < segments.Count; ++index)
			{
				if (index < segments.Count - 1)
				{
					points[index + 1] = segments[index].ToPoint;
				}
			}
			points[SegmentCount] = EndPoint;
			return points;
		}


		public ConnectorSegment GetSegment(int index)
		{
			return (segments[index]);
		}

		public void InsertSegment(int index, ConnectorSegment segment)
		{
			segments.Insert(index, segment);
		}

		public int SegmentCount
		{
			get { return (segments.Count); }
		}

		/// <summary>
		/// Yields one rectangle at scale 1, and a second at the requested scale only when there is
		/// more than one segment.
		/// </summary>
		public IEnumerable<RectangleF> GetConnectorFlagsRects(double scale)
		{
			yield return GetFlagRect(1);
			if (segments.Count > 1)
			{
				yield return GetFlagRect(scale);
			}
		}

		private RectangleF GetFlagRect(double scale)
		{
			// The size argument is twice the Manhattan distance between end and start, times
			// scale: a difference of (30, -40) at scale 1 gives 140.
			PointF diff = EndPoint - StartPoint;

			return (GeometryHelper.MWyp(EndPoint, StartPoint, (System.Math.Abs(diff.X) + System.Math.Abs(diff.Y)) * scale * 2, 2, 0d, 0d, false));
		}

		public void LayoutSegments()
		{
			// A single segment puts both pivots on its midpoint rounded away from zero, so
			// (0,0)-(5,10) gives (3,5).
			if (SegmentCount == 1)
			{
				var segment = GetSegment(0);
				var midPoint = segment.FromPoint;
				midPoint.X = MathHelper.Round((midPoint.X + segment.ToPoint.X) / 2, 0, MidpointRounding.AwayFromZero);
				midPoint.Y = MathHelper.Round((midPoint.Y + segment.ToPoint.Y) / 2, 0, MidpointRounding.AwayFromZero);
				StartPivot = midPoint;
				EndPivot = midPoint;
				var orientation = GeometryExtensions.Y16j(segment.Orientation);
				StartPivotOrientation = orientation;
				EndPivotOrientation = orientation;
				return;
			}
			// Otherwise the pivots sit at the inner joints next to the end segments; this path
			// needs at least two segments, since GetSegment(1) throws on fewer.
			StartPivot = GetSegment(1).ToPoint;
			StartPivotOrientation = GetSegment(1).Orientation;

			EndPivot = GetSegment(SegmentCount - 2).FromPoint;
			EndPivotOrientation = GetSegment(SegmentCount - 2).Orientation;
		}

		public void ClearSegments()
		{
			// Orthogonal connectors keep their segments.
			if (IsOrthogonal) return;
			segments = new List<ConnectorSegment>();
		}

		public List<int> GetHandleIndexes(Direction direction)
		{
			if (G2e.a2K.Horizontal(direction))
			{
				return Enumerable.Range(0, SegmentCount).Where(index => G2e.a2K.Horizontal(segments[index].Orientation)).ToList();
			}
			return Enumerable.Range(0, SegmentCount).Where(index => G2e.a2K.Vertical(segments[index].Orientation)).ToList();
		}

		/// <summary>
		/// Where a segment dragged along direction can snap: the Y of every horizontal segment, or
		/// the X of every vertical one, rounded to whole units.
		/// </summary>
		public List<int> GetSegmentValues(Direction direction)
		{
			if (G2e.a2K.Horizontal(direction))
			{
				// Math.Round uses the default to-even midpoint rule here, so 2.5 becomes 2, unlike
				// the away-from-zero rounding in LayoutSegments.
				return Segments.Where(segment => segment.Orientation == Orientation.Horizontal).Select(segment => (int)Math.Round(segment.FromPoint.Y)).ToList();
			}
			return Segments.Where(segment => segment.Orientation == Orientation.Vertical).Select(segment => (int)Math.Round(segment.FromPoint.X)).ToList();
		}

		protected void HandleDesendants()
		{
			u0hF(true, true);
			UpdateRect(true);
			k0hw(false, null);
		}
	    public void MoveSegment(ConnectorSegment segment, PointF offset, bool move = false)
		{
			D0ht();
			// Moving is set only for a drag that does not commit; a committing move detaches
			// intersections first and recalculates them after the route changes.
			Moving = !move;

			if (move)
			{
				Intersections.DetachFromOthers();
			}

			AnalyseCondition(segments.IndexOf(segment));
			// IndexOf is evaluated again because AnalyseCondition may insert segments before the
			// dragged one: after dragging segment 0, that segment sits at index 2.
			ChangeSegmentsToFit(segments.IndexOf(segment), offset);

			if (move)
			{
				Intersections.Calculate();
			}
			HandleDesendants();
		}


		public void Fit()
		{
			// First pass: an interior segment shorter than 0.1 is removed with its successor, and
			// the predecessor is stretched to the successor's end. For example, A (0,0)-(10,0), B
			// (10,0)-(10,0.05), C (10,0.05)-(30,0.05) become A (0,0)-(30,0.05).
			int i = 1;
			while (i < segments.Count - 1)
			{
				var segment = segments[i];

				if (segment.Length < 0.1)
				{
					var previous = segments[i - 1];
					var next = segments[i + 1];
					previous.ToPoint = next.ToPoint;

					segments.RemoveAt(i);
					segments.RemoveAt(i);
					continue;
				}
				i++;
			}

			i = 0;
			// Second pass: when a segment's Direction equals g1R0 of the next one's, that segment
			// is dropped and the next is extended back to its start; i does not advance, so runs
			// collapse one at a time.
			while (i < segments.Count - 1)
			{
				if (segments[i].Direction == GeometryExtensions.g1R0(segments[i + 1].Direction))
				{
					segments[i + 1].FromPoint = segments[i].FromPoint;

					segments.RemoveAt(i);
					continue;
				}
				i++;
			}
		}
		private void ChangeSegmentsToFit(int index, PointF offset)
		{
			var segment = GetSegment(index);
			if (segment == null)
			{
				return;
			}

			// The offset keeps only the axis perpendicular to the segment: a horizontal segment
			// given (5,7) moves by (0,7).
			if (G2e.a2K.Horizontal(segment.Orientation))
			{
				offset.X = 0;
			}
			else
			{
				offset.Y = 0;
			}

			segment.FromPoint = segment.FromPoint + offset;
			segment.ToPoint = segment.ToPoint + offset;

			// The neighbours' shared endpoints follow the moved segment so the chain stays
			// connected.
			if (index < SegmentCount - 1)
			{
				GetSegment(index + 1).FromPoint = segment.ToPoint;
			}

			if (index > 0)
			{
				GetSegment(index - 1).ToPoint = segment.FromPoint;
			}
		}

		#region Fit

		/// <summary>
		/// For the first segment, inserts a 10-unit stub from StartPoint and a zero-length joint,
		/// then starts the dragged segment at the stub's end; ChangeSegmentsToFit later stretches
		/// the joint into the link. A lone segment gets the same at its end, giving five segments.
		/// </summary>
		private void AnalyseCondition(int index)
		{
			if (index == 0)
			{
				bool isSingleSegment = SegmentCount == 1;

				ConnectorSegment startConnectorSegment = GetSegment(0);

				var start2 = new ConnectorSegment(
					Vmsi(),
					StartPoint,
					StartPoint + PointF.DirectionVectors[StartPointDirection] * 10d
				);
				InsertSegment(0, start2);
				InsertSegment(1, new ConnectorSegment(
					Vmsi(),
					start2.ToPoint, start2.ToPoint)
				);
				startConnectorSegment.FromPoint = start2.ToPoint;

				if (!isSingleSegment)
				{
					return;
				}

				var end1 = new ConnectorSegment(
					Vmsi(),
					EndPoint + PointF.DirectionVectors[EndPointDirection] * 10d,
					EndPoint
				);
				InsertSegment(SegmentCount, new ConnectorSegment(
					Vmsi(),
					end1.FromPoint,
					end1.FromPoint)
				);
				InsertSegment(SegmentCount, end1);

				startConnectorSegment.ToPoint = end1.FromPoint;
				return;

			}

			if (SegmentCount == 1)
			{
				return;
			}

			// The end stub is appended first, so the zero-length joint inserted at Count-1 lands
			// between the original last segment and the stub.
			if (index == SegmentCount - 1)
			{
				ConnectorSegment endConnectorSegment = GetSegment(SegmentCount - 1);

				var end2 = new ConnectorSegment(
					Vmsi(),
					EndPoint + PointF.DirectionVectors[EndPointDirection] * 10d,
					EndPoint
				);
				InsertSegment(SegmentCount, end2);
				InsertSegment(SegmentCount - 1,
					new ConnectorSegment(
						Vmsi(),
						end2.FromPoint,
						end2.FromPoint)
					);

				endConnectorSegment.ToPoint = end2.FromPoint;


				return;
			}
		}
		/// <summary>
		/// True when the points differ by at most 20.1 on one axis and less than 0.1 on the other:
		/// (0,0) and (15,0.05) qualify, (0,0) and (15,5) do not.
		/// </summary>
		private bool IsVerticalAlign(PointF point1, PointF point2)
		{
			if (System.Math.Abs(point1.X - point2.X) <= 20.1 && System.Math.Abs(point1.Y - point2.Y) < 0.1)
			{
				return true;
			}
			if (System.Math.Abs(point1.Y - point2.Y) <= 20.1)
			{
				return System.Math.Abs(point1.X - point2.X) < 0.1;
			}
			return false;
		}
		#endregion

		public bool HasEqualPivotOrientations()
		{
			return StartPivotOrientation == EndPivotOrientation;
		}
		#endregion
	}
}
