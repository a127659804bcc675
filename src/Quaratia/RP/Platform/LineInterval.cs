/*
 * Describes stretches of a dashed or dotted line as positions along the segments of a LineUnit,
 * each position being a segment index plus a ratio from 0 to 1 within that segment. CreateFrom
 * walks the repeating values of a RawIntervals pattern along the segments and keeps the dash and
 * dot intervals, and the sub-segment, offset and dot helpers turn an interval's positions into
 * geometry. CollectOutlines strings the geometry of consecutive units into closed outlines,
 * carrying a dash that reaches the end of one unit into the next. Merge, Intersects, Union and
 * IsBefore compare (index, ratio) pairs with a small tolerance, treating the end of the last
 * segment and the start of the first as touching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Common.Geometry;
using Quaratia.Platform.Drawing;
using DoubleUtil = global::Quaratia.Platform.MathUtil;

namespace Quaratia.RP.Platform
{
	/// <summary>
	/// Represents an interval of a line from a start to an end.
	/// </summary>
	internal partial class LineInterval
	{
		/// <summary>
		/// Ratios closer than this count as equal, so 0.99999 passes IsOne and two ends 0.000005
		/// apart are adjacent rather than ordered.
		/// </summary>
		private const double Tolerance = 1E-5;

		/// <summary>
		/// Index into the unit's Segments where the interval starts; StartRatioInFirstUnit is the
		/// fraction of that segment already behind the start.
		/// </summary>
		internal int FirstUnitIndex;
		/// <summary>
		/// Index of the segment holding the end; EndRatioInLastUnit is the fraction of that segment
		/// covered up to the end.
		/// </summary>
		internal int LastUnitIndex;
		/// <summary>
		/// Segment index holding the dot centre, or -1 when the dot position was not reached on the
		/// line; CreateFrom keeps a dot interval only when this is 0 or more.
		/// </summary>
		private int closedIndex;
		internal double StartRatioInFirstUnit;
		internal double ClosedRatio;
		internal double EndRatioInLastUnit;
		internal Vector2D StartPoint;
		internal Vector2D EndPoint;

		/// <summary>
		/// The unit whose Segments and ReversedSegments the indexes refer to.
		/// </summary>
		private LineUnit UnitWithoutArrow { get; set; }

		private Quaratia.Platform.Drawing.IntervalType drawingType;

		/// <summary>
		/// Highest segment index, used when an end at the last segment must touch a start at
		/// segment 0.
		/// </summary>
		internal int MaxUnitIndex;

		/// <summary>
		/// Splits the line into the intervals of the pattern and returns those that are drawn.
		/// </summary>
		/// <param name="unitWithoutArrow">Expected to be without start and end arrows</param>
		/// <param name="rawIntervals">Expected to be without start and end arrows</param>
		/// <returns></returns>
		internal static List<LineInterval> CreateFrom(LineUnit unitWithoutArrow, RawIntervals rawIntervals)
		{
			// Only dashes and located dots are collected; other pattern values just advance the
			// position.
			var visibleIntervals = new List<LineInterval>();
			var line = unitWithoutArrow;
			int unitIndex = 0;
			double startRatio = 0;
			bool isFirst = true;

			while (unitIndex < line.Segments.Length)
			{
				// Only the first pass honours FirstIndex and FirstOffset, so the pattern resumes
				// where the previous unit stopped; later passes restart at value 0 with full
				// lengths.
				int firstValueIndex = isFirst ? rawIntervals.FirstIndex : 0;
				for (int valueIndex = firstValueIndex; valueIndex < rawIntervals.Values.Length; ++valueIndex)
				{
					double length = isFirst
						? rawIntervals.Values[valueIndex].First - rawIntervals.FirstOffset
						: rawIntervals.Values[valueIndex].First;
					// Midpoint of the pattern value, shifted back by the part already used: value
					// 6 with offset 2 gives length 4 and dot at 4 - 3 = 1.
					double dotPosition = length - rawIntervals.Values[valueIndex].First / 2.0;
					double remaining;
					LineInterval interval = CreateIntervalInHalfLine(unitIndex, startRatio, length, line.Segments, dotPosition, out remaining);

					interval.drawingType = rawIntervals.Values[valueIndex].GetIntervalType();
					if (interval.drawingType == IntervalType.Dash)
						visibleIntervals.Add(interval);
					if (interval.drawingType == IntervalType.Dot && interval.closedIndex >= 0)
						visibleIntervals.Add(interval);
					// The line ran out before this value was used up, so the value is shortened to
					// First minus the unconsumed length on rawIntervals and the walk stops here.
					if (remaining > 0)
					{
						rawIntervals.ChangeInterval(valueIndex, true, rawIntervals.Values[valueIndex].First - remaining);
						return visibleIntervals;
					}

					// The next value starts exactly where this one ended, possibly inside the same
					// segment.
					unitIndex = interval.LastUnitIndex;
					startRatio = interval.EndRatioInLastUnit;
					isFirst = false;
				}
			}
			return visibleIntervals;
		}

		/// <summary>
		/// Walks the segments from startRatio, using up length, and notes where dotPosition falls;
		/// on return, remaining is 0 if the interval ended on the line and otherwise the length
		/// left over.
		/// </summary>
		private static LineInterval CreateIntervalInHalfLine(int startUnitIndex, double startRatio, double length, LineUnitSegment[] segments, double dotPosition, out double remaining)
		{
			remaining = length;
			double dotRemaining = dotPosition;
			int dotIndex = -1;
			double dotRatio = 0;
			bool lookForDot = dotPosition > 0;
			double ratio = startRatio;

			for (int unitIndex = startUnitIndex; unitIndex < segments.Length; ++unitIndex)
			{
				double segmentLength = segments[unitIndex].Shape.Length();
				// Length still ahead in this segment; only the first segment visited starts part
				// way, since ratio is reset to 0 afterwards.
				double rest = segmentLength * (1 - ratio);

				// Strictly greater, so a dot landing exactly on a segment end is placed at the
				// start of the next segment instead.
				if (lookForDot && rest > dotRemaining)
				{
					dotIndex = unitIndex;
					// Segment 10 long, startRatio 0.2 (rest 8), dot 2.5 ahead: (10 - 8 + 2.5) / 10
					// = 0.45.
					dotRatio = (segmentLength - rest + dotRemaining) / segmentLength;
					lookForDot = false;
				}

				// With length 5 in that segment, endRatio = (8 - 5) / 10 = 0.3, stored as 1 - 0.3
				// = 0.7, i.e. 7 units from the segment start. An exact fit falls through and ends
				// at ratio 0 of the next segment.
				if (rest > remaining)
				{
					// result ends on this line segment
					double endRatio = (rest - remaining) / segmentLength;
					remaining = 0;
					return new LineInterval
					{
						FirstUnitIndex = startUnitIndex,
						StartRatioInFirstUnit = startRatio,
						closedIndex = dotIndex,
						ClosedRatio = dotRatio,
						LastUnitIndex = unitIndex,
						EndRatioInLastUnit = 1 - endRatio,
						UnitWithoutArrow = segments[unitIndex].Shape.Parent,
					};
				}

				ratio = 0;
				remaining -= rest;
				dotRemaining -= rest;
			}

			// Segments exhausted: the interval is cut at the end of the last segment and remaining
			// keeps the leftover length.
			return new LineInterval
			{
				FirstUnitIndex = startUnitIndex,
				StartRatioInFirstUnit = startRatio,
				closedIndex = dotIndex,
				ClosedRatio = dotRatio,
				LastUnitIndex = segments.Length - 1,
				EndRatioInLastUnit = 1,
				UnitWithoutArrow = segments[0].Shape.Parent,
			};
		}

		/// <summary>
		/// Mirrors the interval onto the same unit walked backwards: index i becomes count - 1 - i
		/// and ratio r becomes 1 - r, with start and end swapped. With 4 segments, (0, 0.2)-(2,
		/// 0.5) becomes (1, 0.5)-(3, 0.8).
		/// </summary>
		internal LineInterval Flipped()
		{
			int count = UnitWithoutArrow.Segments.Length;
			var result = new LineInterval
			{
				FirstUnitIndex = count - 1 - LastUnitIndex,
				StartRatioInFirstUnit = 1 - EndRatioInLastUnit,
				LastUnitIndex = count - 1 - FirstUnitIndex,
				EndRatioInLastUnit = 1 - StartRatioInFirstUnit,
				EndPoint = StartPoint,
				StartPoint = EndPoint,
				closedIndex = count - 1 - closedIndex,
				ClosedRatio = 1 - ClosedRatio,
				UnitWithoutArrow = UnitWithoutArrow,
				drawingType = drawingType,
				MaxUnitIndex = MaxUnitIndex,
			};
			return result;
		}

		/// <summary>
		/// Builds the pair [forwards, backwards] consumed by AddOutline and JoinOutlines. Returns
		/// two empty lists for a zero-length interval or when no covered segment has an offset
		/// segment or defined offset point at offsetIndex.
		/// </summary>
		private List<Segment>[] GetOffsetSegments(int offsetIndex = 0)
		{
			var empty = new[] { new List<Segment>(), new List<Segment>() };
			int count = UnitWithoutArrow.ReversedSegments.Length;
			int length = 1 + LastUnitIndex - FirstUnitIndex;

			if (LastUnitIndex == FirstUnitIndex && DoubleUtil.AreClose(StartRatioInFirstUnit, EndRatioInLastUnit, Tolerance))
				return empty;

			LineUnitSegment[] segments = GetReversedSegments();
			// Each sub-segment's shape is reversed again, giving the centre path of the interval
			// in line order.
			List<Segment> backwards = segments.Select(segment => (Segment)segment.Shape.Reversed()).ToList();

			int index = length - 1;
			// Finds the last covered segment with usable offset data; that point starts the offset
			// side.
			while (index >= 0 && segments[index].OffsetSegments[offsetIndex] == null && segments[index].OffsetPoints[offsetIndex].IsUndefined())
				index--;
			if (index < 0)
				return empty;

			Vector2D current = segments[index].OffsetSegments[offsetIndex] != null
				? segments[index].OffsetSegments[offsetIndex].Start
				: segments[index].OffsetPoints[offsetIndex];

			var next = (LineUnit)UnitWithoutArrow.GetNext();
			// When the interval reaches the very end of the unit, the centre path is extended to
			// the next unit's offset start point so the outline meets it.
			if (LastUnitIndex == count - 1 && DoubleUtil.IsOne(EndRatioInLastUnit, Tolerance) && !next.StartPoints[offsetIndex].IsUndefined())
				backwards.Add(new LineSegment(segments[length - 1].Shape.Start, next.StartPoints[offsetIndex]));

			bool joinStart = FirstUnitIndex == 0 && DoubleUtil.IsZero(StartRatioInFirstUnit, Tolerance);
			List<Segment> forwards = CollectOffsetSegments(offsetIndex, index, segments, ref current, joinStart);
			// A single zero-length segment keeps forwards non-empty, so callers can still read its
			// first start and last end.
			if (!forwards.Any())
				forwards.Add(new LineSegment(current, current));

			return new[] { forwards, backwards };
		}

		/// <summary>
		/// Walks from lastIndex down to 0, appending each offset segment and its join and moving
		/// current to the end of whatever was added last; segments without an offset segment add
		/// nothing.
		/// </summary>
		private List<Segment> CollectOffsetSegments(int offsetIndex, int lastIndex, LineUnitSegment[] segments, ref Vector2D current, bool joinStart)
		{
			var result = new List<Segment>();
			for (int i = lastIndex; i >= 0; --i)
			{
				if (segments[i].OffsetSegments[offsetIndex] != null)
				{
					result.Add(segments[i].OffsetSegments[offsetIndex]);
					current = segments[i].OffsetSegments[offsetIndex].End;
					if (segments[i].OffsetJoins[offsetIndex] != null)
					{
						result.Add(segments[i].OffsetJoins[offsetIndex]);
						current = segments[i].OffsetJoins[offsetIndex].End;
					}
				}
			}

			Vector2D startPoint = UnitWithoutArrow.StartPoints[offsetIndex];
			// Only when the interval starts at the unit's beginning is the offset path bridged to
			// the unit's start point at this offset.
			if (joinStart && !startPoint.IsUndefined())
			{
				result.Add(new LineSegment(current, startPoint));
				current = UnitWithoutArrow.StartPoints[offsetIndex];
			}
			return result;
		}

		/// <summary>
		/// Builds a circle at the dot position; the dot lies on a reversed segment, so the index is
		/// mirrored and the ratio taken as 1 - ClosedRatio.
		/// </summary>
		private List<Segment> GetDotSegments(bool onCenterLine)
		{
			LineUnitSegment segment = UnitWithoutArrow.ReversedSegments[UnitWithoutArrow.ReversedSegments.Length - closedIndex - 1];
			double ratio = 1 - ClosedRatio;
			// On the centre line the radius is the full first width; otherwise half of it, e.g.
			// width 4 gives radius 4 or 2.
			double radius = onCenterLine ? segment.Widths[0] : segment.Widths[0] / 2.0;

			Vector2D center;
			if (onCenterLine)
			{
				center = segment.Shape.PointAt(ratio);
			}
			else
			{
				Vector2D point = segment.Shape.PointAt(ratio);
				Vector2D normal = segment.Shape.TangentAt(ratio).Perpendicular(!segment.IsReversed);
				// The perpendicular is scaled to length radius, so the off-centre circle touches
				// the centre line; which side depends on IsReversed.
				center = point + normal * (radius / normal.Length());
			}
			return ShapeBuilder.Circle(center, radius, false);
		}

		/// <summary>
		/// Collects the offset path for forward-ordered segments, skipping the first skip entries;
		/// current starts at segments[skip] and comes back as the last point reached.
		/// </summary>
		private List<Segment> CollectForwardSegments(int offsetIndex, LineUnitSegment[] segments, int skip, bool joinPrevious, bool joinNext, out Vector2D current)
		{
			var result = new List<Segment>();
			current = segments[skip].OffsetSegments[offsetIndex] != null
				? segments[skip].OffsetSegments[offsetIndex].Start
				: segments[skip].OffsetPoints[offsetIndex];

			var previous = (LineUnit)UnitWithoutArrow.GetPrevious();
			// Bridges from the previous unit's offset end point when joining and that point is
			// defined.
			if (joinPrevious && !previous.EndPoints[offsetIndex].IsUndefined())
				result.Add(new LineSegment(previous.EndPoints[offsetIndex], current));

			bool isFirst = true;
			foreach (LineUnitSegment segment in segments)
			{
				if (skip > 0)
				{
					skip--;
				}
				else if (segment.OffsetSegments[offsetIndex] != null)
				{
					if (isFirst)
					{
						// Connects the starting point to the first offset segment after the
						// skipped ones; this may be zero length.
						result.Add(new LineSegment(current, segment.OffsetSegments[offsetIndex].Start));
						isFirst = false;
					}
					result.Add(segment.OffsetSegments[offsetIndex]);
					current = segment.OffsetSegments[offsetIndex].End;
					if (segment.OffsetJoins[offsetIndex] != null)
					{
						result.Add(segment.OffsetJoins[offsetIndex]);
						current = segment.OffsetJoins[offsetIndex].End;
					}
				}
			}

			// When joining onward, the path goes to this unit's end point, then to the next unit's
			// start point only if that unit is joined.
			if (joinNext)
			{
				Vector2D point = UnitWithoutArrow.EndPoints[offsetIndex];
				if (!point.IsUndefined())
				{
					result.Add(new LineSegment(current, point));
					current = point;
				}
				var next = (LineUnit)UnitWithoutArrow.GetNext();
				point = next.StartPoints[offsetIndex];
				if (!point.IsUndefined() && next.IsJoined)
				{
					result.Add(new LineSegment(current, point));
					current = point;
				}
			}
			return result;
		}

		/// <summary>
		/// Cuts the covered part out of Segments: indexes 1 to 3 with ratios 0.3 and 0.6 give [seg1
		/// from 0.3 to 1, seg2, seg3 from 0 to 0.6]; one segment gives a single cut from start to
		/// end ratio.
		/// </summary>
		private LineUnitSegment[] GetForwardSegments()
		{
			int count = 1 + LastUnitIndex - FirstUnitIndex;
			if (LastUnitIndex == FirstUnitIndex)
			{
				LineUnitSegment segment = UnitWithoutArrow.Segments[FirstUnitIndex];
				return new[] { segment.SubSegment(StartRatioInFirstUnit, EndRatioInLastUnit) };
			}

			var result = new LineUnitSegment[count];
			result[0] = UnitWithoutArrow.Segments[FirstUnitIndex].SubSegment(StartRatioInFirstUnit, 1);
			result[count - 1] = UnitWithoutArrow.Segments[LastUnitIndex].SubSegment(0, EndRatioInLastUnit);
			for (int i = 1; i < count - 1; ++i)
				result[i] = UnitWithoutArrow.Segments[i + FirstUnitIndex];
			return result;
		}

		/// <summary>
		/// Same cut from ReversedSegments, where forward index i is total - i - 1 and ratio r is 1
		/// - r; with 5 segments, index 1 from 0.3 becomes ReversedSegments[3] from 0 to 0.7.
		/// Entries stay in forward index order.
		/// </summary>
		private LineUnitSegment[] GetReversedSegments()
		{
			int total = UnitWithoutArrow.ReversedSegments.Length;
			int count = 1 + LastUnitIndex - FirstUnitIndex;
			if (LastUnitIndex == FirstUnitIndex)
			{
				LineUnitSegment segment = UnitWithoutArrow.ReversedSegments[total - FirstUnitIndex - 1];
				return new[] { segment.SubSegment(1 - EndRatioInLastUnit, 1 - StartRatioInFirstUnit) };
			}

			var result = new LineUnitSegment[count];
			result[0] = UnitWithoutArrow.ReversedSegments[total - FirstUnitIndex - 1].SubSegment(0, 1 - StartRatioInFirstUnit);
			result[count - 1] = UnitWithoutArrow.ReversedSegments[total - LastUnitIndex - 1].SubSegment(1 - EndRatioInLastUnit, 1);
			for (int i = 1; i < count - 1; ++i)
				result[i] = UnitWithoutArrow.ReversedSegments[total - FirstUnitIndex - 1 - i];
			return result;
		}

		/// <summary>
		/// Replaces the path by straight lines through the rounded start of each segment longer
		/// than 0.0001, ending at the rounded end of the last segment in the list; curves become
		/// chords.
		/// </summary>
		private static List<Segment> RoundSegments(List<Segment> segments, Func<Vector2D, Vector2D> round)
		{
			List<Vector2D> points = segments
				.Where(segment => !segment.IsDegenerate(0.0001))
				.Select(segment => round(segment.Start))
				.ToList();
			if (!points.Any())
				return new List<Segment>();

			Vector2D previous = points.First();
			var result = new List<Segment>();
			foreach (Vector2D point in points.Skip(1))
			{
				result.Add(new LineSegment(previous, point));
				previous = point;
			}
			result.Add(new LineSegment(previous, round(segments.Last().End)));
			return result;
		}

		/// <summary>
		/// Rounds X down and keeps Y, e.g. (3.7, 2.2) to (3, 2.2).
		/// </summary>
		private static Vector2D FloorX(Vector2D point)
		{
			return new Vector2D(Math.Floor(point.X), point.Y);
		}

		private static Vector2D FloorY(Vector2D point)
		{
			return new Vector2D(point.X, Math.Floor(point.Y));
		}

		/// <summary>
		/// Units are taken in order: an interval that reaches the end of one unit is held in
		/// pending and joined to the interval starting at the next unit's beginning; intervals
		/// touching neither end are outlined at once.
		/// </summary>
		internal static void CollectOutlines(IEnumerable<LineUnit> units, List<List<Segment>> outlines, bool useCenterSegments)
		{
			bool carrying = false;
			List<Segment>[] pending = { new List<Segment>(), new List<Segment>() };
			Func<LineInterval, List<Segment>[]> getSegments;
			if (useCenterSegments)
				getSegments = interval => interval.GetCenterSegments(0);
			else
				getSegments = interval => interval.GetOffsetSegments(0);

			foreach (LineUnit unit in units)
			{
				LineInterval first = null;
				LineInterval last = null;
				foreach (LineInterval interval in unit.Intervals)
				{
					// first and last are intervals touching the unit's start and end; one interval
					// covering the whole unit is both.
					if (interval.FirstUnitIndex == 0 && DoubleUtil.IsZero(interval.StartRatioInFirstUnit, Tolerance))
						first = interval;
					if (interval.LastUnitIndex == unit.Segments.Length - 1 && DoubleUtil.IsOne(interval.EndRatioInLastUnit, Tolerance))
						last = interval;
					if (first != interval && last != interval)
						AddOutline(outlines, getSegments(interval));
				}

				if (carrying)
				{
					// With no interval at this unit's start, the carried chain is used unchanged.
					IList<List<Segment>> merged = first != null ? JoinOutlines(getSegments(first), pending) : pending;
					if (last != null)
					{
						// A whole-unit interval extends the chain, which keeps being carried.
						if (last == first)
						{
							pending = merged.ToArray();
						}
						else
						{
							AddOutline(outlines, merged);
							pending = getSegments(last);
						}
					}
					else
					{
						carrying = false;
						AddOutline(outlines, merged);
					}
				}
				else if (last != null)
				{
					// Starts a chain; an interval at the unit start that is separate from the end
					// one is outlined on its own.
					carrying = true;
					pending = getSegments(last);
					if (first != null && first != last)
						AddOutline(outlines, getSegments(first));
				}
				else if (first != null)
				{
					AddOutline(outlines, getSegments(first));
				}
			}

			// Flushes pending after the last unit, so a chain reaching the end of the final unit
			// still gets an outline.
			if (!IsEmpty(pending))
				AddOutline(outlines, pending);
		}

		/// <summary>
		/// Closes the pair into one loop: forwards, a line to the backwards start, backwards, then
		/// a line back to the forwards start; a collapsed forwards side contributes only the two
		/// connecting lines.
		/// </summary>
		private static void AddOutline(List<List<Segment>> outlines, IList<List<Segment>> forwardsBackwards)
		{
			if (IsEmpty(forwardsBackwards))
				return;

			List<Segment> forwards = forwardsBackwards[0];
			List<Segment> backwards = forwardsBackwards[1];
			Vector2D forwardsEnd = forwards.Last().End;
			Vector2D backwardsStart = backwards.First().Start;
			Vector2D backwardsEnd = backwards.Last().End;
			Vector2D forwardsStart = forwards.First().Start;

			List<Segment> outline = !IsCollapsed(forwards) ? new List<Segment>(forwards) : new List<Segment>();
			outline.Add(new LineSegment(forwardsEnd, backwardsStart));
			outline.AddRange(backwards);
			outline.Add(new LineSegment(backwardsEnd, forwardsStart));
			if (outline.Any())
				outlines.Add(outline);
		}

		/// <summary>
		/// Concatenates two pairs end to start: forwards is first then second, backwards is second
		/// then first, each bridged by a line only where the points differ exactly, so AddOutline
		/// still closes a single loop.
		/// </summary>
		private static IList<List<Segment>> JoinOutlines(IList<List<Segment>> first, IList<List<Segment>> second)
		{
			if (IsEmpty(first))
				return second;
			if (IsEmpty(second))
				return first;

			List<Segment> firstForwards = first[0];
			List<Segment> secondForwards = second[0];
			Vector2D firstForwardsEnd = firstForwards.Last().End;
			Vector2D firstBackwardsStart = first[1].First().Start;
			Vector2D secondBackwardsEnd = second[1].Last().End;
			Vector2D secondForwardsStart = secondForwards.First().Start;

			List<Segment> forwards = !IsCollapsed(firstForwards) ? new List<Segment>(firstForwards) : new List<Segment>();
			if (firstForwardsEnd != secondForwardsStart)
				forwards.Add(new LineSegment(firstForwardsEnd, secondForwardsStart));
			if (!IsCollapsed(secondForwards))
				forwards.AddRange(secondForwards);

			var backwards = new List<Segment>(second[1]);
			if (secondBackwardsEnd != firstBackwardsStart)
				backwards.Add(new LineSegment(secondBackwardsEnd, firstBackwardsStart));
			backwards.AddRange(first[1]);

			return new[] { forwards, backwards };
		}

		private static bool IsCollapsed(List<Segment> segments)
		{
			// True for an empty list too, since All holds vacuously.
			return segments.All(segment => segment.Start == segment.End);
		}

		/// <summary>
		/// A pair is empty unless both of its lists have at least one segment.
		/// </summary>
		private static bool IsEmpty(IList<List<Segment>> forwardsBackwards)
		{
			if (forwardsBackwards[0].Any())
				return !forwardsBackwards[1].Any();
			return true;
		}

		/// <summary>
		/// Returns one interval covering both, or null if they neither touch nor overlap; the
		/// result sets only the position fields, others keep their defaults.
		/// </summary>
		internal LineInterval Merge(LineInterval other)
		{
			bool endTouchesOther = AreAdjacent(LastUnitIndex, EndRatioInLastUnit, other.FirstUnitIndex, other.StartRatioInFirstUnit);
			bool otherEndTouches = AreAdjacent(other.LastUnitIndex, other.EndRatioInLastUnit, FirstUnitIndex, StartRatioInFirstUnit);

			// Touching at both ends means together they close around the whole line.
			if (endTouchesOther & otherEndTouches)
				return CreateWhole();

			if (endTouchesOther)
			{
				return new LineInterval
				{
					FirstUnitIndex = FirstUnitIndex,
					StartRatioInFirstUnit = StartRatioInFirstUnit,
					StartPoint = StartPoint,
					LastUnitIndex = other.LastUnitIndex,
					EndRatioInLastUnit = other.EndRatioInLastUnit,
					EndPoint = other.EndPoint,
				};
			}

			if (otherEndTouches)
			{
				return new LineInterval
				{
					FirstUnitIndex = other.FirstUnitIndex,
					StartRatioInFirstUnit = other.StartRatioInFirstUnit,
					StartPoint = other.StartPoint,
					LastUnitIndex = LastUnitIndex,
					EndRatioInLastUnit = EndRatioInLastUnit,
					EndPoint = EndPoint,
				};
			}

			bool containsOtherStart = ContainsStartOf(other);
			bool containsOtherEnd = ContainsEndOf(other);
			bool startInOther = other.ContainsStartOf(this);
			bool endInOther = other.ContainsStartOf(this);

			if (!containsOtherStart && !containsOtherEnd && !startInOther && !endInOther)
				return null;

			if (containsOtherStart & containsOtherEnd & startInOther & endInOther)
				return CreateWhole();

			return new LineInterval
			{
				FirstUnitIndex = startInOther ? other.FirstUnitIndex : FirstUnitIndex,
				StartRatioInFirstUnit = startInOther ? other.StartRatioInFirstUnit : StartRatioInFirstUnit,
				LastUnitIndex = endInOther ? other.LastUnitIndex : LastUnitIndex,
				EndRatioInLastUnit = endInOther ? other.EndRatioInLastUnit : EndRatioInLastUnit,
			};
		}

		/// <summary>
		/// Spans from the start of segment 0 to the end of segment MaxUnitIndex.
		/// </summary>
		private LineInterval CreateWhole()
		{
			return new LineInterval
			{
				FirstUnitIndex = 0,
				StartRatioInFirstUnit = 0,
				LastUnitIndex = MaxUnitIndex,
				EndRatioInLastUnit = 1,
			};
		}

		internal bool Intersects(LineInterval intervalX)
		{
			if (IsForward())
			{
				if (IsBefore(LastUnitIndex, EndRatioInLastUnit, intervalX.LastUnitIndex, intervalX.EndRatioInLastUnit)
					&& IsBefore(intervalX.LastUnitIndex, intervalX.EndRatioInLastUnit, FirstUnitIndex, StartRatioInFirstUnit))
				{
					return true;
				}
				if (IsBefore(LastUnitIndex, EndRatioInLastUnit, intervalX.FirstUnitIndex, intervalX.StartRatioInFirstUnit)
					&& IsBefore(intervalX.FirstUnitIndex, intervalX.StartRatioInFirstUnit, FirstUnitIndex, StartRatioInFirstUnit))
				{
					return true;
				}
			}
			else
			{
				if (IsBefore(FirstUnitIndex, StartRatioInFirstUnit, intervalX.LastUnitIndex, intervalX.EndRatioInLastUnit)
					&& IsBefore(intervalX.LastUnitIndex, intervalX.EndRatioInLastUnit, LastUnitIndex, EndRatioInLastUnit))
				{
					return true;
				}
				if (IsBefore(FirstUnitIndex, StartRatioInFirstUnit, intervalX.FirstUnitIndex, intervalX.StartRatioInFirstUnit)
					&& IsBefore(intervalX.FirstUnitIndex, intervalX.StartRatioInFirstUnit, LastUnitIndex, EndRatioInLastUnit))
				{
					return true;
				}
			}

			// Touching ends count as intersecting, in either order of the two intervals.
			if (AreAdjacent(LastUnitIndex, EndRatioInLastUnit, intervalX.FirstUnitIndex, intervalX.StartRatioInFirstUnit))
				return true;
			return AreAdjacent(intervalX.LastUnitIndex, intervalX.EndRatioInLastUnit, FirstUnitIndex, StartRatioInFirstUnit);
		}

		private bool ContainsStartOf(LineInterval other)
		{
			if (IsForward())
			{
				return IsBefore(LastUnitIndex, EndRatioInLastUnit, other.FirstUnitIndex, other.StartRatioInFirstUnit)
					&& IsBefore(other.FirstUnitIndex, other.StartRatioInFirstUnit, FirstUnitIndex, StartRatioInFirstUnit);
			}
			return IsBefore(FirstUnitIndex, StartRatioInFirstUnit, other.FirstUnitIndex, other.StartRatioInFirstUnit)
				&& IsBefore(other.FirstUnitIndex, other.StartRatioInFirstUnit, LastUnitIndex, EndRatioInLastUnit);
		}

		private bool ContainsEndOf(LineInterval other)
		{
			if (IsForward())
			{
				return IsBefore(LastUnitIndex, EndRatioInLastUnit, other.LastUnitIndex, other.EndRatioInLastUnit)
					&& IsBefore(other.LastUnitIndex, other.EndRatioInLastUnit, FirstUnitIndex, StartRatioInFirstUnit);
			}
			return IsBefore(FirstUnitIndex, StartRatioInFirstUnit, other.LastUnitIndex, other.EndRatioInLastUnit)
				&& IsBefore(other.LastUnitIndex, other.EndRatioInLastUnit, LastUnitIndex, EndRatioInLastUnit);
		}

		/// <summary>
		/// Orders (index, ratio) pairs by index, then by ratio with ratios within Tolerance treated
		/// as equal (false): (1, 0.9) is before (2, 0.1), (2, 0.5) is not before (2, 0.500001).
		/// </summary>
		internal static bool IsBefore(int index, double ratio, int otherIndex, double otherRatio)
		{
			if (index != otherIndex)
				return index < otherIndex;
			if (!(ratio < otherRatio))
				return false;
			return !DoubleUtil.AreClose(ratio, otherRatio, Tolerance);
		}

		/// <summary>
		/// End and start touch on the same segment at close ratios, or across a boundary with 1 and
		/// 0; the boundary wraps, so with MaxUnitIndex 4, end (4, 1) touches start (0, 0).
		/// </summary>
		private bool AreAdjacent(int endIndex, double endRatio, int startIndex, double startRatio)
		{
			if (endIndex == startIndex)
				return DoubleUtil.AreClose(endRatio, startRatio, Tolerance);
			if (endIndex == startIndex - 1 || (startIndex == 0 && endIndex == MaxUnitIndex))
				return DoubleUtil.IsOne(endRatio, Tolerance) && DoubleUtil.IsZero(startRatio, Tolerance);
			if (startIndex == endIndex - 1 || (endIndex == 0 && startIndex == MaxUnitIndex))
				return DoubleUtil.IsOne(startRatio, Tolerance) && DoubleUtil.IsZero(endRatio, Tolerance);
			return false;
		}

		/// <summary>
		/// True only when the start lies strictly before the end; a zero-length interval is not
		/// forward.
		/// </summary>
		private bool IsForward()
		{
			return IsBefore(FirstUnitIndex, StartRatioInFirstUnit, LastUnitIndex, EndRatioInLastUnit);
		}

		/// <summary>
		/// Sorts all intervals by end position and folds each into the running interval while Merge
		/// succeeds. At least one interval must be given, since First throws on an empty list.
		/// </summary>
		internal List<LineInterval> Union(IEnumerable<LineInterval> first, IEnumerable<LineInterval> second)
		{
			var comparer = new EndComparer();
			List<LineInterval> sorted = first.Concat(second).ToList();
			sorted.Sort(comparer);

			LineInterval current = sorted.First();
			var result = new List<LineInterval>();
			foreach (LineInterval next in sorted.Skip(1))
			{
				LineInterval merged = current.Merge(next);
				if (merged == null)
				{
					result.Add(current);
					current = next;
				}
				else
				{
					current = merged;
				}
			}
			result.Add(current);
			return result;
		}

		private class EndComparer : IComparer<LineInterval>
		{
			/// <summary>
			/// Orders by end position only; ends within Tolerance compare as 1.
			/// </summary>
			public int Compare(LineInterval a, LineInterval b)
			{
				if (IsBefore(a.LastUnitIndex, a.EndRatioInLastUnit, b.LastUnitIndex, b.EndRatioInLastUnit))
					return -1;
				return 1;
			}
		}
	}
}
