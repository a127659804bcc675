using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Shared.Numerics;

namespace EY8
{
	/// <summary>
	/// Snaps dragged points to the other points of a shape and to the edges of its bounds, and
	/// draws the guides of the last snap (build B's twin is tIn.DIx).
	/// </summary>
	public class uYa
	{
		private readonly List<(int Index, double Value)>[] stationaryPositions;
		private readonly List<(int Index, double Value)>[] movingPositions;

		private readonly List<(int Index, global::Geometry.Vector2D Point)> movingPoints;
		private readonly nxqb.IPointQuad sizingBounds;
		private readonly bool hasLeftVertex;
		private readonly bool hasRightVertex;
		private readonly bool hasTopVertex;
		private readonly bool hasBottomVertex;

		private Interval horizontalGuide;
		private Interval verticalGuide;
		private Position snapPosition;

		private uYa()
		{
			stationaryPositions = new[] { new List<(int Index, double Value)>(), new List<(int Index, double Value)>() };
			movingPositions = new[] { new List<(int Index, double Value)>(), new List<(int Index, double Value)>() };
			movingPoints = new List<(int Index, global::Geometry.Vector2D Point)>();
			Reset();
		}

		public void Reset()
		{
			horizontalGuide = Interval.Empty;
			verticalGuide = Interval.Empty;
			snapPosition = Position.None;
		}

		public uYa(nxqb.IPointQuad bounds, List<global::Geometry.Vector2D> vertices, List<int> excludeVertexIndices) : this()
		{
			sizingBounds = bounds;
			var allSimilarity = SxqS.SxqM.KWTt(sizingBounds.Rotation);
			var inverseTransform = bounds.RChr().Invert();
			for (var i = 0; i < vertices.Count; i++)
			{
				// Excluded indices are the points being dragged; all others become snap targets.
				if (excludeVertexIndices.Contains(i))
					AddMoving(vertices[i], i);
				else
				{
					AddStationary(vertices[i], i);
					// Edge flags are gathered only for quarter turns; otherwise all four stay false
					// and every edge stays a snap target.
					if (allSimilarity)
					{
						// Mapped back into the bounds' unit frame, 0 and 1 on each axis mark the edges.
						var point = inverseTransform * vertices[i];
						if (point.Y.IsZero())
							hasTopVertex = true;
						else if (point.Y.IsOne())
							hasBottomVertex = true;
						if (point.X.IsZero())
							hasLeftVertex = true;
						else if (point.X.IsOne())
							hasRightVertex = true;
					}
				}
			}
			SortPositions();
		}

		public uYa(YJv.oJ2 sizingRect, IEnumerable<Guid> excludeConnectPointGuids) : this()
		{
			var allSimilarity = SxqS.SxqM.KWTt(sizingRect.Rotation);
			var counter = 0;
			foreach (var cp in sizingRect.ConnectorPoints)
			{
				var normalized = cp.Value.UnitRelativeLocation;
				var vertex = sizingRect.ToAbsolute(normalized);
				if (excludeConnectPointGuids.Contains(cp.Key))
					AddMoving(vertex, counter);
				else
				{
					AddStationary(vertex, counter);
					if (allSimilarity)
					{
						if (normalized.Y.IsZero())
							hasTopVertex = true;
						else if (normalized.Y.IsOne())
							hasBottomVertex = true;
						if (normalized.X.IsZero())
							hasLeftVertex = true;
						else if (normalized.X.IsOne())
							hasRightVertex = true;
					}
				}
				++counter;
			}
			SortPositions();
			sizingBounds = sizingRect.SizingRect;
		}

