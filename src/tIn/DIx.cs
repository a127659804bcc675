using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using FRF;
using irxv;
using Kdn;
using l50;
using lrbk;
using MathUtilities;
using qrxm;
using XrKJ;
using zrxP;
using Rendering;

namespace tIn
{
	public partial class DIx
	{
		private readonly List<ValueTypes.ValuePair<int, double>>[] stationaryPositions;
		private readonly List<ValueTypes.ValuePair<int, double>>[] movingPositions;

		public readonly List<ValueTypes.ValuePair<int, srxh>> TgSa;
		private readonly Erx4 sizingBounds;
		private readonly bool hasLeftVertex;
		private readonly bool hasRightVertex;
		private readonly bool hasTopVertex;
		private readonly bool hasBottomVertex;

		public cFN igSX;
		public cFN FgSB;
		private Position snapPosition;

		private DIx()
		{
			stationaryPositions = new List<ValueTypes.ValuePair<int, double>>[2];
			movingPositions = new List<ValueTypes.ValuePair<int, double>>[2];
			stationaryPositions[0] = new List<ValueTypes.ValuePair<int, double>>();
			stationaryPositions[1] = new List<ValueTypes.ValuePair<int, double>>();
			movingPositions[0] = new List<ValueTypes.ValuePair<int, double>>();
			movingPositions[1] = new List<ValueTypes.ValuePair<int, double>>();
			TgSa = new List<ValueTypes.ValuePair<int, srxh>>();
			Reset();
			hasLeftVertex = false;
			hasRightVertex = false;
			hasTopVertex = false;
			hasBottomVertex = false;
		}

		public void Reset()
		{
			igSX = cFN.vqgH;
			FgSB = cFN.vqgH;
			snapPosition = Position.None;
		}

		public DIx(Erx4 bounds, List<srxh> vertices, List<int> excludeVertexIndices): this()
		{
			sizingBounds = bounds;
			var allSimilarity = qrxm.Irxp.RcGi(sizingBounds.Rotation);

			// gather relevant forces
			var transform = bounds.qFWI();
			var inverseTransform = transform.D2c8();
			for(var i = 0; i < vertices.Count; i++)
			{
				// Excluded indices are the points being dragged; all others become snap targets.
				if(excludeVertexIndices.Contains(i))
					AddMoving(vertices[i], i);
				else
				{
					AddStationary(vertices[i], i);
					// Edge flags are gathered only when RcGi accepts the rotation; otherwise all
					// four stay false and every edge stays a snap target.
					if(allSimilarity)
					{
						// Vertices are mapped back into the bounds' unit frame so that 0 and 1 on
						// each axis mark the edges.
						var point = inverseTransform * vertices[i];
						if(global::MathUtilities.MathExtensions.IsZero(point.Y, 0.00001))
							hasTopVertex = true;
						else if(global::MathUtilities.MathExtensions.IsOne(point.Y, 0.00001))
							hasBottomVertex = true;
						if(global::MathUtilities.MathExtensions.IsZero(point.X, 0.00001))
							hasLeftVertex = true;
						else if(global::MathUtilities.MathExtensions.IsOne(point.X, 0.00001))
							hasRightVertex = true;
					}
				}
			}

			SortPositions();
		}

		public DIx(sR1 sizingRect, IEnumerable<Guid> excludeConnectPointGuids): this()
		{
			var allSimilarity = qrxm.Irxp.RcGi(sizingRect.Rotation);

			// gather relevant forces
			var counter = 0;
			foreach(var cp in sizingRect.ConnectorPoints)
			{
				var normalized = cp.Value.UnitRelativeLocation;
				var vertice = sizingRect.GetAbsoluteLocation(normalized);
				if(excludeConnectPointGuids.Contains(cp.Key))
					AddMoving(vertice, counter);
				else
				{
					AddStationary(vertice, counter);
					if(allSimilarity)
					{
						if(global::MathUtilities.MathExtensions.IsZero(normalized.Y, 0.00001))
							hasTopVertex = true;
						else if(global::MathUtilities.MathExtensions.IsOne(normalized.Y, 0.00001))
							hasBottomVertex = true;
						if(global::MathUtilities.MathExtensions.IsZero(normalized.X, 0.00001))
							hasLeftVertex = true;
						else if(global::MathUtilities.MathExtensions.IsOne(normalized.X, 0.00001))
							hasRightVertex = true;
					}
				}
				++counter;
			}

			SortPositions();

			// sizingBounds is assigned after the loop; PgSZ and JgSW read it, so it must be set
			// before LgSo is called.
			sizingBounds = sizingRect.SizingRect;
		}

