/*
 * Splits a set of points into moving and stationary ones and works out how far a drag of the
 * moving points should be nudged so they line up with stationary coordinates or with the edges of
 * a sizing quad. Each constructor fills per-axis coordinate lists keyed by point index and records
 * which quad edges already hold a stationary point. GetSnapOffset runs edge snapping and per-axis
 * snapping, keeps whichever scores higher, and stores the resulting guides and snapped edges in
 * instance fields. DrawGuides reads those fields later, so it shows the outcome of the latest
 * GetSnapOffset call until Reset clears them.
 */
#nullable disable
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using exQj;
using G2e;
using Ix7j;
using nxAg;
using nxqb;
using oP8;
using pUt = global::Geometry.AffineTransform;
using SxqS;
using zxA9 = global::Strokes.StrokePen;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using YJv;
using Shared.Numerics;

namespace Resizing
{
	public class ResizePrep
	{
		/// <summary>
		/// Element 0 holds X and element 1 holds Y, each as (point index, coordinate) pairs for
		/// points that do not move; SnapAxis indexes this array by its axis argument.
		/// </summary>
		private readonly List<ValueTypes.ValuePair<int, double>>[] stationaryCoords;

		/// <summary>
		/// Same layout as stationaryCoords but for the dragged points, which are always added to
		/// both axis lists and to MovingPoints together.
		/// </summary>
		private readonly List<ValueTypes.ValuePair<int, double>>[] movingCoords;

		/// <summary>
		/// Full positions of the dragged points with their indices, read by SnapToEdges.
		/// </summary>
		public readonly List<ValueTypes.ValuePair<int, vxqL>> MovingPoints;

		private readonly IPointQuad sizingRect;

		/// <summary>
		/// These four flags mark quad edges that already carry a stationary point; SnapToEdges
		/// never snaps a moving point to a flagged edge.
		/// </summary>
		private readonly bool hasLeftPoint;

		private readonly bool hasRightPoint;

		private readonly bool hasTopPoint;

		private readonly bool hasBottomPoint;

		public Guide HorizontalGuide;

		public Guide VerticalGuide;

		/// <summary>
		/// Edges chosen by the last GetSnapOffset, drawn by DrawGuides.
		/// </summary>
		private Position snapEdges;

		/// <summary>
		/// Clearing the guides to Empty and the edges to None makes DrawGuides draw nothing.
		/// </summary>
		public void Reset()
		{
			HorizontalGuide = Guide.Empty;
			snapEdges = Position.None;
			VerticalGuide = Guide.Empty;
		}

		/// <summary>
		/// Allocates the four coordinate lists so AddMovingPoint and AddStationaryPoint can run
		/// before any sorting.
		/// </summary>
		private ResizePrep()
		{
			stationaryCoords = new List<ValueTypes.ValuePair<int, double>>[2];
			movingCoords = new List<ValueTypes.ValuePair<int, double>>[2];
			stationaryCoords[0] = new List<ValueTypes.ValuePair<int, double>>();
			stationaryCoords[1] = new List<ValueTypes.ValuePair<int, double>>();
			movingCoords[0] = new List<ValueTypes.ValuePair<int, double>>();
			movingCoords[1] = new List<ValueTypes.ValuePair<int, double>>();
			MovingPoints = new List<ValueTypes.ValuePair<int, vxqL>>();
			Reset();
			hasLeftPoint = false;
			hasRightPoint = false;
			hasTopPoint = false;
			hasBottomPoint = false;
		}

