/*
 * Works out how far a dragged set of points should shift to line up with the points that stay put,
 * or with the edges of a bounding rectangle. Points are split into moving and stationary sets, and
 * each set keeps a list of (point index, coordinate) pairs per axis. Each Snap call runs an edge
 * search (SnapToEdges) and two guide searches (FindGuide, one per axis), then keeps whichever
 * scores higher. The chosen guide lines and snapped edges go into fields that Draw reads later.
 * FindGuide's sweep needs every per-axis list in ascending coordinate order, so each constructor
 * calls SortCoordinates once all points are added.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using eAZd;
using eI6b;
using kVK3 = global::Geometry.Matrix;
using KABK;
using AxShape;
using Size2D = global::Geometry.Size2D;
using MV8j;
using NA5v;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace NyLI
{
	public class SmartGuidesProvider
	{
		/// <summary>
		/// A guide segment: Coordinate is its position on one axis, and Low and High bound its span
		/// on the other. None uses NaN for all three, and IsNone tests only Coordinate.
		/// </summary>
		public struct GuideLine
		{
			public readonly double Coordinate;

			public double Low;

			public double High;

			private readonly double extension;

			public static readonly GuideLine None;

			public GuideLine(double coordinate, double low, double high, double extension = 10.0)
			{
				dLvA.DLvO.MTTr();
				Coordinate = coordinate;
				Low = low;
				High = high;
				this.extension = extension;
			}

			/// <summary>
			/// Widens the span to cover x0..x1. On None the NaN comparisons are false, so nothing
			/// changes.
			/// </summary>
			public void Expand(double x0, double x1)
			{
				if (x0 < Low)
				{
					Low = x0;
				}
				if (x1 > High)
				{
					High = x1;
				}
			}

			/// <summary>
			/// Pads the span by extension scaled by inverseMag, then rounds to a whole unit.
			/// Example: Low 100, extension 10, inverseMag 0.5 gives 95.
			/// </summary>
			public double Start(double inverseMag)
			{
				return global::Utilities.Numerics.NumericExtensions.Round(Low - extension * inverseMag, 0, MidpointRounding.AwayFromZero);
			}

			/// <summary>
			/// Same padding and rounding as Start, applied past High.
			/// </summary>
			public double End(double inverseMag)
			{
				return global::Utilities.Numerics.NumericExtensions.Round(High + extension * inverseMag, 0, MidpointRounding.AwayFromZero);
			}

			public bool IsNone()
			{
				return global::Utilities.Numerics.NumericExtensions.IsNaN(Coordinate);
			}

			static GuideLine()
			{
				dLvA.DLvO.MTTr();
				None = new GuideLine(double.NaN, double.NaN, double.NaN);
			}
		}

		/// <summary>
		/// Index 0 holds X values and index 1 holds Y values. Pairs keep the point's index so
		/// FindGuide can find the same point's coordinate on the other axis.
		/// </summary>
		private readonly List<ValueTypes.ValuePair<int, double>>[] stationaryCoordinates;

		private readonly List<ValueTypes.ValuePair<int, double>>[] movingCoordinates;

		/// <summary>
		/// The full moving points, which SnapToEdges needs because it tests both axes of each point
		/// together.
		/// </summary>
		public readonly List<ValueTypes.ValuePair<int, dAPE>> MovingPoints;

		private readonly GA5f bounds;

		/// <summary>
		/// These flags are set only for a rotation that FA45.EA4P.yA8A accepts, when a stationary
		/// point lies on that side in unit terms. SnapToEdges skips any flagged side.
		/// </summary>
		private readonly bool hasLeftPoint;

		private readonly bool hasRightPoint;

		private readonly bool hasTopPoint;

		private readonly bool hasBottomPoint;

		public GuideLine HorizontalGuide;

		public GuideLine VerticalGuide;

		/// <summary>
		/// The edges chosen by the last Snap. Draw reads them to outline those sides.
		/// </summary>
		private Position snappedEdges;

		private SmartGuidesProvider()
		{
			dLvA.DLvO.MTTr();
			stationaryCoordinates = new List<ValueTypes.ValuePair<int, double>>[2];
			movingCoordinates = new List<ValueTypes.ValuePair<int, double>>[2];
			stationaryCoordinates[0] = new List<ValueTypes.ValuePair<int, double>>();
			stationaryCoordinates[1] = new List<ValueTypes.ValuePair<int, double>>();
			movingCoordinates[0] = new List<ValueTypes.ValuePair<int, double>>();
			movingCoordinates[1] = new List<ValueTypes.ValuePair<int, double>>();
			MovingPoints = new List<ValueTypes.ValuePair<int, dAPE>>();
			// Both guides start as None, so Draw draws nothing until Snap has run.
			Reset();
			hasLeftPoint = false;
			hasRightPoint = false;
			hasTopPoint = false;
			hasBottomPoint = false;
		}

		public void Reset()
		{
			snappedEdges = Position.None;
			VerticalGuide = GuideLine.None;
			HorizontalGuide = GuideLine.None;
		}

		/// <summary>
		/// Each point's position in points is its index. Indices listed in movingIndices become
		/// moving points and the rest stationary.
		/// </summary>
		public SmartGuidesProvider(GA5f rect, List<dAPE> points, List<int> movingIndices)
			: this()
		{
			dLvA.DLvO.MTTr();
			bounds = rect;
			bool rotated = FA45.EA4P.yA8A(bounds.Rotation);
			kVK3 toUnit = rect.VFcL().bVKh();
			int index = 0;
			foreach (dAPE point in points)
			{
				if (movingIndices.Contains(index))
				{
					AddMovingPoint(point, index);
				}
				else
				{
					AddStationaryPoint(point, index);
					if (rotated)
					{
						// Tests whether the transformed point lies at 0 or 1 within 1E-05. On each
						// axis only one side can be flagged per point, because of the else-if.
						dAPE unitPoint = toUnit * point;
						if (global::Utilities.Numerics.NumericExtensions.IsZero(unitPoint.Y, 1E-05))
						{
							hasTopPoint = true;
						}
						else if (global::Utilities.Numerics.NumericExtensions.IsOne(unitPoint.Y, 1E-05))
						{
							hasBottomPoint = true;
						}
						if (global::Utilities.Numerics.NumericExtensions.IsZero(unitPoint.X, 1E-05))
						{
							hasLeftPoint = true;
						}
						else if (global::Utilities.Numerics.NumericExtensions.IsOne(unitPoint.X, 1E-05))
						{
							hasRightPoint = true;
						}
					}
				}
				index++;
			}
			SortCoordinates();
		}

		/// <summary>
		/// Indices follow the enumeration order of shape.ConnectorPoints, so a point's X and Y
		/// entries share one index.
		/// </summary>
		public SmartGuidesProvider(FI6j shape, IEnumerable<Guid> movingConnectorIds)
			: this()
		{
			dLvA.DLvO.MTTr();
			bool rotated = FA45.EA4P.yA8A(shape.Rotation);
			int index = 0;
			foreach (KeyValuePair<Guid, ConnectorPoint> connectorPoint in shape.ConnectorPoints)
			{
				UnitPoint unitLocation = connectorPoint.Value.UnitRelativeLocation;
				dAPE relativeLocation = new dAPE(unitLocation.X, unitLocation.Y);
				dAPE location = shape.HI6n(relativeLocation);
				if (eVaz.mVap.IVRU(movingConnectorIds, connectorPoint.Key))
				{
					AddMovingPoint(location, index);
				}
				else
				{
					AddStationaryPoint(location, index);
					if (rotated)
					{
						// The unit-relative location is tested directly, so no transform is needed
						// here, unlike in the rectangle constructor.
						if (global::Utilities.Numerics.NumericExtensions.IsZero(relativeLocation.Y, 1E-05))
						{
							hasTopPoint = true;
						}
						else if (global::Utilities.Numerics.NumericExtensions.IsOne(relativeLocation.Y, 1E-05))
						{
							hasBottomPoint = true;
						}
						if (global::Utilities.Numerics.NumericExtensions.IsZero(relativeLocation.X, 1E-05))
						{
							hasLeftPoint = true;
						}
						else if (global::Utilities.Numerics.NumericExtensions.IsOne(relativeLocation.X, 1E-05))
						{
							hasRightPoint = true;
						}
					}
				}
				index++;
			}
			SortCoordinates();
			// Unlike the other constructor, bounds comes from SizingRect, not from a passed
			// rectangle.
			bounds = shape.SizingRect;
		}

		/// <summary>
		/// The threshold is the Width of the size that PAZt.EASg returns for 5.0 on this canvas.
		/// The offset the method returns is the extra shift to add to offset.
		/// </summary>
		public Size2D Snap(dAPE offset, dAPE origin, PAk1 canvas, bool ignoreEdges = false)
		{
			Size2D tolerance = PAZt.EASg(new Size2D(5.0, 0.0), canvas);
			double threshold = tolerance.Width;
			Size2D result = new Size2D(0.0, 0.0);
			Size2D edgeSnap = Size2D.Zero;
			double edgeScore;
			if (ignoreEdges)
			{
				snappedEdges = Position.None;
				// Guide scores are never negative, so -1 makes useGuides true whenever edges are
				// ignored.
				edgeScore = -1.0;
			}
			else
			{
				edgeSnap = SnapToEdges(offset, threshold, out snappedEdges, out edgeScore);
			}
			// Axis 1 compares Y values, so it yields the vertical shift and a horizontal guide
			// line.
			double verticalOffset = FindGuide(offset, 1, threshold, out GuideLine horizontalLine, out double horizontalScore);
			double horizontalOffset = FindGuide(offset, 0, threshold, out GuideLine verticalLine, out double verticalScore);
			// When guides win on either axis, the whole edge snap is dropped. An axis with no
			// guide then gets 0, even if an edge matched there.
			bool useGuides = horizontalScore > edgeScore || verticalScore > edgeScore;
			if (!useGuides)
			{
				result = edgeSnap;
			}
			if (!global::Utilities.Numerics.NumericExtensions.IsNaN(verticalOffset) && useGuides)
			{
				result.Height = verticalOffset;
				// The guide is stored relative to origin, so Draw can move it by another reference
				// point.
				HorizontalGuide = new GuideLine(horizontalLine.Coordinate - origin.Y, horizontalLine.Low - origin.X, horizontalLine.High - origin.X);
			}
			else
			{
				HorizontalGuide = GuideLine.None;
			}
			if (!global::Utilities.Numerics.NumericExtensions.IsNaN(horizontalOffset) && useGuides)
			{
				result.Width = horizontalOffset;
				VerticalGuide = new GuideLine(verticalLine.Coordinate - origin.X, verticalLine.Low - origin.Y, verticalLine.High - origin.Y);
			}
			else
			{
				VerticalGuide = GuideLine.None;
			}
			return result;
		}

		private void AddStationaryPoint(dAPE point, int index)
		{
			stationaryCoordinates[0].Add(new ValueTypes.ValuePair<int, double>(index, point.X));
			stationaryCoordinates[1].Add(new ValueTypes.ValuePair<int, double>(index, point.Y));
		}

		private void AddMovingPoint(dAPE point, int index)
		{
			movingCoordinates[0].Add(new ValueTypes.ValuePair<int, double>(index, point.X));
			movingCoordinates[1].Add(new ValueTypes.ValuePair<int, double>(index, point.Y));
			MovingPoints.Add(new ValueTypes.ValuePair<int, dAPE>(index, point));
		}

		/// <summary>
		/// The lambdas order by Second, the coordinate, which gives FindGuide the ascending order
		/// its sweep needs.
		/// </summary>
		private void SortCoordinates()
		{
			if (eVaz.mVap.yV7Q(stationaryCoordinates[0]))
			{
				stationaryCoordinates[0] = eVaz.mVap.lVD1(eVaz.mVap.vV7r(stationaryCoordinates[0], (ValueTypes.ValuePair<int, double> entry) => entry.Second));
				stationaryCoordinates[1] = eVaz.mVap.lVD1(eVaz.mVap.vV7r(stationaryCoordinates[1], (ValueTypes.ValuePair<int, double> entry) => entry.Second));
				movingCoordinates[0] = eVaz.mVap.lVD1(eVaz.mVap.vV7r(movingCoordinates[0], (ValueTypes.ValuePair<int, double> entry) => entry.Second));
				movingCoordinates[1] = eVaz.mVap.lVD1(eVaz.mVap.vV7r(movingCoordinates[1], (ValueTypes.ValuePair<int, double> entry) => entry.Second));
			}
		}

		/// <summary>
		/// The best side on each axis is chosen independently. Score is the larger of the two axis
		/// scores, or 0 if no side is within threshold.
		/// </summary>
		public Size2D SnapToEdges(dAPE offset, double threshold, out Position edges, out double score)
		{
			GA5f rect = bounds;
			double bestVerticalScore = 0.0;
			double bestHorizontalScore = 0.0;
			double verticalDistance = double.NaN;
			double horizontalDistance = double.NaN;
			edges = Position.None;
			bool alignedBottom = true;
			bool alignedRight = true;
			foreach (ValueTypes.ValuePair<int, dAPE> movingPoint in MovingPoints)
			{
				// Maps the shifted point into the rectangle's unit space. Distances to the 0 and 1
				// lines are then scaled back by Height or Width.
				dAPE unitPoint = rect.tFc1(movingPoint.Second + offset - rect.rFN8());
				double topDistance = (0.0 - unitPoint.Y) * rect.Height;
				if (!hasTopPoint && Math.Abs(topDistance) < threshold)
				{
					double topScore = Score(topDistance);
					if (topScore > bestVerticalScore)
					{
						bestVerticalScore = topScore;
						alignedBottom = false;
						verticalDistance = topDistance;
					}
				}
				else
				{
					// Bottom is tried only when top is flagged or out of range. Example: unit Y
					// 0.99 with Height 200 gives a distance of 2 and a score of 1/9.
					double bottomDistance = (1.0 - unitPoint.Y) * rect.Height;
					if (!hasBottomPoint && Math.Abs(bottomDistance) < threshold)
					{
						double bottomScore = Score(bottomDistance);
						if (bottomScore > bestVerticalScore)
						{
							bestVerticalScore = bottomScore;
							alignedBottom = true;
							verticalDistance = bottomDistance;
						}
					}
				}
				double leftDistance = (0.0 - unitPoint.X) * rect.Width;
				if (!hasLeftPoint && Math.Abs(leftDistance) < threshold)
				{
					double leftScore = Score(leftDistance);
					if (leftScore > bestHorizontalScore)
					{
						bestHorizontalScore = leftScore;
						alignedRight = false;
						horizontalDistance = leftDistance;
					}
				}
				else
				{
					double rightDistance = (1.0 - unitPoint.X) * rect.Width;
					if (!hasRightPoint && Math.Abs(rightDistance) < threshold)
					{
						double rightScore = Score(rightDistance);
						if (rightScore > bestHorizontalScore)
						{
							bestHorizontalScore = rightScore;
							alignedRight = true;
							horizontalDistance = rightDistance;
						}
					}
				}
			}
			score = 0.0;
			dAPE snapOffset = dAPE.Zero;
			if (bestVerticalScore > 0.0)
			{
				edges |= alignedBottom ? Position.South : Position.North;
				// The shift follows the rectangle's own side vectors, so a rotated rectangle snaps
				// along its rotated axes.
				snapOffset = snapOffset + (rect.SFN2() - rect.rFN8()) * (verticalDistance / rect.Height);
				score = bestVerticalScore;
			}
			if (bestHorizontalScore > 0.0)
			{
				edges |= alignedRight ? Position.East : Position.West;
				snapOffset = snapOffset + (rect.lFNJ() - rect.rFN8()) * (horizontalDistance / rect.Width);
				if (bestHorizontalScore > score)
				{
					score = bestHorizontalScore;
				}
			}
			return new Size2D(snapOffset.X, snapOffset.Y);
		}

		/// <summary>
		/// Returns 1/(|diff|+1)^2, so an exact match scores 1, a diff of 1 scores 0.25, and a diff
		/// of 3 scores 0.0625.
		/// </summary>
		private static double Score(double diff)
		{
			double num = Math.Abs(diff);
			num += 1.0;
			num *= num;
			return 1.0 / num;
		}

		/// <summary>
		/// Returns the shift on this axis that best aligns a moving coordinate with a stationary
		/// one, or NaN if none is within threshold.
		/// </summary>
		public double FindGuide(dAPE offset, int axis, double threshold, out GuideLine bestLine, out double bestScore)
		{
			ValueTypes.ValuePair<int, double> bestMoving = new ValueTypes.ValuePair<int, double>(-1, double.NaN);
			ValueTypes.ValuePair<int, double> bestStationary = new ValueTypes.ValuePair<int, double>(-1, double.NaN);
			int start = 0;
			bestScore = 0.0;
			double score = 0.0;
			// The sentinels are far enough from any real diff that the first candidate is never
			// skipped as a repeat.
			double lastOffset = -100000.0;
			double bestOffset = 100000.0;
			double shift;
			double crossShift;
			if (axis != 0)
			{
				shift = offset.Y;
				crossShift = offset.X;
			}
			else
			{
				shift = offset.X;
				crossShift = offset.Y;
			}
			List<ValueTypes.ValuePair<int, double>> stationary = stationaryCoordinates[axis];
			// The moving values are ascending, so start only moves forward, and stationary values
			// below the window are never checked again.
			foreach (ValueTypes.ValuePair<int, double> moving in movingCoordinates[axis])
			{
				double position = moving.Second + shift;
				double low = position - threshold;
				while (start < stationary.Count && stationary[start].Second < low)
				{
					start++;
				}
				if (start == stationary.Count)
				{
					// Every stationary value lies below the window, and later moving values are
					// larger, so nothing further can match.
					break;
				}
				double high = position + threshold;
				// The window is [position-threshold, position+threshold). Example: moving 100,
				// shift 12, threshold 5 gives [107,117). Stationary 110 (diff -2) wins over 114
				// (diff 2), because ties keep the first.
				for (int i = start; i < stationary.Count && stationary[i].Second < high; i++)
				{
					double diff = stationary[i].Second - position;
					// Skips a candidate whose diff matches the last one scored. Because score
					// resets after each candidate, each diff is scored on its own.
					if (!global::Utilities.Numerics.NumericExtensions.IsNear(diff, lastOffset, 1E-05))
					{
						score += Score(diff);
						if (score > bestScore)
						{
							bestOffset = diff;
							bestScore = score;
							bestMoving = moving;
							bestStationary = stationary[i];
						}
						score = 0.0;
						lastOffset = diff;
					}
				}
			}
			if (global::Utilities.Numerics.NumericExtensions.IsNaN(bestMoving.Second))
			{
				bestLine = GuideLine.None;
				return double.NaN;
			}
			// The line runs on the cross axis between the matched moving point (shifted) and the
			// matched stationary point, ordered low to high.
			double movingCross = eVaz.mVap.First<ValueTypes.ValuePair<int, double>>(movingCoordinates[1 - axis], (ValueTypes.ValuePair<int, double> pair) => pair.First == bestMoving.First).Second + crossShift;
			double stationaryCross = eVaz.mVap.First<ValueTypes.ValuePair<int, double>>(stationaryCoordinates[1 - axis], (ValueTypes.ValuePair<int, double> pair) => pair.First == bestStationary.First).Second;
			global::Utilities.Numerics.NumericExtensions.Order(movingCross, stationaryCross, out double lineStart, out double lineEnd);
			bestLine = new GuideLine(bestStationary.Second, lineStart, lineEnd);
			return bestOffset;
		}

		public void Draw(PAk1 canvas, GA5f sizingRect, fABu graphics, bool relativeToRect, double zoom)
		{
			// Dividing by zoom keeps the guide padding and the pen the same size on screen at any
			// zoom.
			double inverseMag = 1.0 / zoom;
			AxLinePen pen = new AxLinePen(graphics, inverseMag);
			pen.qAnw(AxDashStyle.Dash);
			dAPE guideOffset;
			dAPE edgeOffset;
			// relativeToRect chooses the offset: edges are pulled back by the rectangle location,
			// or guides are pushed out by it.
			if (relativeToRect)
			{
				guideOffset = dAPE.Zero;
				edgeOffset = sizingRect != null ? sizingRect.Location : dAPE.Zero;
			}
			else
			{
				guideOffset = sizingRect != null ? sizingRect.Location : dAPE.Zero;
				edgeOffset = dAPE.Zero;
			}
			Position position = Position.None;
			// Snapped edges are drawn only when a sizing rectangle is given.
			if (sizingRect != null)
			{
				position = snappedEdges;
			}
			GA5f rect = bounds;
			if (!HorizontalGuide.IsNone())
			{
				// Rounding is AwayFromZero, so 2.5 becomes 3, matching Start and End.
				double y = global::Utilities.Numerics.NumericExtensions.Round(HorizontalGuide.Coordinate, 0, MidpointRounding.AwayFromZero) + guideOffset.Y;
				canvas.GFgX(pen, new dAPE(HorizontalGuide.Start(inverseMag) + guideOffset.X, y), new dAPE(HorizontalGuide.End(inverseMag) + guideOffset.X, y));
			}
			if (!VerticalGuide.IsNone())
			{
				double x = global::Utilities.Numerics.NumericExtensions.Round(VerticalGuide.Coordinate, 0, MidpointRounding.AwayFromZero) + guideOffset.X;
				canvas.GFgX(pen, new dAPE(x, VerticalGuide.Start(inverseMag) + guideOffset.Y), new dAPE(x, VerticalGuide.End(inverseMag) + guideOffset.Y));
			}
			// Each of the four flag tests outlines one side of the stored bounds, not of
			// sizingRect.
			if (global::Quaratia.Platform.PlatformEnumExtensions.A16E(position))
			{
				canvas.GFgX(pen, rect.rFN8() - edgeOffset, rect.lFNJ() - edgeOffset);
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
			{
				canvas.GFgX(pen, rect.SFN2() - edgeOffset, rect.WFNp() - edgeOffset);
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.M163(position))
			{
				canvas.GFgX(pen, rect.rFN8() - edgeOffset, rect.SFN2() - edgeOffset);
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
			{
				canvas.GFgX(pen, rect.lFNJ() - edgeOffset, rect.WFNp() - edgeOffset);
			}
		}
	}
}