		/// <summary>
		///     Determines how the movement has to be adjusted so that the moving points snap to stationary points
		///     or to the edges of the bounds, and remembers the intervals to draw as guides.
		///     When forceMovement is set, snapping to the edges of the bounds is skipped.
		/// </summary>
		public xrnm.wrnp LgSo(srxh newLocConstraint, srxh origin, FrbA driver, bool forceMovement = false)
		{
			// The snap distance is 5 units converted through the driver, so it is constant on
			// screen rather than in document units.
			var snapDistance = lrVk.hrVA.lnXd(new xrnm.wrnp(5d, 0d), driver).Width;
			var resultResize = new xrnm.wrnp(0, 0);
			var edgeResult = xrnm.wrnp.ncIT;

			double edgeWeight;
			if(forceMovement)
			{
				snapPosition = Position.None;
				edgeWeight = -1d;
			}
			else
				edgeResult = PgSZ(newLocConstraint, snapDistance, out snapPosition, out edgeWeight);

			var resizeY = LgSP(newLocConstraint, 1, snapDistance, out var intervalY, out var weightY);
			var resizeX = LgSP(newLocConstraint, 0, snapDistance, out var intervalX, out var weightX);

			// Point snapping wins over edge snapping if either axis scores higher than the edge;
			// with forceMovement the edge weight is -1, so any point snap wins.
			var snapToPoints = weightY > edgeWeight || weightX > edgeWeight;
			if(!snapToPoints)
				resultResize = edgeResult;

			// LgSP returns NaN when nothing snapped, leaving that component of the result
			// unchanged.
			if(!global::MathUtilities.MathExtensions.IsNaN(resizeY) && snapToPoints)
			{
				resultResize.Height = resizeY;
				// Guide coordinates are made relative to origin; JgSW adds the rectangle location
				// back when drawing.
				igSX = new cFN(intervalY.JqgW - origin.Y, intervalY.pqgw - origin.X, intervalY.wqgM - origin.X, 10d);
			}
			else
				igSX = cFN.vqgH;

			if(!global::MathUtilities.MathExtensions.IsNaN(resizeX) && snapToPoints)
			{
				resultResize.Width = resizeX;
				FgSB = new cFN(intervalX.JqgW - origin.X, intervalX.pqgw - origin.Y, intervalX.wqgM - origin.Y, 10d);
			}
			else
				FgSB = cFN.vqgH;

			return resultResize;
		}

		/// <summary>
		///     Stores a stationary point in the per-dimension lists, tagged with its index.
		/// </summary>
		private void AddStationary(srxh point, int vertexOrder)
		{
			stationaryPositions[0].Add(new ValueTypes.ValuePair<int, double>(vertexOrder, point.X));
			stationaryPositions[1].Add(new ValueTypes.ValuePair<int, double>(vertexOrder, point.Y));
		}

		/// <summary>
		///     Stores a moving point in the per-dimension lists and in the list of moving points.
		/// </summary>
		private void AddMoving(srxh point, int vertexOrder)
		{
			movingPositions[0].Add(new ValueTypes.ValuePair<int, double>(vertexOrder, point.X));
			movingPositions[1].Add(new ValueTypes.ValuePair<int, double>(vertexOrder, point.Y));
			TgSa.Add(new ValueTypes.ValuePair<int, srxh>(vertexOrder, point));
		}

