/*
 * Builds offset copies of a chain of path pieces, one per requested distance, and keeps
 * neighbouring copies joined into a continuous curve. Each OffsetSegment holds one Reference piece
 * and, for every point index, a raw offset, a connected offset, an optional join line and a
 * fallback point used when no offset survives. OffsetAt fills the raw offsets of a group's
 * marginNodes, then walks them in order, cutting each piece at its crossing with the next or
 * adding a join, and passes each end point on as the next start. OffsetGroups and
 * OffsetGroupsCentered run this for every distance and group, store reversed copies in baseNodes,
 * and finally fill the fallback points. RemoveLoops cuts self-crossing chains, while Trim,
 * GetOutline, GetIntersections and GetSegments read the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Axqg = Oxq5.Axqg;
using vxqL = global::Geometry.Vector2D;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;

namespace Txq7
{
	/// <summary>
	/// Every per-point array built by the public constructors has PointCount entries, and index i
	/// in each of them refers to the same offset distance Distances[i].
	/// </summary>
	internal class OffsetSegment
	{
		/// <summary>
		/// Used only by Trim's object initializer, so PointCount, RawOffsets and Distances keep
		/// their default values on a trimmed segment.
		/// </summary>
		private OffsetSegment()
		{
		}

		internal OffsetSegment(Axqg reference, int numLodPoints)
		{
			this.PointCount = numLodPoints;
			this.Reference = reference;
			this.RawOffsets = new Axqg[numLodPoints];
			this.Offsets = new Axqg[numLodPoints];
			this.Joins = new Axqg[numLodPoints];
			this.Points = new vxqL[numLodPoints];
			// Points start as NaN so that FillMissingPoints and the IsNaN checks can tell a point
			// that was never set from a real location.
			for (int i = 0; i < numLodPoints; i++)
			{
				this.Points[i] = vxqL.NaN;
			}
			this.Distances = new double[numLodPoints];
		}

		internal OffsetSegment(Axqg reference, int numLodPoints, vxqL nullLocation) : this(reference, numLodPoints)
		{
			this.NullLocation = nullLocation;
		}

		/// <summary>
		/// Returns the segments in reverse order, each replaced by a CloneReversed copy, and moves
		/// the joins to the correct owner. The input must be non-empty because PointCount is read
		/// from its first element.
		/// </summary>
		internal static OffsetSegment[] ReverseSegments(object offsetSegments)
		{
			object[] source = (object[])offsetSegments;
			int count = source.Length;
			OffsetSegment[] result = new OffsetSegment[count];
			int pointCount = ((OffsetSegment)source[0]).PointCount;
			for (int i = 0; i < count; i++)
			{
				OffsetSegment original = (OffsetSegment)source[count - i - 1];
				result[i] = original.CloneReversed();
				for (int j = 0; j < pointCount; j++)
				{
					// In reversed order, a join that followed this segment now sits between it and
					// the segment placed just before it in result. The join is therefore given to
					// the nearest earlier result that has an offset at index j, skipping results
					// whose offset is null.
					if (original.Joins[j] != null)
					{
						int target = i - 1;
						while (result[target].Offsets[j] == null)
						{
							target--;
						}
						result[target].Joins[j] = (Axqg)original.Joins[j].SCxP();
						// The aWTY value is copied by hand after SCxP, as it is for every other
						// copy made in this class.
						result[target].Joins[j].aWTY = original.Joins[j].aWTY;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Flips IsReversed and copies Reference, Distances and, for each index, either the offset
		/// and raw offset or the fallback point. Joins stay null here; ReverseSegments is the only
		/// place that fills them.
		/// </summary>
		private OffsetSegment CloneReversed()
		{
			OffsetSegment copy = new OffsetSegment((Axqg)this.Reference.SCxP(), this.Offsets.Length);
			copy.Reference.aWTY = this.Reference.aWTY;
			copy.IsReversed = !this.IsReversed;
			for (int i = 0; i < this.PointCount; i++)
			{
				if (this.Offsets[i] == null)
				{
					copy.Points[i] = this.Points[i];
				}
				else
				{
					copy.Offsets[i] = (Axqg)this.Offsets[i].SCxP();
					// RawOffsets is copied only where Offsets is set, so indices without an offset
					// keep a null raw offset in the copy.
					copy.RawOffsets[i] = (Axqg)this.RawOffsets[i].SCxP();
					copy.Offsets[i].aWTY = this.Offsets[i].aWTY;
				}
				copy.Distances[i] = this.Distances[i];
			}
			return copy;
		}

		/// <summary>
		/// start and end are positions on Reference passed through XCxR. If start is within 1E-05
		/// of 0 and end within 1E-05 of 1, nothing is trimmed and the same instance is returned.
		/// Otherwise a new segment is returned that shares Points with this one. Its Joins array is
		/// new and empty when the start is trimmed, and shared with this one otherwise.
		/// </summary>
		internal OffsetSegment Trim(double start, double end)
		{
			// Example: start 0.000001 counts as zero, so trimStart is false; with end 0.5, only
			// the end is cut.
			bool trimStart = !global::Shared.Numerics.NumberExtensions.IsZero(start, 1E-05);
			bool trimEnd = !global::Shared.Numerics.NumberExtensions.IsOne(end, 1E-05);
			if (!trimEnd && !trimStart)
			{
				return this;
			}
			Axqg[] offsets = new Axqg[this.PointCount];
			Axqg reference;
			if (this.Reference.hChM() == PathDataType.Line)
			{
				reference = new NxqP.txql(this.Reference.kWTe, this.Reference.VWT5);
				if (trimStart)
				{
					// The start is cut first and the Last piece is kept; the end point is still
					// taken from the untrimmed Reference, so it lies on that remaining piece.
					reference = reference.bWTp(this.Reference.XCxR(start)).Last<Axqg>();
				}
				if (trimEnd)
				{
					reference = reference.bWTp(this.Reference.XCxR(end)).First<Axqg>();
				}
				for (int i = 0; i < this.PointCount; i++)
				{
					// Each offset is re-derived from the trimmed reference at the same distance
					// and side, and its endpoints are used as cut points on the existing offset.
					Axqg trimmed = reference.xChP(this.Distances[i], !this.IsReversed);
					if (this.Offsets[i] == null)
					{
						continue;
					}
					vxqL endPoint = this.Offsets[i].VWT5;
					vxqL startPoint = this.Offsets[i].kWTe;
					bool discard = false;
					if (trimEnd)
					{
						// KChD gives where the trimmed end falls along the offset. A value below
						// about zero means the whole offset lies past the cut, so that index is
						// dropped.
						double endParam = this.Offsets[i].KChD(trimmed.VWT5);
						if (endParam > -1E-05)
						{
							if (this.Joins != null || endParam < 1.00001)
							{
								endPoint = this.Offsets[i].bWTp(trimmed.VWT5).First<Axqg>().VWT5;
							}
						}
						else
						{
							discard = true;
						}
					}
					if (trimStart)
					{
						double startParam = this.Offsets[i].KChD(trimmed.kWTe);
						// For the start, a value above about 1 means the cut lies beyond the
						// offset's end, so the index is dropped. A value between -0.0001 and
						// 1.00001 moves the start point onto the cut.
						if (startParam <= 1.00001)
						{
							if (startParam >= -0.0001)
							{
								startPoint = this.Offsets[i].bWTp(trimmed.kWTe).Last<Axqg>().kWTe;
							}
						}
						else
						{
							discard = true;
						}
					}
					// A dropped index stays null in the result, and so do indices that were
					// already null.
					offsets[i] = discard ? null : new NxqP.txql(startPoint, endPoint);
				}
			}
			else
			{
				Kxq3.kxqV referenceArc = (Kxq3.kxqV)this.Reference;
				reference = new Kxq3.kxqV(this.Reference.kWTe, this.Reference.VWT5, referenceArc.IW07, referenceArc.sW0o, referenceArc.yW09);
				if (trimStart)
				{
					reference = reference.bWTp(this.Reference.XCxR(start)).Last<Axqg>();
				}
				if (trimEnd)
				{
					reference = reference.bWTp(this.Reference.XCxR(end)).First<Axqg>();
				}
				for (int i = 0; i < this.PointCount; i++)
				{
					Axqg trimmed = reference.xChP(this.Distances[i], !this.IsReversed);
					// On the arc path the re-derived offset may be null; that index is skipped and
					// stays null.
					if (this.Offsets[i] == null || trimmed == null)
					{
						continue;
					}
					vxqL endPoint = this.Offsets[i].VWT5;
					vxqL startPoint = this.Offsets[i].kWTe;
					bool discard = false;
					if (trimEnd)
					{
						double endParam = this.Offsets[i].KChD(trimmed.VWT5);
						// The arc path uses strict bounds: a parameter within 1E-05 of 0 or 1
						// counts as outside, so an end cut at parameter 0.000001 drops the offset
						// instead of leaving a zero-length piece.
						if (endParam > 0.0 && !global::Shared.Numerics.NumberExtensions.IsZero(endParam, 1E-05))
						{
							if (this.Joins != null || (endParam < 1.0 && !global::Shared.Numerics.NumberExtensions.IsOne(endParam, 1E-05)))
							{
								endPoint = this.Offsets[i].bWTp(trimmed.VWT5).First<Axqg>().VWT5;
							}
						}
						else
						{
							discard = true;
						}
					}
					if (trimStart)
					{
						double startParam = this.Offsets[i].KChD(trimmed.kWTe);
						if (startParam < 1.0 && !global::Shared.Numerics.NumberExtensions.IsOne(startParam, 1E-05))
						{
							if (startParam > 0.0 && !global::Shared.Numerics.NumberExtensions.IsZero(startParam, 1E-05))
							{
								startPoint = this.Offsets[i].bWTp(trimmed.kWTe).Last<Axqg>().kWTe;
							}
						}
						else
						{
							discard = true;
						}
					}
					// A trimmed arc offset keeps its IW07, sW0o and yW09 values; other kinds
					// become a straight txql between the new endpoints.
					if (this.Offsets[i].hChM() == PathDataType.TrueArc)
					{
						Kxq3.kxqV offsetArc = (Kxq3.kxqV)this.Offsets[i];
						offsets[i] = new Kxq3.kxqV(startPoint, endPoint, offsetArc.IW07, offsetArc.sW0o, offsetArc.yW09);
					}
					else
					{
						offsets[i] = new NxqP.txql(startPoint, endPoint);
					}
					if (discard)
					{
						offsets[i] = null;
					}
				}
			}
			return new OffsetSegment
			{
				Joins = trimStart ? new Axqg[this.PointCount] : this.Joins,
				Offsets = offsets,
				Reference = reference,
				Points = this.Points,
				IsReversed = this.IsReversed
			};
		}

		/// <summary>
		/// Expects a two-element array of Bxqr.AxqI and tests their BW00 values. The pair is
		/// accepted when the first value is in [0, 1] and the second in [-0.1, 1], or when the
		/// first is above 1 and the second is not. For example, (1.2, 0.5) passes; (0.5, 1.3) and
		/// (-0.2, 0.5) fail.
		/// </summary>
		internal static bool IsValidIntersection(object intersection)
		{
			object[] pair = (object[])intersection;
			bool firstAhead = ((Bxqr.AxqI)pair[0]).BW00 >= 0.0;
			bool secondAhead = ((Bxqr.AxqI)pair[1]).BW00 >= -0.1;
			bool firstBeyond = ((Bxqr.AxqI)pair[0]).BW00 > 1.0;
			bool secondBeyond = ((Bxqr.AxqI)pair[1]).BW00 > 1.0;
			if (firstAhead && !firstBeyond && secondAhead && !secondBeyond)
			{
				return true;
			}
			return firstBeyond && !secondBeyond;
		}

		/// <summary>
		/// Returns true as soon as any piece of the first list has a zChR intersection with any
		/// piece of the second list, and false if no pair does.
		/// </summary>
		internal static bool Intersects(IEnumerable<Axqg> segments01, List<Axqg> segments02)
		{
			foreach (Axqg first in segments01)
			{
				foreach (Axqg second in segments02)
				{
					// Two lines are skipped when each one's kWTe equals the other's VWT5, meaning
					// they share both endpoints in opposite order.
					if (first.hChM() != PathDataType.Line || second.hChM() != PathDataType.Line || first.kWTe != second.VWT5 || second.kWTe != first.VWT5)
					{
						List<Bxqr.AxqI[]> intersections = first.zChR(second, false, false, false);
						if (first.nWTo(second))
						{
							// When nWTo holds for the pair, the intersection list is passed to
							// PmjL with 0.01 before it is checked for emptiness.
							rx7U.Jx7X.PmjL(intersections, 0.01);
						}
						if (intersections.Any<Bxqr.AxqI[]>())
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a closed outline for one point index from the reference, its offset (or the
		/// fallback point) and its join, plus two lines that close the gaps. The union of the
		/// pieces' VCxa shapes is computed separately by sm6X and returned through enclosedArea.
		/// </summary>
		internal List<Axqg> GetOutline(out gxqi.Qxqy enclosedArea, int ptIndex)
		{
			List<gxqi.Qxqy> shapes = new List<gxqi.Qxqy>();
			shapes.Add(this.Reference.VCxa());
			gxqi.Qxqy offsetShape;
			if (this.Offsets[ptIndex] != null)
			{
				offsetShape = this.Offsets[ptIndex].VCxa();
			}
			else
			{
				// With no offset, the fallback point stands in as a zero-size shape, so the area
				// is formed by the reference and that point.
				offsetShape = new gxqi.Qxqy(this.Points[ptIndex], 0.0, 0.0);
			}
			shapes.Add(offsetShape);
			if (this.Joins[ptIndex] != null)
			{
				shapes.Add(this.Joins[ptIndex].VCxa());
			}
			enclosedArea = exQj.dxQC.sm6X(shapes, true);
			List<Axqg> outline = new List<Axqg>();
			outline.Add(this.Reference);
			if (this.Offsets[ptIndex] != null)
			{
				outline.Add((Axqg)this.Offsets[ptIndex].SCxP());
			}
			NxqP.txql startEdge;
			NxqP.txql endEdge;
			// With no offset, the two edges run from Reference.VWT5 to the point and back to
			// Reference.kWTe. Otherwise they link the offset's start to Reference.kWTe and
			// Reference.VWT5 to the end of the join or the offset.
			if (this.Offsets[ptIndex] == null)
			{
				startEdge = new NxqP.txql(this.Reference.VWT5, this.Points[ptIndex]);
				endEdge = new NxqP.txql(this.Points[ptIndex], this.Reference.kWTe);
			}
			else
			{
				startEdge = new NxqP.txql(this.Offsets[ptIndex].kWTe, this.Reference.kWTe);
				if (this.Joins[ptIndex] != null)
				{
					endEdge = new NxqP.txql(this.Reference.VWT5, this.Joins[ptIndex].VWT5);
					outline.Add(this.Joins[ptIndex].SCxP() as NxqP.txql);
				}
				else
				{
					endEdge = new NxqP.txql(this.Reference.VWT5, this.Offsets[ptIndex].VWT5);
				}
			}
			outline.Add(startEdge);
			outline.Add(endEdge);
			return outline;
		}

		/// <summary>
		/// Runs OffsetAt for every distance before reversing, because ReverseSegments copies the
		/// finished Offsets and Joins into baseNodes.
		/// </summary>
		private static void OffsetGroup(object xdGroupState, object offsets, bool reversed)
		{
			double[] distances = (double[])offsets;
			for (int i = 0; i < distances.Length; i++)
			{
				OffsetSegment.OffsetAt(xdGroupState, distances[i], i, reversed);
			}
			XxAm.OffsetCurve group = (XxAm.OffsetCurve)xdGroupState;
			group.baseNodes = OffsetSegment.ReverseSegments(group.marginNodes);
		}

		/// <summary>
		/// Offsets every group with the same distances, then fills fallback points on the reversed
		/// path. FillReversedPoints needs the baseNodes set by OffsetGroup, so it must run last.
		/// </summary>
		internal static void OffsetGroups(object xdGroupStates, object offsets, bool reversed)
		{
			XxAm.OffsetCurve[] groups = (XxAm.OffsetCurve[])xdGroupStates;
			for (int i = 0; i < groups.Length; i++)
			{
				OffsetSegment.OffsetGroup(groups[i], offsets, reversed);
			}
			OffsetSegment.FillReversedPoints(xdGroupStates);
		}

		/// <summary>
		/// Builds the connected offsets at one point index for all marginNodes of a group. Segments
		/// whose raw offset is null are skipped and linked past; if every raw offset is null, the
		/// method returns with Offsets unchanged.
		/// </summary>
		internal static void OffsetAt(object xdGroupState, double distance, int index, bool reversed)
		{
			XxAm.OffsetCurve group = (XxAm.OffsetCurve)xdGroupState;
			// side, one tenth of the distance, is the tolerance ConnectTo passes to Im6z; for
			// example, distance 5 gives 0.5.
			double side = distance / 10.0;
			foreach (OffsetSegment segment in group.marginNodes)
			{
				// The side flag given to xChP is the inverse of reversed, and the same flag is
				// stored in IsReversed so that Trim can re-derive offsets the same way.
				segment.RawOffsets[index] = segment.Reference.xChP(distance, !reversed);
				segment.Distances[index] = distance;
				segment.IsReversed = reversed;
			}
			OffsetSegment last = null;
			OffsetSegment current = null;
			vxqL lastEnd = vxqL.NaN;
			int firstIndex = 0;
			int count = group.marginNodes.Length;
			// Scanning backwards leaves current at the lowest-index segment with a raw offset, and
			// last at the highest one, with lastEnd being its raw end.
			for (int i = count - 1; i >= 0; i--)
			{
				OffsetSegment segment = group.marginNodes[i];
				if (segment.RawOffsets[index] != null)
				{
					if (lastEnd.IsNaN())
					{
						last = segment;
						lastEnd = segment.RawOffsets[index].VWT5;
					}
					current = segment;
					firstIndex = i;
				}
			}
			if (current == null)
			{
				return;
			}
			// previousPoint carries the start of the piece being built; ExtendTo and ConnectTo
			// each set it to the start of the following piece.
			vxqL previousPoint = current.RawOffsets[index].kWTe;
			for (int i = firstIndex; i < count - 1; i++)
			{
				OffsetSegment next = group.marginNodes[i + 1];
				if (next.RawOffsets[index] == null || current == next)
				{
					continue;
				}
				Axqg nextOffset = next.RawOffsets[index];
				List<Bxqr.AxqI[]> intersections = current.RawOffsets[index].zChR(nextOffset, true, true, false);
				Bxqr.AxqI[] intersection = null;
				bool valid = false;
				// With exactly one crossing it is checked by IsValidIntersection. With two, the
				// one whose point cW0v is closer, by squared length, to the next reference's kWTe
				// is chosen and then checked. With none or more than two, no crossing is used.
				if (intersections.Count == 1)
				{
					intersection = intersections.First<Bxqr.AxqI[]>();
					valid = OffsetSegment.IsValidIntersection(intersection);
				}
				else if (intersections.Count == 2)
				{
					double firstDistance = (intersections.First<Bxqr.AxqI[]>()[0].cW0v - next.Reference.kWTe).LengthSquared();
					double lastDistance = (intersections.Last<Bxqr.AxqI[]>()[0].cW0v - next.Reference.kWTe).LengthSquared();
					intersection = (firstDistance < lastDistance) ? intersections.First<Bxqr.AxqI[]>() : intersections.Last<Bxqr.AxqI[]>();
					valid = OffsetSegment.IsValidIntersection(intersection);
				}
				if (intersection != null && valid)
				{
					// A valid crossing trims the current piece to end exactly where the next one
					// starts; otherwise ConnectTo ends it at its raw end and may add a join line.
					current.ExtendTo(index, intersection[0].cW0v, ref previousPoint);
				}
				else
				{
					current.ConnectTo(index, nextOffset, side, ref previousPoint);
				}
				current = next;
			}
			// The last piece has no successor, so it runs from the carried point to its own raw
			// end. If only one segment has a raw offset, that piece simply spans its raw start to
			// end.
			last.ExtendTo(index, lastEnd, ref previousPoint);
			// Every surviving offset at this index is tagged with the group through aWTY and has
			// sWTU set.
			foreach (OffsetSegment segment in group.marginNodes.Where((OffsetSegment x) => x.Offsets[index] != null))
			{
				segment.Offsets[index].aWTY = group;
				segment.Offsets[index].sWTU = true;
			}
		}

		/// <summary>
		/// Concatenates baseNodes from the last group back to the first and fills missing points
		/// for each index, using the first group's kWTe when no offset exists. At least one base
		/// node is needed, because PointCount is read from the first one.
		/// </summary>
		private static void FillReversedPoints(object xdGroupStates)
		{
			object[] groups = (object[])xdGroupStates;
			List<OffsetSegment> reversedPath = new List<OffsetSegment>();
			for (int i = groups.Length - 1; i >= 0; i--)
			{
				reversedPath.AddRange(((XxAm.OffsetCurve)groups[i]).baseNodes);
			}
			for (int j = 0; j < reversedPath[0].PointCount; j++)
			{
				OffsetSegment.FillMissingPoints(reversedPath, j, ((lxqe.mxqK)groups[0]).kWTe);
			}
		}

		/// <summary>
		/// Fills the reversed path first and then the forward path of marginNodes in group order.
		/// </summary>
		private static void FillAllPoints(object xdGroupStates)
		{
			OffsetSegment.FillReversedPoints(xdGroupStates);
			List<OffsetSegment> path = ((IEnumerable<XxAm.OffsetCurve>)xdGroupStates).SelectMany((XxAm.OffsetCurve x) => x.marginNodes).ToList<OffsetSegment>();
			for (int i = 0; i < path[0].PointCount; i++)
			{
				OffsetSegment.FillMissingPoints(path, i, ((lxqe.mxqK)((object[])xdGroupStates)[0]).kWTe);
			}
		}

		/// <summary>
		/// First pass: a segment with no offset gets the end of the nearest earlier offset, using
		/// the join's end when a join exists. Second pass: leading segments before the first offset
		/// get the last end found, wrapping around the path, or starting if no segment has an
		/// offset. Example: for segments [none, A, none, B, none], index 2 gets A's end, and
		/// indices 4 and 0 get B's end.
		/// </summary>
		private static void FillMissingPoints(List<OffsetSegment> sweptPath, int ptIndex, vxqL starting)
		{
			vxqL lastPoint = vxqL.NaN;
			foreach (OffsetSegment segment in sweptPath)
			{
				if (segment.Offsets[ptIndex] != null)
				{
					vxqL end;
					if (segment.Joins[ptIndex] != null)
					{
						end = segment.Joins[ptIndex].VWT5;
					}
					else
					{
						end = segment.Offsets[ptIndex].VWT5;
					}
					lastPoint = end;
				}
				else if (!lastPoint.IsNaN())
				{
					segment.Points[ptIndex] = lastPoint;
				}
			}
			if (lastPoint.IsNaN())
			{
				lastPoint = starting;
			}
			foreach (OffsetSegment segment in sweptPath)
			{
				if (segment.Offsets[ptIndex] != null)
				{
					break;
				}
				segment.Points[ptIndex] = lastPoint;
			}
		}

		/// <summary>
		/// For each distance, groups with LmUt set are offset by half the distance on both sides.
		/// Other groups get a single straight segment whose offsets are the chord itself. All
		/// fallback points are filled at the end.
		/// </summary>
		internal static void OffsetGroupsCentered(object xdGroupStates, object offsets, bool reversed)
		{
			XxAm.OffsetCurve[] groups = (XxAm.OffsetCurve[])xdGroupStates;
			double[] distances = (double[])offsets;
			for (int g = 0; g < groups.Length; g++)
			{
				XxAm.OffsetCurve group = groups[g];
				if (group.LmUt)
				{
					// This pass offsets at half distance and stores the reversed copies in
					// baseNodes. For each index, the margin results are then passed to
					// RemoveLoops, cleared, and rebuilt on the opposite side by the call with
					// !reversed.
					OffsetSegment.OffsetGroup(group, distances.Select((double x) => x / 2.0).ToArray<double>(), reversed);
					for (int i = 0; i < distances.Length; i++)
					{
						OffsetSegment.RemoveLoops(group, i);
						foreach (OffsetSegment segment in group.marginNodes)
						{
							segment.Offsets[i] = null;
							segment.Joins[i] = null;
						}
						OffsetSegment.OffsetAt(group, distances[i] / 2.0, i, !reversed);
					}
				}
				else
				{
					// The forward segment shares one line object at every index, while the
					// backward segment uses an SCxP result of it. Both carry the group in aWTY.
					NxqP.txql line = new NxqP.txql(group.kWTe, group.VWT5);
					line.aWTY = group;
					Axqg copy = (Axqg)line.SCxP();
					copy.aWTY = group;
					OffsetSegment forward = new OffsetSegment(line, distances.Length);
					for (int i = 0; i < distances.Length; i++)
					{
						forward.Offsets[i] = line;
					}
					group.marginNodes = new OffsetSegment[] { forward };
					OffsetSegment backward = new OffsetSegment(line, distances.Length);
					for (int i = 0; i < distances.Length; i++)
					{
						backward.Offsets[i] = copy;
					}
					group.baseNodes = new OffsetSegment[] { backward };
				}
			}
			OffsetSegment.FillAllPoints(xdGroupStates);
		}

		/// <summary>
		/// Links the chain, then looks for crossings between non-neighbouring pieces. It exits
		/// early when kWTn holds or TmnT returns exactly one entry.
		/// </summary>
		private static void RemoveLoops(object xdGroupState, int index)
		{
			XxAm.OffsetCurve group = (XxAm.OffsetCurve)xdGroupState;
			OffsetSegment.LinkSegments(group.marginNodes, index);
			if (((lxqe.mxqK)xdGroupState).kWTn)
			{
				return;
			}
			if (((LxAn.xxAf)xdGroupState).TmnT().Count == 1)
			{
				return;
			}
			List<Axqg>[] outlines = group.marginNodes.Select((OffsetSegment x) => x.GetOutline(out _, index)).ToArray<List<Axqg>>();
			// Offsets and joins get consecutive wWTS ids in chain order, offset before join, so
			// that the candidate pairs from findCandidatePairs can be matched by id.
			List<Axqg> segments = new List<Axqg>(2 * group.marginNodes.Length);
			int id = 0;
			foreach (OffsetSegment segment in group.marginNodes)
			{
				Axqg part = segment.Offsets[index];
				if (part != null)
				{
					part.wWTS = id;
					segments.Add(part);
					id++;
				}
				part = segment.Joins[index];
				if (part != null)
				{
					part.wWTS = id;
					segments.Add(part);
					id++;
				}
			}
			List<ValueTypes.ValuePair<int, int>> crossings = YxaO.Manifold<Axqg>.findCandidatePairs(segments.ToArray());

			// Returns a crossing only for a candidate pair found by findCandidatePairs, in the
			// order (segment2, segment1), and only when zChR reports exactly one intersection.
			// Null inputs yield null.
			Bxqr.AxqI[] Crossing(Axqg segment1, Axqg segment2)
			{
				if (segment1 == null || segment2 == null)
				{
					return null;
				}
				if (segment1.hChM() != PathDataType.TrueArc && segment2.wWTS == segment1.wWTS + 1)
				{
					return null;
				}
				if (!crossings.Any((ValueTypes.ValuePair<int, int> pair) => pair.First == segment2.wWTS && pair.Second == segment1.wWTS))
				{
					return null;
				}
				List<Bxqr.AxqI[]> found = segment1.zChR(segment2, false, false, false);
				return (found.Count == 1) ? found.First<Bxqr.AxqI[]>() : null;
			}

			OffsetSegment[] all = group.marginNodes;
			// Pairs are tried from the end of the chain inward, with last after first. Each of the
			// four offset/join combinations that crosses, and whose outlines overlap, shortens
			// last's piece to before the crossing and first's offset to after it.
			for (int last = all.Length - 1; last >= 0; last--)
			{
				for (int first = 0; first < last; first++)
				{
					bool cut = false;
					vxqL cutPoint = vxqL.NaN;
					Bxqr.AxqI[] crossing = Crossing(all[last].Offsets[index], all[first].Offsets[index]);
					if (crossing != null)
					{
						cut = OffsetSegment.OutlinesOverlap(outlines, first, last);
						if (cut)
						{
							cutPoint = crossing[0].cW0v;
							IEnumerable<Axqg> head = ((Axqg)crossing[0].aW0T).bWTp(crossing[0].cW0v);
							all[last].Joins[index] = null;
							all[last].Offsets[index] = head.First<Axqg>();
							IEnumerable<Axqg> tail = ((Axqg)crossing[1].aW0T).bWTp(crossing[1].cW0v);
							all[first].Offsets[index] = tail.Last<Axqg>();
						}
					}
					crossing = Crossing(all[last].Offsets[index], all[first].Joins[index]);
					if (crossing != null)
					{
						cut = OffsetSegment.OutlinesOverlap(outlines, last, first);
						if (cut)
						{
							cutPoint = crossing[0].cW0v;
							IEnumerable<Axqg> head = ((Axqg)crossing[0].aW0T).bWTp(crossing[0].cW0v);
							all[last].Joins[index] = null;
							all[last].Offsets[index] = head.First<Axqg>();
							IEnumerable<Axqg> tail = ((Axqg)crossing[1].aW0T).bWTp(crossing[1].cW0v);
							all[first].Offsets[index] = tail.Last<Axqg>();
							all[first].Joins[index] = null;
						}
					}
					crossing = Crossing(all[last].Joins[index], all[first].Offsets[index]);
					if (crossing != null)
					{
						cut = OffsetSegment.OutlinesOverlap(outlines, last, first);
						if (cut)
						{
							cutPoint = crossing[0].cW0v;
							IEnumerable<Axqg> head = ((Axqg)crossing[0].aW0T).bWTp(crossing[0].cW0v);
							all[last].Joins[index] = head.First<Axqg>();
							IEnumerable<Axqg> tail = ((Axqg)crossing[1].aW0T).bWTp(crossing[1].cW0v);
							all[first].Offsets[index] = tail.Last<Axqg>();
						}
					}
					crossing = Crossing(all[last].Joins[index], all[first].Joins[index]);
					if (crossing != null)
					{
						cut = OffsetSegment.OutlinesOverlap(outlines, last, first);
						if (cut)
						{
							cutPoint = crossing[0].cW0v;
							IEnumerable<Axqg> head = ((Axqg)crossing[0].aW0T).bWTp(crossing[0].cW0v);
							all[last].Joins[index] = head.First<Axqg>();
							IEnumerable<Axqg> tail = ((Axqg)crossing[1].aW0T).bWTp(crossing[1].cW0v);
							all[first].Offsets[index] = tail.Last<Axqg>();
							all[first].Joins[index] = null;
						}
					}
					// When the most recent tested crossing led to a cut, every segment strictly
					// between the two loses its offset and join and falls back to the crossing
					// point.
					for (int k = last - 1; k > first && cut; k--)
					{
						all[k].Joins[index] = null;
						all[k].Offsets[index] = null;
						all[k].Points[index] = cutPoint;
					}
				}
			}
		}

		/// <summary>
		/// Returns true when the outline of some index in [from, to] intersects the outline of a
		/// later index up to to. With from equal to to, the result is false. When from is greater
		/// than to, the loop does not run and the initial true is returned.
		/// </summary>
		private static bool OutlinesOverlap(object outlines, int from, int to)
		{
			object[] lists = (object[])outlines;
			bool overlap = true;
			for (int i = from; i <= to; i++)
			{
				overlap = false;
				for (int j = i + 1; j <= to; j++)
				{
					if (OffsetSegment.Intersects((IEnumerable<Axqg>)lists[i], (List<Axqg>)lists[j]))
					{
						overlap = true;
						break;
					}
				}
				if (overlap)
				{
					break;
				}
			}
			return overlap;
		}

		/// <summary>
		/// Walks from the last segment back to the first and links pieces in that order: each
		/// offset links to its join, and then to the previous segment's offset. Segments with no
		/// offset are skipped, so the chain passes over them.
		/// </summary>
		private static void LinkSegments(object offsetSegments, int ptIndex)
		{
			object[] segments = (object[])offsetSegments;
			lxqe.mxqK previous = null;
			for (int i = segments.Length - 1; i >= 0; i--)
			{
				OffsetSegment segment = (OffsetSegment)segments[i];
				if (segment.Offsets[ptIndex] == null)
				{
					continue;
				}
				if (previous != null)
				{
					previous.Link(segment.Offsets[ptIndex]);
				}
				previous = segment.Offsets[ptIndex];
				if (segment.Joins[ptIndex] != null)
				{
					previous.Link(segment.Joins[ptIndex]);
					previous = segment.Joins[ptIndex];
				}
			}
		}

		/// <summary>
		/// For a line, if the next start lies within side of the raw end according to Im6z, the
		/// offset runs straight to the next start with no join. Otherwise the offset ends at its
		/// raw end and a join line bridges the gap. For an arc, a join is always added. Other piece
		/// kinds are left unchanged.
		/// </summary>
		private void ConnectTo(int r, lxqe.mxqK nextSegment, double side, ref vxqL prevPoint)
		{
			if (this.RawOffsets[r].hChM() == PathDataType.Line)
			{
				if (exQj.dxQC.Im6z(nextSegment.kWTe, this.RawOffsets[r].VWT5, side))
				{
					this.Offsets[r] = new NxqP.txql(prevPoint, nextSegment.kWTe);
				}
				else
				{
					this.Offsets[r] = new NxqP.txql(prevPoint, this.RawOffsets[r].VWT5);
					this.Joins[r] = new NxqP.txql(this.RawOffsets[r].VWT5, nextSegment.kWTe);
				}
				prevPoint = nextSegment.kWTe;
				return;
			}
			if (this.RawOffsets[r].hChM() == PathDataType.TrueArc)
			{
				Kxq3.kxqV arc = (Kxq3.kxqV)this.RawOffsets[r];
				double startParam = arc.KChD(prevPoint);
				// The sweep flag is kept when the raw end's KChD parameter exceeds the start's,
				// and inverted otherwise, so the new arc runs from the carried start to the raw
				// end.
				bool sweep = (arc.KChD(this.RawOffsets[r].VWT5) > startParam) ? arc.yW09 : !arc.yW09;
				this.Offsets[r] = new Kxq3.kxqV(prevPoint, this.RawOffsets[r].VWT5, arc.IW07, arc.sW0o, sweep);
				this.Joins[r] = new NxqP.txql(this.RawOffsets[r].VWT5, nextSegment.kWTe);
				prevPoint = nextSegment.kWTe;
			}
		}

		/// <summary>
		/// Like ConnectTo but with no join: a line or arc is rebuilt from the carried start to the
		/// given point, and prevPoint moves to that point.
		/// </summary>
		private void ExtendTo(int r, vxqL nextSegmentStart, ref vxqL prevPoint)
		{
			if (this.RawOffsets[r].hChM() == PathDataType.Line)
			{
				this.Offsets[r] = new NxqP.txql(prevPoint, nextSegmentStart);
				prevPoint = nextSegmentStart;
				return;
			}
			if (this.RawOffsets[r].hChM() == PathDataType.TrueArc)
			{
				Kxq3.kxqV arc = (Kxq3.kxqV)this.RawOffsets[r];
				double startParam = arc.KChD(prevPoint);
				bool sweep = (arc.KChD(nextSegmentStart) > startParam) ? arc.yW09 : !arc.yW09;
				this.Offsets[r] = new Kxq3.kxqV(prevPoint, nextSegmentStart, arc.IW07, arc.sW0o, sweep);
				prevPoint = nextSegmentStart;
			}
		}

		/// <summary>
		/// Returns an empty list when either segment has no offset at ptIndex. Otherwise it returns
		/// the first non-empty result, checking in this order: this offset against the other join,
		/// offset against offset, this join against the other join, then this join against the
		/// other offset.
		/// </summary>
		internal List<Bxqr.AxqI[]> GetIntersections(OffsetSegment xDGroupOffsetSegment, int ptIndex)
		{
			List<Bxqr.AxqI[]> result;
			if (this.Offsets[ptIndex] == null || xDGroupOffsetSegment.Offsets[ptIndex] == null)
			{
				result = new List<Bxqr.AxqI[]>();
			}
			else
			{
				List<Bxqr.AxqI[]> intersections;
				if (xDGroupOffsetSegment.Joins[ptIndex] != null)
				{
					intersections = this.Offsets[ptIndex].zChR(xDGroupOffsetSegment.Joins[ptIndex], false, false, false);
					if (intersections.Any<Bxqr.AxqI[]>())
					{
						return intersections;
					}
				}
				intersections = this.Offsets[ptIndex].zChR(xDGroupOffsetSegment.Offsets[ptIndex], false, false, false);
				if (intersections.Any<Bxqr.AxqI[]>())
				{
					result = intersections;
				}
				else if (this.Joins[ptIndex] != null)
				{
					if (xDGroupOffsetSegment.Joins[ptIndex] != null)
					{
						intersections = this.Joins[ptIndex].zChR(xDGroupOffsetSegment.Joins[ptIndex], false, false, false);
					}
					if (intersections.Any<Bxqr.AxqI[]>())
					{
						result = intersections;
					}
					else
					{
						result = this.Joins[ptIndex].zChR(xDGroupOffsetSegment.Offsets[ptIndex], false, false, false);
					}
				}
				else
				{
					result = new List<Bxqr.AxqI[]>();
				}
			}
			return result;
		}

		/// <summary>
		/// Scans joins in the range from to to (inclusive) against the references of other segments
		/// in that range. Direct neighbours need an actual zChR intersection; further ones are
		/// tested with TWT6 and epsilon. Returns true on the first hit.
		/// </summary>
		private static bool JoinsOverlap(IList<OffsetSegment> block, int ptIndex, int to, int from, double epsilon)
		{
			for (int i = to; i >= from; i--)
			{
				if (block[i].Joins[ptIndex] != null)
				{
					for (int j = to; j >= from; j--)
					{
						if (i != j)
						{
							if (Math.Abs(i - j) == 1)
							{
								if (block[i].Joins[ptIndex].zChR(block[j].Reference, false, false, false).Any<Bxqr.AxqI[]>())
								{
									return true;
								}
							}
							else if (block[i].Joins[ptIndex].TWT6(block[j].Reference, epsilon, false))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the offset and, if present, its join. The list is empty when there is no offset,
		/// even if a join exists.
		/// </summary>
		internal List<lxqe.mxqK> GetSegments(int ptIndex)
		{
			List<lxqe.mxqK> segments = new List<lxqe.mxqK>();
			if (this.Offsets[ptIndex] != null)
			{
				segments.Add(this.Offsets[ptIndex]);
				if (this.Joins[ptIndex] != null)
				{
					segments.Add(this.Joins[ptIndex]);
				}
			}
			return segments;
		}

		/// <summary>
		/// Evaluates IsNaN on the kWTe of every non-null offset and join in marginNodes; it returns
		/// nothing and changes no state.
		/// </summary>
		internal static void Validate(object xdGroupState)
		{
			foreach (OffsetSegment segment in ((XxAm.OffsetCurve)xdGroupState).marginNodes)
			{
				for (int i = 0; i < segment.PointCount; i++)
				{
					Axqg offset = segment.Offsets[i];
					Axqg join = segment.Joins[i];
					if (offset != null)
					{
						offset.kWTe.IsNaN();
					}
					if (join != null)
					{
						join.kWTe.IsNaN();
					}
				}
			}
		}

		/// <summary>
		/// Result of Reference.xChP for each point index, kept separate from Offsets so that
		/// reconnection always starts from the unmodified curve.
		/// </summary>
		internal readonly Axqg[] RawOffsets;

		/// <summary>
		/// Connected offset per point index after ExtendTo, ConnectTo, trimming or loop cuts; null
		/// means the fallback in Points is used instead.
		/// </summary>
		internal Axqg[] Offsets;

		/// <summary>
		/// Connector line or trimmed piece from this offset's end toward the next segment; null
		/// when the offsets meet directly.
		/// </summary>
		internal Axqg[] Joins;

		/// <summary>
		/// Fallback location per point index for segments without an offset; NaN until
		/// FillMissingPoints or RemoveLoops sets it.
		/// </summary>
		internal vxqL[] Points;

		internal readonly double[] Distances;

		/// <summary>
		/// Stores the side flag last passed to OffsetAt; CloneReversed flips it.
		/// </summary>
		internal bool IsReversed;

		internal int Order;

		/// <summary>
		/// Set only by the three-argument constructor.
		/// </summary>
		internal vxqL NullLocation;

		internal readonly int PointCount;

		internal Axqg Reference;
	}
}