		/// <summary>
		/// How the movement has to change so that the moving points snap to stationary points or
		/// to the edges of the bounds; remembers the guides to draw. forceMovement skips the edges.
		/// </summary>
		public global::Quaratia.SizeD C0PA(global::Geometry.Vector2D newLocConstraint, global::Geometry.Vector2D origin, Ix7j.jx7C driver, bool forceMovement = false)
		{
			// 5 units converted through the driver, so the snap distance is constant on screen.
			var snapDistance = exQj.dxQC.jmrm(new global::Quaratia.SizeD(5d, 0d), driver).Width;
			var resultResize = new global::Quaratia.SizeD(0, 0);
			var edgeResult = global::Quaratia.SizeD.Zero;

			double edgeWeight;
			if (forceMovement)
			{
				snapPosition = Position.None;
				edgeWeight = -1d;
			}
			else
				edgeResult = SnapToEdges(newLocConstraint, snapDistance, out snapPosition, out edgeWeight);

			var resizeY = SnapToPoints(newLocConstraint, 1, snapDistance, out var intervalY, out var weightY);
			var resizeX = SnapToPoints(newLocConstraint, 0, snapDistance, out var intervalX, out var weightX);

			// Point snapping wins over edge snapping if either axis scores higher than the edge.
			var snapToPoints = weightY > edgeWeight || weightX > edgeWeight;
			if (!snapToPoints)
				resultResize = edgeResult;

			// NaN means nothing snapped on that axis.
			if (!resizeY.IsNaN() && snapToPoints)
			{
				resultResize.Height = resizeY;
				// Guides are kept relative to origin; K0kh adds the rectangle location back.
				horizontalGuide = new Interval(intervalY.Position - origin.Y, intervalY.Start - origin.X, intervalY.End - origin.X, 10d);
			}
			else
				horizontalGuide = Interval.Empty;

			if (!resizeX.IsNaN() && snapToPoints)
			{
				resultResize.Width = resizeX;
				verticalGuide = new Interval(intervalX.Position - origin.X, intervalX.Start - origin.Y, intervalX.End - origin.Y, 10d);
			}
			else
				verticalGuide = Interval.Empty;

			return resultResize;
		}

		private void AddStationary(global::Geometry.Vector2D point, int vertexOrder)
		{
			stationaryPositions[0].Add((vertexOrder, point.X));
			stationaryPositions[1].Add((vertexOrder, point.Y));
		}

		private void AddMoving(global::Geometry.Vector2D point, int vertexOrder)
		{
			movingPositions[0].Add((vertexOrder, point.X));
			movingPositions[1].Add((vertexOrder, point.Y));
			movingPoints.Add((vertexOrder, point));
		}

		private void SortPositions()
		{
			// Without stationary points nothing can snap, and the moving lists stay unsorted.
			if (!stationaryPositions[0].Any())
				return;
			for (var dimension = 0; dimension < 2; dimension++)
			{
				stationaryPositions[dimension] = stationaryPositions[dimension].OrderBy(x => x.Value).ToList();
				movingPositions[dimension] = movingPositions[dimension].OrderBy(x => x.Value).ToList();
			}
		}