		/// <summary>
		///     Sort the representative lists by the coordinate.
		/// </summary>
		private void SortPositions()
		{
			// Without stationary points nothing can snap, and the moving lists are left unsorted.
			if(!stationaryPositions[0].Any())
				return;
			stationaryPositions[0] = stationaryPositions[0].OrderBy(x => x.Second).ToList();
			stationaryPositions[1] = stationaryPositions[1].OrderBy(x => x.Second).ToList();
			movingPositions[0] = movingPositions[0].OrderBy(x => x.Second).ToList();
			movingPositions[1] = movingPositions[1].OrderBy(x => x.Second).ToList();
		}

		/// <summary>
		///     Finds the closest snap of the moving points to the edges of the bounds.
		/// </summary>
		/// <param name="newLocConstraint">The movement applied to the moving points.</param>
		/// <param name="snapDistance">Largest distance at which an edge still snaps.</param>
		/// <param name="posInfo">The edges that were snapped to.</param>
		/// <param name="bestWeight">The weight of the best snap, 0 when there is none.</param>
		/// <returns>The offset that moves the points onto the snapped edges.</returns>
		public xrnm.wrnp PgSZ(srxh newLocConstraint, double snapDistance, out Position posInfo, out double bestWeight)
		{
			var bounds = sizingBounds;
			var bestYWeight = 0d;
			var bestXWeight = 0d;
			var bestYDistance = double.NaN;
			var bestXDistance = double.NaN;
			posInfo = Position.None;
			var snapBottom = true;
			var snapRight = true;

			foreach(ValueTypes.ValuePair<int, srxh> tuple in TgSa)
			{
				// normalized is the moved point in the bounds' own unit frame: 0 at the top or
				// left edge and 1 at the bottom or right edge.
				var normalized = bounds.NFWY(tuple.Second + newLocConstraint - bounds.OFWM());
				// its distance from each edge is simply the component coordinates:
				var top = -normalized.Y * bounds.Height;
				// An edge that already holds a stationary vertex is not a snap target, since point
				// snapping covers it; the else branch means top and bottom are tested on alternate
				// conditions.
				if(!hasTopVertex && Math.Abs(top) < snapDistance)
				{
					var weight = Score(top);
					if(weight > bestYWeight)
					{
						bestYWeight = weight;
						snapBottom = false;
						bestYDistance = top;
					}
				}
				else
				{
					var bottom = (1d - normalized.Y) * bounds.Height;
					if(!hasBottomVertex && Math.Abs(bottom) < snapDistance)
					{
						var weight = Score(bottom);
						if(weight > bestYWeight)
						{
							bestYWeight = weight;
							snapBottom = true;
							bestYDistance = bottom;
						}
					}
				}

				var left = -normalized.X * bounds.Width;
				if(!hasLeftVertex && Math.Abs(left) < snapDistance)
				{
					var weight = Score(left);
					if(weight > bestXWeight)
					{
						bestXWeight = weight;
						snapRight = false;
						bestXDistance = left;
					}
				}
				else
				{
					var right = (1d - normalized.X) * bounds.Width;
					if(!hasRightVertex && Math.Abs(right) < snapDistance)
					{
						var weight = Score(right);
						if(weight > bestXWeight)
						{
							bestXWeight = weight;
							snapRight = true;
							bestXDistance = right;
						}
					}
				}
			}

			bestWeight = 0d;
			var offset = srxh.BcjK;

			if(bestYWeight > 0d)
			{
				posInfo |= snapBottom ? Position.Bottom : Position.Top;
				// The distance, as a fraction of Height, is scaled along the bounds' vertical side
				// vector, so the offset follows a rotated bounds; e.g. distance 3 on height 100
				// moves 3% along that side.
				offset = offset + (bounds.GFWh() - bounds.OFWM()) * (bestYDistance / bounds.Height);
				bestWeight = bestYWeight;
			}

			if(bestXWeight > 0d)
			{
				posInfo |= snapRight ? Position.Right : Position.Left;
				offset = offset + (bounds.lFWF() - bounds.OFWM()) * (bestXDistance / bounds.Width);
				// The reported weight is the larger of the two axes, compared against point
				// snapping in LgSO.
				if(bestXWeight > bestWeight)
					bestWeight = bestXWeight;
			}

			return new xrnm.wrnp(offset.X, offset.Y);
		}

