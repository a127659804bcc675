/*
 * Builds offset outlines for one side of a chain of OffsetCurve objects and removes the parts that
 * cross the source path. rWqK and pWqQ share one pipeline: build an outline with QWqu, normalise
 * it with fWqH and BWqV, index the source in a Manifold with 0.5, group the overlapping pairs of
 * outline and source segments that Jx7X.omjj reports, then test those pairs for real crossings.
 * rWqK drops any whole candidate loop that lies partly inside and partly outside the source. pWqQ
 * marks regions that intersect the source and combines them through PxQq. The remaining helpers
 * measure bounding boxes, build wedge and closing triangles per curve, and trim chains of
 * OffsetSegment pieces at a split point.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using Bxqr;
using CxQ7;
using UxuM = global::Quaratia.SizeD;
using dxQu;
using exQj;
using frU;
using gxqi;
using lxqe;
using oP8;
using Oxq5;
using rx7U;
using Txq7;
using vxqL = global::Geometry.Vector2D;
using XxAm;
using YgM;
using Shared.Numerics;
using YxaO;

namespace qxug
{
	public partial class jxuU
	{
		internal static List<List<Axqg>> rWqK(List<OffsetCurve> segments, int side, List<Axqg> source, LineJoin lineJoin, out double[] widths)
		{
			jxuU.bwb filter = new jxuU.bwb();
			List<OffsetSegment> pieces = new List<OffsetSegment>();
			widths = null;
			// The loop runs from last to first, so widths comes from the last qualifying LmUt
			// curve in list order.
			for (int index = segments.Count - 1; index >= 0; index--)
			{
				OffsetCurve segment = segments[index];
				if (segment.LmUt)
				{
					pieces.AddRange(segment.GetBaseNodesWithMargin(side));
					if (widths == null && Wgh.zgc.PTqx<OffsetSegment>(segment.baseNodes))
					{
						widths = Wgh.zgc.First<OffsetSegment>((IEnumerable<OffsetSegment>)segment.baseNodes).Distances;
					}
				}
			}
			List<Axqg> outline = QWqu(segments, true, true, side, lineJoin);
			List<List<Axqg>> outlines = new List<List<Axqg>>();
			outlines.Add(outline);
			fWqH<Axqg>(ref outlines);
			BWqV<Axqg>(outlines);
			if (!Wgh.zgc.PTqx<List<Axqg>>(outlines))
			{
				return outlines;
			}
			// Candidate loops are the outlines passed through Wmjf with NaN and then UmLm.
			List<List<Axqg>> candidates = Jx7X.UmLm<Axqg>(Jx7X.Wmjf<Axqg>(outlines, double.NaN));
			if (!Wgh.zgc.PTqx<List<Axqg>>(candidates))
			{
				return candidates;
			}
			List<List<Axqg>> sources = new List<List<Axqg>>();
			sources.Add(source);
			if (!Wgh.zgc.PTqx<Axqg>(source))
			{
				// This early return is the source itself wrapped in a list, not a filtered
				// outline.
				return sources;
			}
			fWqH<Axqg>(ref sources);
			BWqV<Axqg>(sources);
			Manifold<Axqg> sourceIndex = new Manifold<Axqg>(sources, 0.5);
			filter.rejected = new List<List<Axqg>>();
			fWqH<Axqg>(ref candidates);
			BWqV<Axqg>(candidates);
			// When the width on this side is zero within 1e-05, the result is a copy of the source
			// with every copied segment's sWTU set, and no filtering is done.
			if (NumberExtensions.IsZero(widths[side], 1e-05))
			{
				List<Axqg> copy = Axqg.TWTr<Axqg>(source);
				foreach (Axqg item in copy)
				{
					item.sWTU = true;
				}
				List<List<Axqg>> copies = new List<List<Axqg>>();
				copies.Add(copy);
				return copies;
			}
			// If the source fits in a box of widths[0] but the outline does not fit in
			// widths[side], the result is empty. For example, with widths of 2 and 3, a source
			// spanning 1.5 by 1 and an outline spanning 4 wide give an empty list.
			if (xWqG(source, widths[0]) && !xWqG(outline, widths[side]))
			{
				return new List<List<Axqg>>();
			}
			if (!Wgh.zgc.PTqx<List<Axqg>>(candidates))
			{
				return candidates;
			}
			Manifold<Axqg> candidateIndex = new Manifold<Axqg>(candidates, 0.5);
			IEnumerable<ValueTypes.ValuePair<int, int>> overlaps = Jx7X.omjj<Axqg>(candidateIndex.Segments, sourceIndex.Segments);
			bool overlapping = false;
			// Pairs are grouped by candidate index, so the pairs (3,7), (3,9) and (5,7) become
			// {3:[7,9], 5:[7]}.
			Dictionary<int, List<int>> matches = new Dictionary<int, List<int>>();
			foreach (ValueTypes.ValuePair<int, int> pair in overlaps)
			{
				if (matches.ContainsKey(pair.First))
				{
					matches[pair.First].Add(pair.Second);
				}
				else
				{
					matches[pair.First] = new List<int>
					{
						pair.Second
					};
				}
			}
			foreach (KeyValuePair<int, List<int>> match in matches)
			{
				jxuU.bwc scope = new jxuU.bwc();
				scope.slicedSegment = candidateIndex.Segments[match.Key];
				// The owning loop is the first candidate accepted by owp for the captured
				// slicedSegment. Once a loop is rejected, its other segments are skipped.
				List<Axqg> owner = Wgh.zgc.First<List<Axqg>>((IEnumerable<List<Axqg>>)candidates, new igb<List<Axqg>, bool>(scope.owp));
				if (filter.rejected.Contains(owner))
				{
					continue;
				}
				List<AxqI[]> crossings = new List<AxqI[]>();
				foreach (int sourcePosition in match.Value)
				{
					Axqg other = sourceIndex.Segments[sourcePosition];
					List<AxqI[]> hits = scope.slicedSegment.zChR(other, false, false, false);
					// Hits count only when FCxU, with tolerance 0.0001, reports nothing for the
					// pair. The overlapping flag is passed by ref and shared across all pairs.
					if (Wgh.zgc.PTqx<AxqI[]>(hits) && !Wgh.zgc.PTqx<AxqI>(scope.slicedSegment.FCxU(other, 0.0001, ref overlapping)))
					{
						crossings.AddRange(hits);
					}
				}
				if (!Wgh.zgc.PTqx<AxqI[]>(crossings))
				{
					continue;
				}
				bool startInside = sourceIndex.isInside(scope.slicedSegment.kWTe);
				bool endInside = sourceIndex.isInside(scope.slicedSegment.VWT5);
				bool anyInside = startInside | endInside;
				bool anyOutside = !startInside || !endInside;
				// If the two endpoints already differ in inside status, the segment is both inside
				// and outside. Otherwise the code samples the midpoint between each pair of
				// consecutive sorted crossing positions. For example, previous 0.2 and position
				// 0.6 give a sample at 0.4.
				if (startInside == endInside)
				{
					IEnumerable<double> positions = Wgh.zgc.Select<AxqI[], double>((IEnumerable<AxqI[]>)crossings, jxuU.bvr.osz ?? (jxuU.bvr.osz = new igb<AxqI[], double>(jxuU.bvr.osc.oup)));
					Orp<double> sorted = Wgh.zgc.XTqv<double, double>(positions, jxuU.bvr.ota ?? (jxuU.bvr.ota = new igb<double, double>(jxuU.bvr.osc.ouq)));
					double previous = Wgh.zgc.First<double>((IEnumerable<double>)sorted);
					foreach (double position in Wgh.zgc.fTqz<double>(sorted, 1))
					{
						double middle = (position + previous) / 2.0;
						bool inside = sourceIndex.isInside(scope.slicedSegment.XCxR(middle));
						anyInside |= inside;
						anyOutside |= !inside;
						// Sampling stops as soon as both an inside point and an outside point have
						// been seen.
						if (anyInside & anyOutside)
						{
							break;
						}
						previous = position;
					}
				}
				// A loop with any segment lying on both sides of the source is rejected as a
				// whole.
				if (anyInside & anyOutside)
				{
					filter.rejected.Add(owner);
				}
			}
			// The result is the candidates that filter.owo accepts, and that predicate reads
			// filter.rejected.
			return Wgh.zgc.ITqD<List<Axqg>>(Wgh.zgc.bTuF<List<Axqg>>(candidates, new igb<List<Axqg>, bool>(filter.owo)));
		}

		/// <summary>
		/// Unlike rWqK, this method works on regions and merges the ones that touch the source
		/// instead of dropping loops.
		/// </summary>
		private static List<List<Axqg>> pWqQ(List<OffsetCurve> segments, int side, List<Axqg> source, LineJoin lineJoin)
		{
			List<Axqg> outline = QWqu(segments, true, true, side, lineJoin);
			List<List<Axqg>> outlines = new List<List<Axqg>>();
			outlines.Add(outline);
			fWqH<Axqg>(ref outlines);
			BWqV<Axqg>(outlines);
			if (!Wgh.zgc.PTqx<List<Axqg>>(outlines))
			{
				return outlines;
			}
			List<Jx7X> loops = Jx7X.Wmjf<Axqg>(outlines, double.NaN);
			List<List<Axqg>> sources = new List<List<Axqg>>();
			sources.Add(source);
			fWqH<Axqg>(ref sources);
			BWqV<Axqg>(sources);
			if (!Wgh.zgc.PTqx<List<Axqg>>(sources))
			{
				return sources;
			}
			Manifold<Axqg> sourceIndex = new Manifold<Axqg>(sources, 0.5);
			// Here the widths come from the first base node of the first curve.
			double[] widths = segments[0].baseNodes[0].Distances;
			if (xWqG(source, widths[0]) && !xWqG(outline, widths[side]))
			{
				return new List<List<Axqg>>();
			}
			List<WxQQ> regions = Jx7X.FmLB(loops);
			int count = 0;
			foreach (WxQQ region in regions)
			{
				// Edges accepted by otb get consecutive wWTS numbers across all regions. Those
				// numbers later serve as indices into the edges array and as keys in matches.
				foreach (Axqg edge in Wgh.zgc.bTuF<Axqg>(region.mmYY, jxuU.bvr.otb ?? (jxuU.bvr.otb = new igb<Axqg, bool>(jxuU.bvr.osc.our))))
				{
					edge.wWTS = count;
					count++;
				}
				region.mmYY.RemoveAll(jxuU.bvr.otc ?? (jxuU.bvr.otc = new Predicate<Axqg>(jxuU.bvr.osc.ous)));
			}
			// The array size equals the number of numbered edges. Each remaining edge is stored at
			// its own wWTS slot.
			Axqg[] edges = new Axqg[count];
			foreach (WxQQ region in regions)
			{
				foreach (Axqg edge in region.mmYY)
				{
					edges[edge.wWTS] = edge;
				}
				// The otd removal runs after the edges are placed in the array, so later region
				// scans skip those edges.
				region.mmYY.RemoveAll(jxuU.bvr.otd ?? (jxuU.bvr.otd = new Predicate<Axqg>(jxuU.bvr.osc.ouu)));
			}
			IEnumerable<ValueTypes.ValuePair<int, int>> overlaps = Jx7X.omjj<Axqg>(edges, sourceIndex.Segments);
			Dictionary<int, List<int>> matches = new Dictionary<int, List<int>>();
			foreach (ValueTypes.ValuePair<int, int> pair in overlaps)
			{
				if (matches.ContainsKey(pair.First))
				{
					matches[pair.First].Add(pair.Second);
				}
				else
				{
					matches[pair.First] = new List<int>
					{
						pair.Second
					};
				}
			}
			foreach (WxQQ region in regions)
			{
				foreach (Axqg edge in region.mmYY)
				{
					// A region is marked mmY6 at the first edge with a real zChR intersection. The
					// check after the inner loop then stops scanning that region's other edges.
					if (matches.ContainsKey(edge.wWTS))
					{
						foreach (int sourcePosition in matches[edge.wWTS])
						{
							if (Wgh.zgc.PTqx<AxqI[]>(edges[edge.wWTS].zChR(sourceIndex.Segments[sourcePosition], false, false, false)))
							{
								region.mmY6 = true;
								break;
							}
						}
					}
					if (region.mmY6)
					{
						break;
					}
				}
			}
			List<PxQq> groups = PxQq.sm6w(regions);
			foreach (WxQQ region in regions)
			{
				// jmYr makes sure each marked region is passed to lm6t only once.
				if (region.mmY6 && !region.jmYr)
				{
					PxQq.lm6t(groups, region.ymYj, region.NmYA);
					region.jmYr = true;
				}
			}
			return PxQq.am6h(groups);
		}

		/// <summary>
		/// Grows the bounding box of the segments' bounds one segment at a time. It returns false
		/// as soon as the width or height exceeds limit. It returns true otherwise, including for
		/// empty input.
		/// </summary>
		internal static bool xWqG(IEnumerable<Axqg> segments, double limit)
		{
			// These seeds start the box inverted, so the first bounds read, for example Left 2 and
			// Right 5, set the width to 3.
			double left = 10000000.0;
			double right = -1.0;
			double top = 10000000.0;
			double bottom = -1.0;
			foreach (Qxqy bounds in Wgh.zgc.Select<Axqg, Qxqy>(segments, jxuU.bvr.ote ?? (jxuU.bvr.ote = new igb<Axqg, Qxqy>(jxuU.bvr.osc.ouv))))
			{
				left = Math.Min(left, bounds.Left);
				right = Math.Max(right, bounds.Right);
				top = Math.Min(top, bounds.Top);
				bottom = Math.Max(bottom, bounds.Bottom);
				if (right - left > limit)
				{
					return false;
				}
				if (bottom - top > limit)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gives the largest per-axis distance from the point to the rectangle, or 0 when the point
		/// is inside. For example, point (12,5) against bounds 0 to 10 on both axes gives max(2,-5)
		/// = 2.
		/// </summary>
		private double NWqE(vxqL point, Qxqy bounds)
		{
			double horizontal = Math.Max(point.X - bounds.Right, bounds.Left - point.X);
			double vertical = Math.Max(point.Y - bounds.Bottom, bounds.Top - point.Y);
			return Math.Max(Math.Max(horizontal, vertical), 0.0);
		}

		private static Qxqy nWqI(IEnumerable<mxqK> items)
		{
			Qxqy bounds = dxQC.sm6X(Wgh.zgc.Select<mxqK, Qxqy>(items, jxuU.bvr.otf ?? (jxuU.bvr.otf = new igb<mxqK, Qxqy>(jxuU.bvr.osc.ouw))), false);
			return bounds.MWMV(0);
		}

		/// <summary>
		/// Returns true when the items are thin under tolerance: either the combined bounds are
		/// narrower than tolerance on some axis, or all kWTe start points fall within a band
		/// thinner than tolerance across one diagonal direction of the box.
		/// </summary>
		private static bool nWql(List<mxqK> items, double tolerance)
		{
			Qxqy bounds = jxuU.nWqI(items);
			UxuM size = bounds.Size;
			bool result;
			bool tooSmall = size.Width < tolerance || size.Height < tolerance;
			if (tooSmall)
			{
				result = true;
			}
			else
			{
				double diagonalLength = Math.Sqrt(size.Width * size.Width + size.Height * size.Height);
				vxqL diagonal = new vxqL(size.Width, size.Height);
				// Minimum and maximum start at 0, so the spread always includes the reference
				// corner's own value.
				double minimum = 0.0;
				double maximum = 0.0;
				foreach (mxqK item in items)
				{
					double distance = (item.kWTe - bounds.wChI() ^ diagonal) / diagonalLength;
					minimum = Math.Min(minimum, distance);
					maximum = Math.Max(maximum, distance);
					// The loop stops early once the spread passes tolerance, because the band test
					// can no longer pass.
					bool exceeded = maximum - minimum > tolerance;
					if (exceeded)
					{
						break;
					}
				}
				bool narrow = maximum - minimum < tolerance;
				if (narrow)
				{
					result = true;
				}
				else
				{
					// The second pass repeats the test with the other diagonal direction, measured
					// from the dCh9 corner.
					minimum = 0.0;
					maximum = 0.0;
					vxqL antiDiagonal = new vxqL(-size.Width, size.Height);
					foreach (mxqK item in items)
					{
						double distance = (item.kWTe - bounds.dCh9() ^ antiDiagonal) / diagonalLength;
						minimum = Math.Min(minimum, distance);
						maximum = Math.Max(maximum, distance);
						bool exceeded = maximum - minimum > tolerance;
						if (exceeded)
						{
							break;
						}
					}
					result = (maximum - minimum < tolerance);
				}
			}
			return result;
		}

		/// <summary>
		/// Collects (bounds, segment list) entries for one side: wedge triangles at joins between
		/// curves, closing triangles, and each base node's outline.
		/// </summary>
		internal static List<ValueTypes.ValuePair<Qxqy, List<Axqg>>> zWqZ(List<OffsetCurve> segments, int side)
		{
			List<ValueTypes.ValuePair<Qxqy, List<Axqg>>> list = new List<ValueTypes.ValuePair<Qxqy, List<Axqg>>>();
			OffsetSegment piece = Wgh.zgc.Last<OffsetSegment>((IList<OffsetSegment>)Wgh.zgc.Last<OffsetCurve>((IList<OffsetCurve>)segments).baseNodes);
			vxqL lastPoint;
			// previousPoint is seeded from the last curve's last piece, and previousEnd from the
			// last curve's end. A closed chain therefore also gets a wedge at its first curve.
			bool hasOffset = piece.Offsets[side] != null;
			if (hasOffset)
			{
				lastPoint = piece.Offsets[side].kWTe;
			}
			else
			{
				lastPoint = piece.Points[side];
			}
			vxqL previousPoint = lastPoint;
			vxqL previousEnd = Wgh.zgc.Last<OffsetCurve>((IList<OffsetCurve>)segments).VWT5;
			foreach (OffsetCurve segment in segments)
			{
				// A gap between the previous end and this curve's start resets previousPoint to
				// NaN, so no wedge is built there.
				bool disconnected = previousEnd != segment.kWTe;
				if (disconnected)
				{
					previousPoint = vxqL.NaN;
				}
				previousEnd = segment.VWT5;
				// A wedge needs both points defined and different. Its triangle is the curve
				// start, the previous offset point, and this curve's start offset.
				bool needsWedge = !previousPoint.IsNaN() && !segment.startOffsets[side].IsNaN() && previousPoint != segment.startOffsets[side];
				if (needsWedge)
				{
					List<vxqL> wedge = new List<vxqL>();
					wedge.Add(segment.kWTe);
					wedge.Add(previousPoint);
					wedge.Add(segment.startOffsets[side]);
					ValueTypes.ValuePair<Qxqy, List<Axqg>> entry = default(ValueTypes.ValuePair<Qxqy, List<Axqg>>);
					entry.First = dxQC.Nm6A(wedge);
					entry.Second = Axqg.UWTX(wedge);
					list.Add(entry);
					previousPoint = segment.startOffsets[side];
				}
				piece = Wgh.zgc.Last<OffsetSegment>((IList<OffsetSegment>)segment.baseNodes);
				vxqL endPoint;
				bool hasEndOffset = piece.Offsets[side] != null;
				if (hasEndOffset)
				{
					endPoint = piece.Offsets[side].VWT5;
				}
				else
				{
					endPoint = piece.Points[side];
				}
				// The closing triangle joins the curve start, previousPoint, and the offset end of
				// the curve's last piece.
				bool needsClosing = endPoint != previousPoint && !segment.startOffsets[side].IsNaN();
				if (needsClosing)
				{
					List<vxqL> closing = new List<vxqL>();
					closing.Add(segment.kWTe);
					closing.Add(previousPoint);
					closing.Add(endPoint);
					ValueTypes.ValuePair<Qxqy, List<Axqg>> entry = default(ValueTypes.ValuePair<Qxqy, List<Axqg>>);
					entry.First = dxQC.Nm6A(closing);
					entry.Second = Axqg.UWTX(closing);
					list.Add(entry);
				}
				OffsetSegment[] pieces = segment.baseNodes;
				for (int i = 0; i < pieces.Length; i++)
				{
					Qxqy bounds;
					List<Axqg> outline = pieces[i].GetOutline(out bounds, side);
					ValueTypes.ValuePair<Qxqy, List<Axqg>> entry = default(ValueTypes.ValuePair<Qxqy, List<Axqg>>);
					entry.First = bounds;
					entry.Second = outline;
					list.Add(entry);
				}
				piece = Wgh.zgc.First<OffsetSegment>((IEnumerable<OffsetSegment>)segment.baseNodes);
				vxqL startPoint;
				if (piece.Offsets[side] != null)
				{
					startPoint = piece.Offsets[side].kWTe;
				}
				else
				{
					startPoint = piece.Points[side];
				}
				// The next curve's wedge is measured from the start of this curve's first piece.
				previousPoint = startPoint;
			}
			return list;
		}

		internal static bool yWqC(IEnumerable<OffsetSegment> first, IEnumerable<OffsetSegment> second, int side)
		{
			bool result;
			// This returns false when either list is empty. Otherwise the first piece of each list
			// must have a non-null Offsets on this side.
			bool secondEmpty = !Wgh.zgc.PTqx<OffsetSegment>(second);
			if (secondEmpty)
			{
				result = false;
			}
			else
			{
				bool firstEmpty = !Wgh.zgc.PTqx<OffsetSegment>(first);
				if (firstEmpty)
				{
					result = false;
				}
				else
				{
					// A cast that fails here throws an exception. The result is true only when
					// both owning curves have LmUt set.
					OffsetCurve secondOwner = (OffsetCurve)Wgh.zgc.First<OffsetSegment>(second).Offsets[side].aWTY;
					OffsetCurve firstOwner = (OffsetCurve)Wgh.zgc.First<OffsetSegment>(first).Offsets[side].aWTY;
					result = (secondOwner.LmUt && firstOwner.LmUt);
				}
			}
			return result;
		}

		/// <summary>
		/// Sets isVisited and isTruncated on the first curve to opposite values. For example, a
		/// linked curve that turns left gets isVisited true and isTruncated false, and a zero turn
		/// counts as not left.
		/// </summary>
		private static void xWqb(object a, object b)
		{
			OffsetCurve first = (OffsetCurve)a;
			OffsetCurve second = (OffsetCurve)b;
			bool linked = second.side != -1;
			vxqL incoming = first.GetStartRange().VWT5 - first.kWTe;
			vxqL outgoing = second.VWT5 - second.GetEndRange().kWTe;
			bool turnsLeft = (incoming ^ outgoing) > 0.0;
			first.isVisited = !linked ^ turnsLeft;
			first.isTruncated = linked ^ turnsLeft;
		}

		/// <summary>
		/// Returns true when points is empty or when Im6z rejects every point against end. The
		/// length passed is the Manhattan length of start minus end.
		/// </summary>
		private static bool iWqD(vxqL start, vxqL end, List<vxqL> points)
		{
			bool result;
			bool empty = !Wgh.zgc.PTqx<vxqL>(points);
			if (empty)
			{
				result = true;
			}
			else
			{
				vxqL offset = start - end;
				double length = offset.ManhattanLength();
				foreach (vxqL point in points)
				{
					bool near = dxQC.Im6z(point, end, length);
					if (near)
					{
						result = false;
						return result;
					}
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A NaN split point leaves every piece unchanged.
		/// </summary>
		internal static void PWq7(IEnumerable<OffsetSegment> pieces, int side, object c, vxqL d, object e)
		{
			bool empty = d.IsNaN();
			if (!empty)
			{
				OffsetSegment target = (OffsetSegment)c;
				Axqg segment = (Axqg)e;
				bool before = true;
				foreach (OffsetSegment piece in pieces)
				{
					// The == here compares object references. Every piece before c in enumeration
					// order loses its Joins, Offsets and Points on this side, and if c is not in
					// the list, every piece is cleared.
					bool isTarget = c == piece;
					if (isTarget)
					{
						before = false;
					}
					if (before)
					{
						piece.Joins[side] = null;
						piece.Offsets[side] = null;
						piece.Points[side] = vxqL.NaN;
					}
				}
				// The segment e is split at d, and only the last part is kept. That part takes
				// over e's aWTY.
				Axqg part = Wgh.zgc.Last<Axqg>(segment.bWTp(d));
				part.aWTY = segment.aWTY;
				// The split keeps the last part from d onward. When it replaces the main segment,
				// the extra Offsets segment is cleared.
				bool isMain = e == target.Joins[side];
				if (isMain)
				{
					target.Joins[side] = part;
					target.Offsets[side] = null;
				}
				else
				{
					target.Offsets[side] = part;
				}
			}
		}

		/// <summary>
		/// This mirrors PWq7: it clears every piece after c and keeps the first part of the split.
		/// </summary>
		internal static void vWqo(IEnumerable<OffsetSegment> pieces, int side, object c, vxqL d, object e)
		{
			bool empty = d.IsNaN();
			if (!empty)
			{
				OffsetSegment target = (OffsetSegment)c;
				Axqg segment = (Axqg)e;
				bool after = false;
				foreach (OffsetSegment piece in pieces)
				{
					if (after)
					{
						piece.Joins[side] = null;
						piece.Offsets[side] = null;
						piece.Points[side] = vxqL.NaN;
					}
					bool isTarget = c == piece;
					if (isTarget)
					{
						after = true;
					}
				}
				Axqg part = Wgh.zgc.First<Axqg>(segment.bWTp(d));
				part.aWTY = segment.aWTY;
				// When the split is not the main segment, it becomes Offsets and Joins is dropped.
				bool isMain = e == target.Joins[side];
				if (isMain)
				{
					// When the main segment is replaced here, any Offsets entry is kept, unlike in
					// PWq7.
					target.Joins[side] = part;
				}
				else
				{
					target.Offsets[side] = part;
					target.Joins[side] = null;
				}
			}
		}
	}
}