		/// <summary>
		/// The closest snap of the moving points to the edges of the bounds; bestWeight is 0 when
		/// there is none.
		/// </summary>
		private global::Quaratia.SizeD SnapToEdges(global::Geometry.Vector2D newLocConstraint, double snapDistance, out Position posInfo, out double bestWeight)
		{
			var bounds = sizingBounds;
			var bestYWeight = 0d;
			var bestXWeight = 0d;
			var bestYDistance = double.NaN;
			var bestXDistance = double.NaN;
			posInfo = Position.None;
			var snapBottom = true;
			var snapRight = true;

			foreach (var moving in movingPoints)
			{
				// The moved point in the bounds' unit frame: 0 at the top or left edge, 1 at the
				// bottom or right edge.
				var normalized = bounds.PChB(moving.Point + newLocConstraint - bounds.wChI());
				var top = -normalized.Y * bounds.Height;
				// An edge that holds a stationary vertex is left to point snapping.
				if (!hasTopVertex && Math.Abs(top) < snapDistance)
				{
					var weight = Score(top);
					if (weight > bestYWeight)
					{
						bestYWeight = weight;
						snapBottom = false;
						bestYDistance = top;
					}
				}
				else
				{
					var bottom = (1d - normalized.Y) * bounds.Height;
					if (!hasBottomVertex && Math.Abs(bottom) < snapDistance)
					{
						var weight = Score(bottom);
						if (weight > bestYWeight)
						{
							bestYWeight = weight;
							snapBottom = true;
							bestYDistance = bottom;
						}
					}
				}

				var left = -normalized.X * bounds.Width;
				if (!hasLeftVertex && Math.Abs(left) < snapDistance)
				{
					var weight = Score(left);
					if (weight > bestXWeight)
					{
						bestXWeight = weight;
						snapRight = false;
						bestXDistance = left;
					}
				}
				else
				{
					var right = (1d - normalized.X) * bounds.Width;
					if (!hasRightVertex && Math.Abs(right) < snapDistance)
					{
						var weight = Score(right);
						if (weight > bestXWeight)
						{
							bestXWeight = weight;
							snapRight = true;
							bestXDistance = right;
						}
					}
				}
			}

			bestWeight = 0d;
			var offset = global::Geometry.Vector2D.Zero;

			if (bestYWeight > 0d)
			{
				posInfo |= snapBottom ? Position.Bottom : Position.Top;
				// The distance as a fraction of Height, along the bounds' vertical side, so the
				// offset follows a turned bounds.
				offset = offset + (bounds.LChf() - bounds.wChI()) * (bestYDistance / bounds.Height);
				bestWeight = bestYWeight;
			}

			if (bestXWeight > 0d)
			{
				posInfo |= snapRight ? Position.Right : Position.Left;
				offset = offset + (bounds.dCh9() - bounds.wChI()) * (bestXDistance / bounds.Width);
				if (bestXWeight > bestWeight)
					bestWeight = bestXWeight;
			}

			return new global::Quaratia.SizeD(offset.X, offset.Y);
		}

		/// <summary>
		/// A positive weight for this difference, 1 at 0 and falling with the distance.
		/// </summary>
		private static double Score(double diff)
		{
			var weight = Math.Abs(diff) + 1;
			weight *= weight;
			return 1 / weight;
		}

		/// <summary>
		/// The best snap of a moving point to a stationary point in one dimension (0 = x, 1 = y):
		/// the distance to the snapped point, or NaN when there is none.
		/// </summary>
		private double SnapToPoints(global::Geometry.Vector2D newLocConstraint, int dimension, double snapDistance, out Interval bestInterval, out double bestWeight)
		{
			var stationaryIndex = 0;
			bestWeight = 0d;
			var weight = 0d;
			var lastDiff = -100000d;
			var bestDiff = 100000d;
			var bestMoving = (Index: -1, Value: double.NaN);
			var bestStationary = (Index: -1, Value: double.NaN);
			var movement = dimension == 0 ? newLocConstraint.X : newLocConstraint.Y;
			var crossMovement = dimension == 0 ? newLocConstraint.Y : newLocConstraint.X;

			// The lists are sorted at this point.
			var stationaries = stationaryPositions[dimension];
			foreach (var moving in movingPositions[dimension])
			{
				var position = moving.Value + movement;
				var lower = position - snapDistance;
				while (stationaryIndex < stationaries.Count && stationaries[stationaryIndex].Value < lower)
					stationaryIndex++;
				// Later moving points lie higher still, so none can reach a stationary point.
				if (stationaryIndex == stationaries.Count)
					break;

				var upper = position + snapDistance;
				for (var k = stationaryIndex; k < stationaries.Count && stationaries[k].Value < upper; k++)
				{
					var diff = stationaries[k].Value - position;
					// An offset equal to the previous candidate's does not compete again.
					if (diff.IsNear(lastDiff))
						continue;
					weight += Score(diff);
					if (weight > bestWeight)
					{
						bestDiff = diff;
						bestWeight = weight;
						bestMoving = moving;
						bestStationary = stationaries[k];
					}
					weight = 0d;
					lastDiff = diff;
				}
			}

			if (bestMoving.Value.IsNaN())
			{
				bestInterval = Interval.Empty;
				return double.NaN;
			}

			// The guide spans from the moved point to the matched stationary point along the other
			// axis; entries are matched by their index, which is the same in both dimension lists.
			var movedCross = movingPositions[1 - dimension].First(x => x.Index == bestMoving.Index).Value + crossMovement;
			var stationaryCross = stationaryPositions[1 - dimension].First(x => x.Index == bestStationary.Index).Value;
			NumberExtensions.Order(movedCross, stationaryCross, out var start, out var end);
			bestInterval = new Interval(bestStationary.Value, start, end, 10d);
			return bestDiff;
		}