		/// <summary>
		///     Return a positive weight for this difference.
		/// </summary>
		private static double Score(double diff)
		{
			// Adding 1 before squaring keeps the weight in (0, 1] and avoids division by zero at
			// diff 0.
			var weight = Math.Abs(diff) + 1;
			weight *= weight;
			return 1 / weight;
		}

		/// <summary>
		///     Finds the best snap of a moving point to a stationary point in one dimension.
		/// </summary>
		/// <param name="newLocConstraint">The movement applied to the moving points.</param>
		/// <param name="dimension">Current dimension 0 = x, 1 = y.</param>
		/// <param name="snapDistance">Largest distance at which a point still snaps.</param>
		/// <param name="bestInterval">The guide interval of the best snap.</param>
		/// <param name="bestWeight">The weight of the best snap.</param>
		/// <returns>The distance to the snapped point, or NaN when there is none.</returns>
		public double LgSP(srxh newLocConstraint, int dimension, double snapDistance, out cFN bestInterval, out double bestWeight)
		{
			var stationaryIndex = 0;
			bestWeight = 0d;
			var weight = 0d;
			var lastDiff = -100000d;
			var bestDiff = 100000d;
			var bestMoving = new ValueTypes.ValuePair<int, double>(-1, double.NaN);
			var bestStationary = new ValueTypes.ValuePair<int, double>(-1, double.NaN);
			var movement = dimension == 0 ? newLocConstraint.X : newLocConstraint.Y;
			var crossMovement = dimension == 0 ? newLocConstraint.Y : newLocConstraint.X;

			// tuples are guaranteed ordered at this point.
			var stationaries = stationaryPositions[dimension];
			foreach(var moving in movingPositions[dimension])
			{
				var position = moving.Second + movement;
				var lower = position - snapDistance;
				while(stationaryIndex < stationaries.Count && stationaries[stationaryIndex].Second < lower)
					stationaryIndex++;
				// Once every stationary coordinate lies below the window of this moving point,
				// later moving points (larger coordinates) cannot reach any either, so the loop
				// ends.
				if(stationaryIndex == stationaries.Count)
					break;

				var upper = position + snapDistance;
				for(var k = stationaryIndex; k < stationaries.Count && stationaries[k].Second < upper; k++)
				{
					var diff = stationaries[k].Second - position;
					// A candidate at the same offset as the previous one is skipped, so equal
					// offsets do not compete again and the first match found is kept.
					if(global::MathUtilities.MathExtensions.IsClose(diff, lastDiff, 0.00001))
						continue;
					// weight is zeroed after every candidate, so this is a single Score; e.g. diff
					// 1 gives 1/(1+1)^2 = 0.25 and diff 0 gives 1.
					weight += Score(diff);
					if(weight > bestWeight)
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

			// bestMoving keeps its NaN coordinate when no candidate fell inside the snap distance.
			if(global::MathUtilities.MathExtensions.IsNaN(bestMoving.Second))
			{
				bestInterval = cFN.vqgH;
				return double.NaN;
			}

			// The guide spans from the moved point to the matched stationary point along the other
			// axis; entries are matched by the index tag, which is the same in both dimension
			// lists.
			var movedCross = movingPositions[1 - dimension].First(x => x.First == bestMoving.First).Second + crossMovement;
			var stationaryCross = stationaryPositions[1 - dimension].First(x => x.First == bestStationary.First).Second;
			global::MathUtilities.MathExtensions.MinMax(movedCross, stationaryCross, out var start, out var end);
			bestInterval = new cFN(bestStationary.Second, start, end, 10d);
			return bestDiff;
		}

		public void JgSW(FrbA g, Erx4 rect, XrKJ.WrKo color, bool offsetEdges, double zoom)
		{
			var inverseZoom = 1 / zoom;
			var pen = new Rendering.Stroke(color, inverseZoom);
			pen.jnH1(AxDashStyle.Dash);

			// A null rect draws interval guides without offset and suppresses the edge guides.
			var rectLocation = rect?.Location ?? srxh.BcjK;
			var intervalOffset = offsetEdges ? srxh.BcjK : rectLocation;
			var edgeOffset = offsetEdges ? rectLocation : srxh.BcjK;
			var position = rect != null ? snapPosition : Position.None;
			var bounds = sizingBounds;

			if(!igSX.bqgP())
			{
				// The guide position is rounded to whole units, likely so the dashed line lands on
				// pixel boundaries.
				var y = global::MathUtilities.MathExtensions.Round(igSX.JqgW, 0, MidpointRounding.AwayFromZero) + intervalOffset.Y;
				g.dF52(pen, new srxh(igSX.Start(inverseZoom) + intervalOffset.X, y), new srxh(igSX.End(inverseZoom) + intervalOffset.X, y));
			}

			if(!FgSB.bqgP())
			{
				var x = global::MathUtilities.MathExtensions.Round(FgSB.JqgW, 0, MidpointRounding.AwayFromZero) + intervalOffset.X;
				g.dF52(pen, new srxh(x, FgSB.Start(inverseZoom) + intervalOffset.Y), new srxh(x, FgSB.End(inverseZoom) + intervalOffset.Y));
			}

			if(l50.i5Q.VqRU(position))
				g.dF52(pen, bounds.OFWM() - edgeOffset, bounds.lFWF() - edgeOffset);

			if(l50.i5Q.JqRo(position))
				g.dF52(pen, bounds.GFWh() - edgeOffset, bounds.YFWe() - edgeOffset);

			if(l50.i5Q.wqR9(position))
				g.dF52(pen, bounds.OFWM() - edgeOffset, bounds.GFWh() - edgeOffset);

			if(l50.i5Q.YqRL(position))
				g.dF52(pen, bounds.lFWF() - edgeOffset, bounds.YFWe() - edgeOffset);
		}

		/// <summary>
		///     An interval along a guide line at a fixed position.
		/// </summary>
		public partial struct cFN
		{
			public readonly double JqgW;
			public double pqgw;
			public double wqgM;
			public static readonly cFN vqgH;
			private readonly double Eqga;

			public cFN(double position, double start, double end, double padding = 10d)
			{
				JqgW = position;
				pqgw = start;
				wqgM = end;
				Eqga = padding;
			}

			static cFN()
			{
				vqgH = new cFN(double.NaN, double.NaN, double.NaN);
			}

			/// <summary>
			///     Widens the interval so that it includes the given range.
			/// </summary>
			public void Expand(double x0, double x1)
			{
				if(x0 < pqgw)
					pqgw = x0;
				// The end is widened only by a strictly larger value; the start also changes only
				// when the new value is smaller.
				if(x1 <= wqgM)
					return;
				wqgM = x1;
			}

			/// <summary>
			///     Gets the rounded start of the interval, extended by the padding scaled with inverseMag.
			/// </summary>
			public double Start(double inverseMag)
			{
				return global::MathUtilities.MathExtensions.Round(pqgw - Eqga * inverseMag, 0, MidpointRounding.AwayFromZero);
			}

			/// <summary>
			///     Gets the rounded end of the interval, extended by the padding scaled with inverseMag.
			/// </summary>
			public double End(double inverseMag)
			{
				return global::MathUtilities.MathExtensions.Round(wqgM + Eqga * inverseMag, 0, MidpointRounding.AwayFromZero);
			}

			/// <summary>
			///     Determines whether this interval has no position.
			/// </summary>
			public bool bqgP()
			{
				return global::MathUtilities.MathExtensions.IsNaN(JqgW);
			}
		}
	}
}
