/*
 * Turns the curve segments of a line into arrowhead strokes at its start and end, then trims the
 * line back so it does not run through the arrowheads. ArrowToPolylines handles the start first
 * and the end second, measuring distances along the path with ParamFromStart and ParamFromEnd.
 * Those helpers read startSegments and endSegments, which may be one shared list. Each trimmed
 * list is stored only after every measurement for that end, and a shared list is replaced on both
 * fields, so the end pass measures the already trimmed path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Platform.Renderer
{
	public class LineRenderer : PathRenderer
	{
		/// <summary>
		/// Segments measured from the start of the line; may be the same list instance as
		/// endSegments, and trimming keeps that aliasing.
		/// </summary>
		internal List<CurveSegment> startSegments;
		internal List<CurveSegment> endSegments;

		internal void ArrowToPolylines()
		{
			List<CurveSegment> startTrimmed = null;
			List<CurveSegment> endTrimmed = null;

			ArrowStyle startStyle = this.LineStyle.StartArrowStyle;
			if (startStyle != ArrowStyle.None && this.startSegments.Any())
			{
				CurveSegment first = this.startSegments.First();
				// Defaults to the tangent at the very first point; replaced below when the arrow
				// is anchored some distance into the path.
				VectorD startDirection = first.DerivativeAt(0.0);
				VectorD startPoint = first.Start;
				double anchorLength = PathRenderer.ArrowAnchorLength(startStyle, this.S);
				if (anchorLength > 0.0001)
				{
					double anchorParam = this.ParamFromStart(anchorLength, out int anchorIndex);
					// NaN means the path is shorter than the anchor length, so no start arrow is
					// drawn.
					if (MathUtil.IsNaN(anchorParam))
					{
						startPoint = VectorD.NaN;
					}
					else
					{
						startPoint = this.startSegments[anchorIndex].PointAt(anchorParam);
						startDirection = this.startSegments[anchorIndex].DerivativeAt(anchorParam);
					}
				}
				// A degenerate direction that normalizes to NaN is caught by the check below,
				// which skips the whole start arrow.
				startDirection = startDirection / startDirection.Length();

				if (!startPoint.IsNaN() && !startDirection.IsNaN())
				{
					// The direction is negated so the arrow points away from the path at its
					// start.
					this.Strokes.AddRange(this.BuildArrow(-startDirection, startPoint, ArrowStyleExtention.Primary(startStyle)));

					if (startStyle == ArrowStyle.CrowHollowCircle || startStyle == ArrowStyle.CrossBarHollowCircle)
					{
						double circleParam = this.ParamFromStart(5.0 + 1.8 * this.S, out int circleIndex);
						if (!MathUtil.IsNaN(circleParam))
						{
							// Collects the path up to 5 + 1.8*S from the start as its own stroke:
							// the whole segments before circleIndex plus the front half of the
							// segment holding that point.
							List<CurveSegment> circlePart = this.startSegments.GetRange(0, circleIndex);
							// A parameter of about 0 means the point is the segment's start, so
							// splitting would add an empty piece.
							if (!MathUtil.AreClose(circleParam, 0.0, 1e-5))
							{
								circlePart.Add(this.startSegments[circleIndex].Split(circleParam, VectorD.NaN, 0.5).First());
							}
							if (circlePart.Any())
							{
								this.Strokes.Add(this.ToStroke(circlePart));
							}
						}
					}

					double trimLength = this.ArrowTrimLength(startStyle);
					if (!MathUtil.AreClose(trimLength, 0.0, 1e-5))
					{
						double trimParam = this.ParamFromStart(trimLength, out int trimIndex);
						if (MathUtil.IsNaN(trimParam))
						{
							// The trim length exceeds the path, so nothing of the line remains.
							startTrimmed = new List<CurveSegment>();
						}
						else
						{
							startTrimmed = new List<CurveSegment>();
							// Keeps the part after the trim point, then every later segment;
							// trimIndex is advanced so the split segment is not added twice.
							startTrimmed.Add(this.startSegments[trimIndex].Split(trimParam, VectorD.NaN, 0.5).Last());
							trimIndex++;
							startTrimmed.AddRange(this.startSegments.GetRange(trimIndex, this.startSegments.Count - trimIndex));
						}
					}

					ArrowStyle startComplement = ArrowStyleExtention.Complement(startStyle);
					if (startComplement != ArrowStyle.None)
					{
						double complementLength = PathRenderer.ComplementArrowLength(startStyle, this.S);
						// Measured on the untrimmed segments, because startSegments is only
						// replaced after this step.
						double complementParam = this.ParamFromStart(complementLength, out int complementIndex);
						if (!MathUtil.IsNaN(complementParam))
						{
							CurveSegment segment = this.startSegments[complementIndex];
							VectorD direction = segment.DerivativeAt(complementParam);
							direction = direction / direction.Length();
							this.Strokes.AddRange(this.BuildArrow(-direction, segment.PointAt(complementParam), startComplement));
						}
					}

					if (startTrimmed != null)
					{
						// When both fields share one list, the end pass must see the trimmed path
						// too.
						if (this.startSegments == this.endSegments)
						{
							this.endSegments = startTrimmed;
						}
						this.startSegments = startTrimmed;
					}
				}
			}

			ArrowStyle endStyle = this.LineStyle.EndArrowStyle;
			if (endStyle == ArrowStyle.None || !this.endSegments.Any())
			{
				return;
			}

			CurveSegment last = this.endSegments.Last();
			// Mirrors the start pass using the tangent at parameter 1 and measuring back from the
			// last point; the arrow direction is not negated here.
			VectorD endDirection = last.DerivativeAt(1.0);
			VectorD endPoint = last.End;
			double endAnchorLength = PathRenderer.ArrowAnchorLength(endStyle, this.S);
			if (endAnchorLength > 0.0001)
			{
				double anchorParam = this.ParamFromEnd(endAnchorLength, out int anchorIndex);
				if (MathUtil.IsNaN(anchorParam))
				{
					endPoint = VectorD.NaN;
				}
				else
				{
					endPoint = this.endSegments[anchorIndex].PointAt(anchorParam);
					endDirection = this.endSegments[anchorIndex].DerivativeAt(anchorParam);
				}
			}
			endDirection = endDirection / endDirection.Length();

			if (endPoint.IsNaN() || endDirection.IsNaN())
			{
				return;
			}

			this.Strokes.AddRange(this.BuildArrow(endDirection, endPoint, ArrowStyleExtention.Primary(endStyle)));

			if (endStyle == ArrowStyle.CrowHollowCircle || endStyle == ArrowStyle.CrossBarHollowCircle)
			{
				double circleParam = this.ParamFromEnd(5.0 + 1.8 * this.S, out int circleIndex);
				if (!MathUtil.IsNaN(circleParam))
				{
					List<CurveSegment> circlePart = new List<CurveSegment>();
					// A parameter of about 1 means the point is the segment's end, so only the
					// later whole segments form the circle stroke.
					if (!MathUtil.AreClose(circleParam, 1.0, 1e-5))
					{
						circlePart.Add(this.endSegments[circleIndex].Split(circleParam, VectorD.NaN, 0.5).Last());
					}
					circleIndex++;
					circlePart.AddRange(this.endSegments.GetRange(circleIndex, this.endSegments.Count - circleIndex));
					if (circlePart.Any())
					{
						this.Strokes.Add(this.ToStroke(circlePart));
					}
				}
			}

			double endTrimLength = this.ArrowTrimLength(endStyle);
			if (!MathUtil.AreClose(endTrimLength, 0.0, 1e-5))
			{
				double trimParam = this.ParamFromEnd(endTrimLength, out int trimIndex);
				if (MathUtil.IsNaN(trimParam))
				{
					endTrimmed = new List<CurveSegment>();
				}
				else
				{
					// Keeps the segments before the trim point plus the front half of the one that
					// holds it.
					endTrimmed = this.endSegments.GetRange(0, trimIndex);
					endTrimmed.Add(this.endSegments[trimIndex].Split(trimParam, VectorD.NaN, 0.5).First());
				}
			}

			ArrowStyle endComplement = ArrowStyleExtention.Complement(endStyle);
			if (endComplement != ArrowStyle.None)
			{
				double complementLength = PathRenderer.ComplementArrowLength(endStyle, this.S);
				double complementParam = this.ParamFromEnd(complementLength, out int complementIndex);
				if (!MathUtil.IsNaN(complementParam))
				{
					CurveSegment segment = this.endSegments[complementIndex];
					VectorD direction = segment.DerivativeAt(complementParam);
					direction = direction / direction.Length();
					this.Strokes.AddRange(this.BuildArrow(direction, segment.PointAt(complementParam), endComplement));
				}
			}

			if (endTrimmed == null)
			{
				return;
			}
			// Keeps startSegments in step when both fields alias the same list.
			if (this.startSegments == this.endSegments)
			{
				this.startSegments = endTrimmed;
			}
			this.endSegments = endTrimmed;
		}

		private void CheckStrokes()
		{
			foreach (List<RenderSegment> stroke in this.Strokes)
			{
				foreach (RenderSegment segment in stroke)
				{
					bool invalid = segment.Start.IsNaN() || segment.End.IsNaN();
				}
			}
		}

		/// <summary>
		/// Walks the start segments, subtracting each segment's length until one returns a
		/// parameter for the remaining length. For lengths 10 and 20 and a request of 15, the first
		/// segment gives NaN, the remainder 5 is found in segment 1, and index is 1. NaN is
		/// returned when the length runs past the path.
		/// </summary>
		private double ParamFromStart(double length, out int index)
		{
			index = 0;
			foreach (CurveSegment segment in this.startSegments)
			{
				double param = PathRenderer.ParamAtLength(segment, length, out double segmentLength);
				if (!MathUtil.IsNaN(param))
				{
					return param;
				}
				index++;
				length -= segmentLength;
			}
			return double.NaN;
		}

		/// <summary>
		/// Same search from the last segment backwards; index counts down with i and ends at -1
		/// when the length runs past the path.
		/// </summary>
		private double ParamFromEnd(double length, out int index)
		{
			index = this.endSegments.Count - 1;
			for (int i = this.endSegments.Count - 1; i >= 0; i--)
			{
				double param = this.endSegments[i].ParamAtLengthFromEnd(length, out double segmentLength);
				if (!MathUtil.IsNaN(param))
				{
					return param;
				}
				index--;
				length -= segmentLength;
			}
			return double.NaN;
		}
	}
}