		/// <summary>
		/// Draws the guides of the last snap as dashed lines. A null rect draws the point guides
		/// without offset and no edge guides.
		/// </summary>
		public void K0kh(Ix7j.jx7C g, nxqb.IPointQuad rect, nxAg.NxAU color, bool offsetEdges, double zoom)
		{
			var inverseZoom = 1 / zoom;
			var pen = new global::Strokes.StrokePen(color, inverseZoom, AxDashStyle.Dash);

			var rectLocation = rect?.Location ?? global::Geometry.Vector2D.Zero;
			var intervalOffset = offsetEdges ? global::Geometry.Vector2D.Zero : rectLocation;
			var edgeOffset = offsetEdges ? rectLocation : global::Geometry.Vector2D.Zero;
			var position = rect != null ? snapPosition : Position.None;
			var bounds = sizingBounds;

			if (!horizontalGuide.IsEmpty())
			{
				// Rounded to whole units so the dashed line lands on pixel boundaries.
				var y = horizontalGuide.Position.Round() + intervalOffset.Y;
				g.oCyy(pen, new global::Geometry.Vector2D(horizontalGuide.GetStart(inverseZoom) + intervalOffset.X, y), new global::Geometry.Vector2D(horizontalGuide.GetEnd(inverseZoom) + intervalOffset.X, y));
			}

			if (!verticalGuide.IsEmpty())
			{
				var x = verticalGuide.Position.Round() + intervalOffset.X;
				g.oCyy(pen, new global::Geometry.Vector2D(x, verticalGuide.GetStart(inverseZoom) + intervalOffset.Y), new global::Geometry.Vector2D(x, verticalGuide.GetEnd(inverseZoom) + intervalOffset.Y));
			}

			if (G2e.a2K.Rvx6(position))
				g.oCyy(pen, bounds.wChI() - edgeOffset, bounds.dCh9() - edgeOffset);

			if (G2e.a2K.HvxA(position))
				g.oCyy(pen, bounds.LChf() - edgeOffset, bounds.QChL() - edgeOffset);

			if (G2e.a2K.HvxU(position))
				g.oCyy(pen, bounds.wChI() - edgeOffset, bounds.LChf() - edgeOffset);

			if (G2e.a2K.ivxp(position))
				g.oCyy(pen, bounds.dCh9() - edgeOffset, bounds.QChL() - edgeOffset);
		}

		/// <summary>
		/// A stretch from Start to End of a guide line at a fixed Position, drawn longer by the
		/// padding at each end.
		/// </summary>
		private struct Interval
		{
			public static readonly Interval Empty = new Interval(double.NaN, double.NaN, double.NaN, 0d);

			public readonly double Position;
			public readonly double Start;
			public readonly double End;
			private readonly double padding;

			public Interval(double position, double start, double end, double padding)
			{
				Position = position;
				Start = start;
				End = end;
				this.padding = padding;
			}

			/// <summary>The rounded start, extended by the padding scaled with inverseMag.</summary>
			public double GetStart(double inverseMag) => (Start - padding * inverseMag).Round();

			/// <summary>The rounded end, extended by the padding scaled with inverseMag.</summary>
			public double GetEnd(double inverseMag) => (End + padding * inverseMag).Round();

			/// <summary>Whether the interval has no position.</summary>
			public bool IsEmpty() => Position.IsNaN();
		}
	}
}