		/// <summary>
		/// A point is moving when its position in the points list is in movingIndices; that
		/// position becomes its key in all lists.
		/// </summary>
		public ResizePrep(IPointQuad rect, List<vxqL> points, List<int> movingIndices)
			: this()
		{
			sizingRect = rect;
			// Edge flags are only set when this check on the rotation passes; otherwise every edge
			// stays open to snapping.
			bool checkEdges = SxqM.KWTt(sizingRect.Rotation);
			pUt inverse = rect.RChr().Invert();
			int index = 0;
			foreach (vxqL point in points)
			{
				if (movingIndices.Contains(index))
				{
					AddMovingPoint(point, index);
				}
				else
				{
					AddStationaryPoint(point, index);
					if (checkEdges)
					{
						// Mapping through the inverted transform gives a value whose Y near 0 or 1
						// and X near 0 or 1, within 1e-5, mark a top, bottom, left or right edge.
						vxqL local = inverse * point;
						if (NumberExtensions.IsZero(local.Y, 1e-05))
						{
							hasTopPoint = true;
						}
						else if (NumberExtensions.IsOne(local.Y, 1e-05))
						{
							hasBottomPoint = true;
						}
						if (NumberExtensions.IsZero(local.X, 1e-05))
						{
							hasLeftPoint = true;
						}
						else if (NumberExtensions.IsOne(local.X, 1e-05))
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
		/// The key of each point is its order in the shape's ConnectorPoints enumeration, and a
		/// point moves when its Guid is in movingPointIds.
		/// </summary>
		public ResizePrep(oJ2 shape, IEnumerable<Guid> movingPointIds)
			: this()
		{
			bool checkEdges = SxqM.KWTt(shape.Rotation);
			int index = 0;
			foreach (KeyValuePair<Guid, ConnectorPoint> entry in shape.ConnectorPoints)
			{
				vxqL unit = entry.Value.UnitRelativeLocation;
				vxqL point = shape.ToAbsolute(unit);
				if (zgc.zT4Q<Guid>(movingPointIds, entry.Key))
				{
					AddMovingPoint(point, index);
				}
				else
				{
					AddStationaryPoint(point, index);
					if (checkEdges)
					{
						// The unit-relative location is tested directly, so no inverse transform
						// is needed here.
						if (NumberExtensions.IsZero(unit.Y, 1e-05))
						{
							hasTopPoint = true;
						}
						else if (NumberExtensions.IsOne(unit.Y, 1e-05))
						{
							hasBottomPoint = true;
						}
						if (NumberExtensions.IsZero(unit.X, 1e-05))
						{
							hasLeftPoint = true;
						}
						else if (NumberExtensions.IsOne(unit.X, 1e-05))
						{
							hasRightPoint = true;
						}
					}
				}
				index++;
			}
			SortCoordinates();
			sizingRect = shape.SizingRect;
		}

		/// <summary>
		/// Only the Width of the converted 5-by-0 size is used as the snap distance. With skipEdges
		/// the edge score is -1, so any guide score, even 0, wins and the result holds only the
		/// axis offsets.
		/// </summary>
		public UxuM GetSnapOffset(vxqL delta, vxqL origin, jx7C view, bool skipEdges = false)
		{
			UxuM threshold = dxQC.jmrm(new UxuM(5d, 0d), view);
			double width = threshold.Width;
			UxuM result = new UxuM(0d, 0d);
			UxuM edgeSnap = UxuM.Zero;
			double edgeScore;
			if (skipEdges)
			{
				snapEdges = Position.None;
				edgeScore = -1d;
			}
			else
			{
				edgeSnap = SnapToEdges(delta, width, out snapEdges, out edgeScore);
			}
			Guide horizontal;
			double horizontalScore;
			double offsetY = SnapAxis(delta, 1, width, out horizontal, out horizontalScore);
			Guide vertical;
			double verticalScore;
			double offsetX = SnapAxis(delta, 0, width, out vertical, out verticalScore);
			// Edges win only when neither axis beats their score. For example, an edge 1 unit away
			// scores 0.25 and beats a guide 2 units away that scores 1/9; the edge offset is then
			// used and both guides are cleared.
			bool useGuides = horizontalScore > edgeScore || verticalScore > edgeScore;
			if (!useGuides)
			{
				result = edgeSnap;
			}
			if (!NumberExtensions.IsNaN(offsetY) & useGuides)
			{
				result.Height = offsetY;
				// Guides are stored relative to origin, so DrawGuides can add a location back.
				HorizontalGuide = new Guide(horizontal.Offset - origin.Y, horizontal.Min - origin.X, horizontal.Max - origin.X, 10d);
			}
			else
			{
				HorizontalGuide = Guide.Empty;
			}
			if (!NumberExtensions.IsNaN(offsetX) & useGuides)
			{
				result.Width = offsetX;
				VerticalGuide = new Guide(vertical.Offset - origin.X, vertical.Min - origin.Y, vertical.Max - origin.Y, 10d);
			}
			else
			{
				VerticalGuide = Guide.Empty;
			}
			return result;
		}

		private void AddStationaryPoint(vxqL point, int index)
		{
			stationaryCoords[0].Add(new ValueTypes.ValuePair<int, double>(index, point.X));
			stationaryCoords[1].Add(new ValueTypes.ValuePair<int, double>(index, point.Y));
		}

		private void AddMovingPoint(vxqL point, int index)
		{
			movingCoords[0].Add(new ValueTypes.ValuePair<int, double>(index, point.X));
			movingCoords[1].Add(new ValueTypes.ValuePair<int, double>(index, point.Y));
			MovingPoints.Add(new ValueTypes.ValuePair<int, vxqL>(index, point));
		}

		/// <summary>
		/// When the check on the stationary X list fails, none of the four lists is reordered.
		/// </summary>
		private void SortCoordinates()
		{
			if (!zgc.PTqx<ValueTypes.ValuePair<int, double>>(stationaryCoords[0]))
			{
				return;
			}
			stationaryCoords[0] = zgc.ITqD<ValueTypes.ValuePair<int, double>>(zgc.XTqv<ValueTypes.ValuePair<int, double>, double>(stationaryCoords[0], x => x.Second));
			stationaryCoords[1] = zgc.ITqD<ValueTypes.ValuePair<int, double>>(zgc.XTqv<ValueTypes.ValuePair<int, double>, double>(stationaryCoords[1], x => x.Second));
			movingCoords[0] = zgc.ITqD<ValueTypes.ValuePair<int, double>>(zgc.XTqv<ValueTypes.ValuePair<int, double>, double>(movingCoords[0], x => x.Second));
			movingCoords[1] = zgc.ITqD<ValueTypes.ValuePair<int, double>>(zgc.XTqv<ValueTypes.ValuePair<int, double>, double>(movingCoords[1], x => x.Second));
		}

		/// <summary>
		/// The distances found are converted back into a vector along the quad's sides, so a
		/// rotated quad still gets an offset in absolute coordinates.
		/// </summary>
		public UxuM SnapToEdges(vxqL delta, double threshold, out Position edges, out double score)
		{
			IPointQuad rect = sizingRect;
			double bestYScore = 0d;
			double bestXScore = 0d;
			double offsetY = double.NaN;
			double offsetX = double.NaN;
			edges = Position.None;
			bool bottom = true;
			bool right = true;
			foreach (ValueTypes.ValuePair<int, vxqL> point in MovingPoints)
			{
				// The moved position is taken relative to wChI and passed through PChB; scaling
				// its components by Height and Width gives signed distances to the top and left
				// edges.
				vxqL unit = rect.PChB(point.Second + delta - rect.wChI());
				double toTop = -unit.Y * rect.Height;
				if (!hasTopPoint && System.Math.Abs(toTop) < threshold)
				{
					double topScore = Score(toTop);
					if (topScore > bestYScore)
					{
						bestYScore = topScore;
						bottom = false;
						offsetY = toTop;
					}
				}
				else
				{
					// Bottom is only tried when top is blocked by a stationary point or lies
					// outside the threshold, so a point near the top never snaps to the bottom.
					double toBottom = (1d - unit.Y) * rect.Height;
					if (!hasBottomPoint && System.Math.Abs(toBottom) < threshold)
					{
						double bottomScore = Score(toBottom);
						if (bottomScore > bestYScore)
						{
							bestYScore = bottomScore;
							bottom = true;
							offsetY = toBottom;
						}
					}
				}
				double toLeft = -unit.X * rect.Width;
				if (!hasLeftPoint && System.Math.Abs(toLeft) < threshold)
				{
					double leftScore = Score(toLeft);
					if (leftScore > bestXScore)
					{
						bestXScore = leftScore;
						right = false;
						offsetX = toLeft;
					}
				}
				else
				{
					double toRight = (1d - unit.X) * rect.Width;
					if (!hasRightPoint && System.Math.Abs(toRight) < threshold)
					{
						double rightScore = Score(toRight);
						if (rightScore > bestXScore)
						{
							bestXScore = rightScore;
							right = true;
							offsetX = toRight;
						}
					}
				}
			}
			score = 0d;
			vxqL offset = vxqL.Zero;
			if (bestYScore > 0d)
			{
				edges |= bottom ? Position.Bottom : Position.Top;
				// offsetY divided by Height scales the LChf minus wChI side vector, so the result
				// follows that side even when the quad is rotated.
				offset = offset + (rect.LChf() - rect.wChI()) * (offsetY / rect.Height);
				score = bestYScore;
			}
			if (bestXScore > 0d)
			{
				edges |= right ? Position.Right : Position.Left;
				offset = offset + (rect.dCh9() - rect.wChI()) * (offsetX / rect.Width);
				// The reported score is the larger of the two axis scores.
				if (bestXScore > score)
				{
					score = bestXScore;
				}
			}
			return new UxuM(offset.X, offset.Y);
		}

		/// <summary>
		/// Scores fall quickly with distance: 0 gives 1, 1 gives 0.25, 3 gives 1/16.
		/// </summary>
		private static double Score(double diff)
		{
			double num = System.Math.Abs(diff) + 1d;
			num *= num;
			return 1d / num;
		}

		/// <summary>
		/// Returns the shift along the axis that puts a moving coordinate on a stationary one, or
		/// NaN with an Empty guide when none is within threshold.
		/// </summary>
		public double SnapAxis(vxqL delta, int axis, double threshold, out Guide guide, out double score)
		{
			int start = 0;
			score = 0d;
			double groupScore = 0d;
			// A sentinel far from any real offset, so the first candidate is never skipped as a
			// repeat.
			double lastOffset = -100000d;
			double bestOffset = 100000d;
			ValueTypes.ValuePair<int, double> bestMoving = new ValueTypes.ValuePair<int, double>(-1, double.NaN);
			ValueTypes.ValuePair<int, double> bestStationary = new ValueTypes.ValuePair<int, double>(-1, double.NaN);
			double along;
			double across;
			if (axis == 0)
			{
				along = delta.X;
				across = delta.Y;
			}
			else
			{
				along = delta.Y;
				across = delta.X;
			}
			// The sweep moves start forward and never back, so it relies on both lists being
			// ascending by coordinate. For example, a moving X of 100 with delta.X 3 gives window
			// [98,108); a stationary X of 104 gives offset 1 and score 0.25.
			foreach (ValueTypes.ValuePair<int, double> moving in movingCoords[axis])
			{
				double position = moving.Second + along;
				double low = position - threshold;
				while (start < stationaryCoords[axis].Count && stationaryCoords[axis][start].Second < low)
				{
					start++;
				}
				// Once all stationary values are below the window, later moving values cannot
				// match and the loop stops.
				if (start == stationaryCoords[axis].Count)
				{
					break;
				}
				double high = position + threshold;
				for (int index = start; index < stationaryCoords[axis].Count && stationaryCoords[axis][index].Second < high; index++)
				{
					double offset = stationaryCoords[axis][index].Second - position;
					// A candidate whose offset is within 1e-5 of the previous one is skipped.
					if (NumberExtensions.IsNear(offset, lastOffset, 1e-05))
					{
						continue;
					}
					groupScore += Score(offset);
					if (groupScore > score)
					{
						bestOffset = offset;
						score = groupScore;
						bestMoving = moving;
						bestStationary = stationaryCoords[axis][index];
					}
					// groupScore is reset after each candidate, so each comparison uses that
					// candidate's own Score.
					groupScore = 0d;
					lastOffset = offset;
				}
			}
			if (NumberExtensions.IsNaN(bestMoving.Second))
			{
				guide = Guide.Empty;
				return double.NaN;
			}
			// The lookup uses the index kept in both axis lists. The guide spans from the moved
			// point to the matched stationary point along the other axis.
			ValueTypes.ValuePair<int, double> movingCross = zgc.First<ValueTypes.ValuePair<int, double>>(movingCoords[1 - axis], pair => pair.First == bestMoving.First);
			double crossStart = movingCross.Second + across;
			ValueTypes.ValuePair<int, double> stationaryCross = zgc.First<ValueTypes.ValuePair<int, double>>(stationaryCoords[1 - axis], pair => pair.First == bestStationary.First);
			double crossEnd = stationaryCross.Second;
			double min;
			double max;
			NumberExtensions.Order(crossStart, crossEnd, out min, out max);
			guide = new Guide(bestStationary.Second, min, max, 10d);
			return bestOffset;
		}

		/// <summary>
		/// Pen width is 1/zoom, so lines keep a constant on-screen thickness.
		/// </summary>
		public void DrawGuides(jx7C graphics, IPointQuad target, NxAU color, bool offsetEdges, double zoom)
		{
			double inverseMag = 1d / zoom;
			zxA9 pen = new zxA9(color, inverseMag);
			pen.jmNj(AxDashStyle.Dash);
			vxqL guideOffset;
			vxqL edgeOffset;
			// offsetEdges decides whether the target location is added to the guides or subtracted
			// from the edge lines.
			if (offsetEdges)
			{
				guideOffset = vxqL.Zero;
				edgeOffset = target == null ? vxqL.Zero : target.Location;
			}
			else
			{
				guideOffset = target == null ? vxqL.Zero : target.Location;
				edgeOffset = vxqL.Zero;
			}
			// With no target, no edge lines are drawn, but guides still are.
			Position edges = target != null ? snapEdges : Position.None;
			IPointQuad rect = sizingRect;
			if (!HorizontalGuide.IsEmpty())
			{
				double y = NumberExtensions.Round(HorizontalGuide.Offset, 0, MidpointRounding.AwayFromZero) + guideOffset.Y;
				graphics.oCyy(pen, new vxqL(HorizontalGuide.Start(inverseMag) + guideOffset.X, y), new vxqL(HorizontalGuide.End(inverseMag) + guideOffset.X, y));
			}
			if (!VerticalGuide.IsEmpty())
			{
				double x = NumberExtensions.Round(VerticalGuide.Offset, 0, MidpointRounding.AwayFromZero) + guideOffset.X;
				graphics.oCyy(pen, new vxqL(x, VerticalGuide.Start(inverseMag) + guideOffset.Y), new vxqL(x, VerticalGuide.End(inverseMag) + guideOffset.Y));
			}
			// Each set edge flag draws one side between two corners of the sizing quad.
			if (a2K.Rvx6(edges))
			{
				graphics.oCyy(pen, rect.wChI() - edgeOffset, rect.dCh9() - edgeOffset);
			}
			if (a2K.HvxA(edges))
			{
				graphics.oCyy(pen, rect.LChf() - edgeOffset, rect.QChL() - edgeOffset);
			}
			if (a2K.HvxU(edges))
			{
				graphics.oCyy(pen, rect.wChI() - edgeOffset, rect.LChf() - edgeOffset);
			}
			if (a2K.ivxp(edges))
			{
				graphics.oCyy(pen, rect.dCh9() - edgeOffset, rect.QChL() - edgeOffset);
			}
		}

		/// <summary>
		/// A line at a fixed Offset on one axis, spanning Min to Max on the other. A NaN Offset
		/// marks it empty.
		/// </summary>
		public struct Guide
		{
			public readonly double Offset;

			public double Min;

			public double Max;

			private readonly double padding;

			public static readonly Guide Empty;

			public Guide(double offset, double min, double max, double padding = 10d)
			{
				Offset = offset;
				Min = min;
				Max = max;
				this.padding = padding;
			}

			/// <summary>
			/// Only widens the span, never narrows it.
			/// </summary>
			public void Expand(double x0, double x1)
			{
				if (x0 < Min)
				{
					Min = x0;
				}
				if (x1 > Max)
				{
					Max = x1;
				}
			}

			/// <summary>
			/// Padding shrinks with zoom. For example, Min 50, padding 10 and zoom 2 give 50 - 5 =
			/// 45 after rounding.
			/// </summary>
			public double Start(double inverseMag)
			{
				return NumberExtensions.Round(Min - padding * inverseMag, 0, MidpointRounding.AwayFromZero);
			}

			public double End(double inverseMag)
			{
				return NumberExtensions.Round(Max + padding * inverseMag, 0, MidpointRounding.AwayFromZero);
			}

			public bool IsEmpty()
			{
				return NumberExtensions.IsNaN(Offset);
			}

			static Guide()
			{
				Empty = new Guide(double.NaN, double.NaN, double.NaN, 10d);
			}
		}
	}
}
