/*
 * Cuts lines into dash and dot pieces by a repeating pattern, storing each piece as a range from a
 * (segment index, fraction) start to an end along a path, and turns those pieces into outlines.
 * pnzx walks the pattern and calls znz9 for each interval, writing the unfinished part back into
 * the pattern so the next line continues it. BnzW outlines the pieces of consecutive lines through
 * BuildReverseOutlines or gnzh, joining a piece that ends one line with the one that starts the
 * next. unzH, tnzV and nnzb compare and merge ranges using the ordering in anzv and the touching
 * test in IsAdjacent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace trxb
{
	partial class urxV
	{
		/// <summary>
		/// Index of the segment in path.lnDP where the piece starts; Snz8 is the fraction along it,
		/// and the pair is one position as compared by anzv.
		/// </summary>
		internal int mnzN;
		/// <summary>
		/// Index of the segment where the piece ends, paired with the fraction hnzz.
		/// </summary>
		internal int Wnz0;
		/// <summary>
		/// Segment index of the piece's middle, or -1 when znz9 did not seek or reach it; pnzx
		/// keeps dot pieces only when it is not negative.
		/// </summary>
		private int midIndex;
		internal double Snz8;
		internal double znzt;
		internal double hnzz;
		/// <summary>
		/// Onzm swaps these two, and unzH copies each from whichever piece supplies that end of a
		/// merged range.
		/// </summary>
		internal irxv.srxh mcrr, wcrj;
		private QrKw.vrKW path;
		private Quaratia.Platform.Drawing.IntervalType intervalType;
		/// <summary>
		/// Used as the last segment index: unzH builds a whole-path piece ending at (bcrO, 1), and
		/// IsAdjacent lets the end of segment bcrO meet the start of segment 0.
		/// </summary>
		internal int bcrO;

		/// <summary>
		/// Follows the pattern's (length, type) entries in rcrq, starting at entry vcrY with kcrn
		/// of it already used. When the line ends inside an entry, the used length goes back
		/// through jcrg and the method returns; otherwise the entries cycle from 0 again.
		/// </summary>
		internal static List<urxV> pnzx(object line, object pattern)
		{
			List<urxV> result = new List<urxV>();
			int segmentIndex = 0;
			double startFraction = 0;
			bool flag = true;
			while (segmentIndex < ((((QrKw.vrKW)line).lnDP.Length))) {
				// Only the first pass resumes from the stored entry; later passes start the
				// pattern at entry 0.
				int num2 = ((flag) ? ((int)(((Drxn.Prxx)pattern).vcrY)) : (0));
				for (int i = num2; i < (((Drxn.Prxx)pattern).rcrq.Length); i++) {
					double first = ((flag) ? (((Drxn.Prxx)pattern).rcrq[i].First - (((Drxn.Prxx)pattern).kcrn)) : (((Drxn.Prxx)pattern).rcrq[i].First));
					// Distance from the current position to the middle of the full interval:
					// length 10 with kcrn 3 gives 7 - 5 = 2, and later entries give 5.
					double num3 = first - (((Drxn.Prxx)pattern).rcrq[i].First) / 2;
					urxV piece = znz9(segmentIndex, startFraction, first, ((QrKw.vrKW)line).lnDP, num3, out double from_pos);
					piece.intervalType = ((Drxn.Prxx)pattern).rcrq[i].Second;
					if (piece.intervalType == global::Quaratia.Platform.Drawing.IntervalType.Dash) {
						result.Add(piece);
					}
					// A dot is kept only if its middle fell on the line, while a dash is kept even
					// when cut short.
					if (piece.intervalType == global::Quaratia.Platform.Drawing.IntervalType.Dot && (piece.midIndex >= 0)) {
						result.Add(piece);
					}
					// A positive remainder means the line ended inside this interval; the piece is
					// already added, and with 4 left of a length 10 entry the pattern records 6
					// used.
					if (from_pos > 0) {
						((Drxn.Prxx)pattern).jcrg(i, true, ((Drxn.Prxx)pattern).rcrq[i].First - from_pos);
						return result;
					}
					// The next interval begins where this piece ended.
					segmentIndex = piece.Wnz0;
					startFraction = piece.hnzz;
					flag = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Consumes length along the segments' Length() from startIndex at startFraction and, when
		/// midOffset is positive, finds the point that far along. remaining comes back 0 if the
		/// piece ended within the segments, else the length left after the last one.
		/// </summary>
		internal static urxV znz9(int startIndex, double startFraction, double length, object segments, double midOffset, out double remaining)
		{
			object[] items = (object[])segments;
			double toMid = midOffset;
			int foundMid = -1;
			double midFraction = 0;
			bool seekMid = midOffset > 0;
			double fraction = startFraction;
			remaining = length;
			for (int i = startIndex; i < items.Length; i++) {
				double segmentLength = ((CrxK.hrxN)items[i]).bnzs.Length();
				// Only the first segment starts partway, since fraction is reset to 0 after each
				// segment.
				double available = segmentLength * (1 - fraction);
				if (seekMid && available > toMid) {
					foundMid = i;
					// Example: length 10 at fraction 0.2 leaves 8, and toMid 3 gives (10 - 8 + 3)
					// / 10 = 0.5.
					midFraction = (segmentLength - available + toMid) / segmentLength;
					seekMid = false;
				}
				// Strict test: an interval ending exactly at a segment's end finishes on the next
				// segment at fraction 0.
				if (available > remaining) {
					// Example: 8 left and 5 to go on a length 10 segment leaves 0.3, so the end
					// fraction is 0.7.
					double leftover = (available - remaining) / segmentLength;
					remaining = 0;
					urxV result = new urxV();
					result.mnzN = startIndex;
					result.Snz8 = startFraction;
					result.midIndex = foundMid;
					result.znzt = midFraction;
					result.Wnz0 = i;
					result.hnzz = 1 - leftover;
					result.path = (QrKw.vrKW)((CrxK.hrxN)items[i]).bnzs.WcOY;
					return result;
				}
				fraction = 0;
				remaining -= available;
				toMid -= available;
			}
			// The line ran out, so the piece runs to the end of the last segment and remaining
			// keeps what was not consumed.
			urxV rest = new urxV();
			rest.mnzN = startIndex;
			rest.Snz8 = startFraction;
			rest.midIndex = foundMid;
			rest.znzt = midFraction;
			rest.Wnz0 = items.Length - 1;
			rest.hnzz = 1;
			rest.path = (QrKw.vrKW)((CrxK.hrxN)items[0]).bnzs.WcOY;
			return rest;
		}

		/// <summary>
		/// Describes the same piece in the opposite direction: index i maps to count - 1 - i,
		/// fraction f to 1 - f, and start and end swap. With 4 segments, (1, 0.25) to (2, 0.5)
		/// becomes (1, 0.5) to (2, 0.75).
		/// </summary>
		internal urxV Onzm()
		{
			int num = path.lnDP.Length;
			urxV reversed = new urxV();
			reversed.mnzN = num - 1 - Wnz0;
			reversed.Snz8 = 1 - hnzz;
			reversed.Wnz0 = num - 1 - mnzN;
			reversed.hnzz = 1 - Snz8;
			reversed.wcrj = mcrr;
			reversed.mcrr = wcrj;
			reversed.midIndex = num - 1 - midIndex;
			reversed.znzt = 1 - znzt;
			reversed.path = path;
			reversed.intervalType = intervalType;
			reversed.bcrO = bcrO;
			return reversed;
		}

		/// <summary>
		/// Returns the pair AddClosedOutline expects: index 0 holds the side's offset curves qnz5
		/// and joins Wnzy collected backward, index 1 each trimmed segment's VFQb() result. Both
		/// are empty for a zero-length piece or when no segment has anything on that side.
		/// </summary>
		private List<GrxU.urxJ>[] BuildReverseOutlines(int side = 0)
		{
			int total = path.HnDW.Length;
			int num = 1 + Wnz0 - mnzN;
			var array = new List<GrxU.urxJ>[2]
			{
				new List<GrxU.urxJ>(),
				new List<GrxU.urxJ>()
			};

			if (Wnz0 == mnzN && global::MathUtilities.MathExtensions.IsClose(Snz8, hnzz, 0.00001)) {
				return array;
			}

			CrxK.hrxN[] segments = GetReverseSegments();
			List<GrxU.urxJ> reversedOutline = segments.Select(t => (GrxU.urxJ)t.bnzs.VFQb()).ToList();
			int last = num - 1;
			// Skips trailing segments that have no offset curve and whose wnzJ point has Kcjm()
			// true.
			while (last >= 0 && segments[last].qnz5[side] == null && segments[last].wnzJ[side].Kcjm()) {
				last--;
			}
			if (last < 0) {
				return array;
			}
			irxv.srxh end = segments[last].qnz5[side] != null ? segments[last].qnz5[side].ucO7 : segments[last].wnzJ[side];
			QrKw.vrKW next = (QrKw.vrKW)path.UcG8();
			// A piece reaching the end of the path extends index 1 to the next path's unDw point.
			if ((Wnz0 == total - 1) && global::MathUtilities.MathExtensions.IsOne(hnzz, 0.00001) && !next.unDw[side].Kcjm()) {
				reversedOutline.Add(new BrxG.Trxq(segments[num - 1].bnzs.ucO7, next.unDw[side]));
			}
			List<GrxU.urxJ> outline = CollectBackward(side, last, segments, ref end, mnzN == 0 && global::MathUtilities.MathExtensions.IsZero(Snz8, 1E-05));
			// Index 0 must not be empty because AddClosedOutline and JoinOutlines read its first
			// and last points.
			if (!outline.Any()) {
				outline.Add(new BrxG.Trxq(end, end));
			}
			return new List<GrxU.urxJ>[] { outline, reversedOutline };
		}

		/// <summary>
		/// Adds offset curves and joins from segment from down to 0, leaving in end the last point
		/// reached; closeStart adds a line to the path's unDw point when its Kcjm() is false.
		/// </summary>
		private List<GrxU.urxJ> CollectBackward(int side, int from, CrxK.hrxN[] segments, ref irxv.srxh end, bool closeStart)
		{
			List<GrxU.urxJ> list = new List<GrxU.urxJ>();
			for (int num = from; num >= 0; num--) {
				if (segments[num].qnz5[side] != null) {
					list.Add(segments[num].qnz5[side]);
					end = segments[num].qnz5[side].UcOj;
					bool hasJoin = segments[num].Wnzy[side] != null;
					if (hasJoin) {
						list.Add(segments[num].Wnzy[side]);
						end = segments[num].Wnzy[side].UcOj;
					}
				}
			}
			irxv.srxh start = path.unDw[side];
			if (closeStart && !start.Kcjm()) {
				list.Add((GrxU.urxJ)new BrxG.Trxq(end, start));
				end = path.unDw[side];
			}
			return list;
		}

		/// <summary>
		/// Mirrors midIndex into HnDW and uses 1 - znzt as the parameter. With full, the center is
		/// on the curve and the size is gnz4[0]; otherwise the size is halved and the center moves
		/// off the curve along the WFQ8 vector scaled by size over its VcjF().
		/// </summary>
		private List<GrxU.urxJ> BuildMarkerAtMidpoint(bool full)
		{
			CrxK.hrxN segment = path.HnDW[path.HnDW.Length - midIndex - 1];
			double num = 1 - znzt;
			double num2 = ((!full) ? (segment.gnz4[0] / 2) : segment.gnz4[0]);
			irxv.srxh center;
			if (full) {
				center = segment.bnzs.hFQZ(num);
			} else {
				irxv.srxh point = segment.bnzs.hFQZ(num);
				irxv.srxh normal = segment.bnzs.WFQ8(num).IcjR(!segment.gnzd);
				center = point + normal * (num2 / normal.VcjF());
			}
			return Vrxd.Qrx3.bcOv(center, num2, false);
		}

		/// <summary>
		/// Forward counterpart of CollectBackward: skips the first `first` segments, then adds each
		/// offset curve with its join, bridging once from the start point. closeStart prepends a
		/// line from the previous path's VnDM point; closeEnd adds lines to this path's VnDM point
		/// and, if next.KnDi, to the next path's unDw point.
		/// </summary>
		private List<GrxU.urxJ> CollectForward(int side, CrxK.hrxN[] segments, int first, bool closeStart, bool closeEnd, out irxv.srxh end)
		{
			var list = new List<GrxU.urxJ>();
			irxv.srxh start = ((!(segments[first].qnz5[side] != null)) ? segments[first].wnzJ[side] : segments[first].qnz5[side].ucO7);
			end = start;
			QrKw.vrKW previous = (QrKw.vrKW)path.wcGN();
			bool flag = closeStart && !previous.VnDM[side].Kcjm();
			if (flag) {
				list.Add(new BrxG.Trxq(previous.VnDM[side], end));
			}
			bool isFirst = true;
			foreach (CrxK.hrxN segment in segments) {
				if (first > 0) {
					first--;
				} else if (segment.qnz5[side] != null) {
					if (isFirst) {
						// This bridge has zero length when the start point came from this same
						// curve.
						list.Add(new BrxG.Trxq(end, segment.qnz5[side].ucO7));
						isFirst = false;
					}
					list.Add(segment.qnz5[side]);
					end = segment.qnz5[side].UcOj;
					if (segment.Wnzy[side] != null) {
						list.Add(segment.Wnzy[side]);
						end = segment.Wnzy[side].UcOj;
					}
				}
			}
			if (closeEnd) {
				irxv.srxh point = path.VnDM[side];
				if (!point.Kcjm()) {
					list.Add(new BrxG.Trxq(end, point));
					end = point;
				}
				QrKw.vrKW next = (QrKw.vrKW)path.UcG8();
				point = next.unDw[side];
				if (!point.Kcjm() && next.KnDi) {
					list.Add(new BrxG.Trxq(end, point));
					end = point;
				}
			}
			return list;
		}

		/// <summary>
		/// Uses lnDP with the first segment trimmed to start at Snz8 and the last to end at hnzz
		/// through ynzr, inner ones whole. For mnzN 2 and Wnz0 5, entries 1 and 2 are lnDP[3] and
		/// lnDP[4].
		/// </summary>
		private CrxK.hrxN[] GetForwardSegments()
		{
			int count = 1 + Wnz0 - mnzN;
			if (Wnz0 == mnzN) {
				return new CrxK.hrxN[] { path.lnDP[mnzN].ynzr(Snz8, hnzz) };
			}
			var result = new CrxK.hrxN[count];
			result[0] = path.lnDP[mnzN].ynzr(Snz8, 1);
			result[count - 1] = path.lnDP[Wnz0].ynzr(0, hnzz);
			int num = 1;
			while (num < count - 1)
			{
				result[num] = path.lnDP[num + mnzN];
				num++;
			}
			return result;
		}

		/// <summary>
		/// Takes the same range from HnDW with index i mirrored to total - 1 - i and fractions to 1
		/// - f, entry 0 still belonging to mnzN. For 6 segments, (1, 0.25) to (3, 0.5) gives
		/// HnDW[4] trimmed to 0..0.75, HnDW[3] whole, HnDW[2] trimmed to 0.5..1.
		/// </summary>
		private CrxK.hrxN[] GetReverseSegments()
		{
			int total = path.HnDW.Length;
			var count = 1 + (Wnz0) - mnzN;
			if (Wnz0 == mnzN) {
				return new CrxK.hrxN[] { path.HnDW[total - mnzN - 1].ynzr(1 - hnzz, 1 - Snz8) };
			}
			var result = new CrxK.hrxN[count];
			result[0] = path.HnDW[total - mnzN - 1].ynzr(0, 1 - Snz8);
			result[count - 1] = path.HnDW[total - Wnz0 - 1].ynzr(1 - hnzz, 1);

			int num = 1;
			while (num < count - 1)
			{
				result[num] = path.HnDW[total - mnzN - 1 - num];
				num++;
			}
			return result;
		}

		/// <summary>
		/// Replaces the segments with lines through their rounded start points, dropping those for
		/// which kFQR(0.0001) is true, and ends at the rounded end of the last original segment
		/// even when it was dropped; empty if all were dropped.
		/// </summary>
		private static List<GrxU.urxJ> RoundSegments(List<GrxU.urxJ> segments, Func<irxv.srxh, irxv.srxh> round)
		{
			var points = (from seg in segments
						where !seg.kFQR(0.0001)
						select round(seg.ucO7)).ToList();
			if (!points.Any()) {
				return new List<GrxU.urxJ>();
			}

			var previous = points.First();
			var result = new List<GrxU.urxJ>();
			foreach (var point in points.Skip(1)) {
				result.Add(new BrxG.Trxq(previous, point));
				previous = point;
			}
			result.Add(new BrxG.Trxq(previous, round(segments.Last().UcOj)));
			return result;
		}

		private static irxv.srxh FloorX(irxv.srxh point)
		{
			return new irxv.srxh(Math.Floor(point.X), point.Y);
		}

		private static irxv.srxh FloorY(irxv.srxh point)
		{
			return new irxv.srxh(point.X, Math.Floor(point.Y));
		}

		/// <summary>
		/// Uses gnzh(0) when alternate is set, else BuildReverseOutlines(0). Pieces touching
		/// neither end of their line are outlined at once; a piece reaching the line's end is held
		/// in array and joined with the piece starting the next line.
		/// </summary>
		internal static void BnzW(IEnumerable<QrKw.vrKW> lines, List<List<GrxU.urxJ>> outlines, bool alternate)
		{
			bool pending = false;
			List<GrxU.urxJ>[] array = new List<GrxU.urxJ>[2]
			{
				new List<GrxU.urxJ>(),
				new List<GrxU.urxJ>()
			};
			Func<urxV, List<GrxU.urxJ>[]> func;
			if (alternate) {
				func = (urxV x) => x.gnzh(0);
			} else {
				func = (urxV x) => x.BuildReverseOutlines(0);
			}
			foreach (var line in lines) {
				urxV atStart = null;
				urxV atEnd = null;
				foreach (var piece in line.CnDa) {
					// Both end tests use a 1e-5 tolerance, so a piece covering the whole line is
					// both atStart and atEnd.
					if (piece.mnzN == 0 && global::MathUtilities.MathExtensions.IsZero(piece.Snz8, 1E-05)) {
						atStart = piece;
					}
					if (piece.Wnz0 == line.lnDP.Length - 1 && global::MathUtilities.MathExtensions.IsOne(piece.hnzz, 1E-05)) {
						atEnd = piece;
					}
					if (atStart != piece && atEnd != piece) {
						AddClosedOutline(outlines, func(piece));
					}
				}
				if (pending) {
					// With no piece starting this line, the held outline is used as it is.
					IList<List<GrxU.urxJ>> joined = ((atStart == null) ? array : JoinOutlines(func(atStart), array));
					if (atEnd != null) {
						if (atEnd == atStart) {
							// A whole-line piece keeps the joined outline growing into the next
							// line.
							array = joined.ToArray();
						} else {
							AddClosedOutline(outlines, joined);
							array = func(atEnd);
						}
					} else {
						pending = false;
						AddClosedOutline(outlines, joined);
					}
					continue;
				}
				if (atEnd != null) {
					pending = true;
					array = func(atEnd);
					if (atStart != null && atStart != atEnd) {
						AddClosedOutline(outlines, func(atStart));
					}
					continue;
				}
				if (atStart != null) {
					AddClosedOutline(outlines, func(atStart));
					continue;
				}
			}
			// Adds an outline still held after the last line.
			if (!IsEmpty(array)) {
				AddClosedOutline(outlines, array);
			}
		}

		/// <summary>
		/// Builds one loop: side 0, a line to side 1's start, side 1, and a line back to side 0's
		/// start. A side 0 of only zero-length segments is left out, yet its end points are still
		/// used.
		/// </summary>
		private static void AddClosedOutline(List<List<GrxU.urxJ>> outlines, IList<List<GrxU.urxJ>> sides)
		{
			if (IsEmpty(sides)) {
				return;
			}
			var list = sides[0];
			var list2 = sides[1];
			var ucO = list.Last().UcOj;
			var ucO2 = list2.First().ucO7;
			var ucO3 = list2.Last().UcOj;
			var ucO4 = list.First().ucO7;
			var list3 = ((!IsDegenerate(list)) ? new List<GrxU.urxJ>(list) : new List<GrxU.urxJ>());
			list3.Add(new BrxG.Trxq(ucO, ucO2));
			list3.AddRange(list2);
			list3.Add(new BrxG.Trxq(ucO3, ucO4));
			if (list3.Any()) {
				outlines.Add(list3);
			}
		}

		/// <summary>
		/// Puts second after first on side 0 and first after second on side 1, bridging only where
		/// end points differ; if one pair is empty the other is returned.
		/// </summary>
		private static IList<List<GrxU.urxJ>> JoinOutlines(IList<List<GrxU.urxJ>> first, IList<List<GrxU.urxJ>> second)
		{
			if (IsEmpty(first)) {
				return second;
			}
			if (IsEmpty(second)) {
				return first;
			}
			var list = first[0];
			var list2 = second[0];
			var ucO = list.Last().UcOj;
			var ucO2 = first[1].First().ucO7;
			var ucO3 = second[1].Last().UcOj;
			var ucO4 = list2.First().ucO7;
			var list3 = ((!IsDegenerate(list)) ? new List<GrxU.urxJ>(list) : new List<GrxU.urxJ>());
			if (ucO != ucO4) {
				list3.Add(new BrxG.Trxq(ucO, ucO4));
			}
			if (!IsDegenerate(list2)) {
				list3.AddRange(list2);
			}
			var list4 = new List<GrxU.urxJ>(second[1]);
			if (ucO3 != ucO2) {
				list4.Add(new BrxG.Trxq(ucO3, ucO2));
			}
			list4.AddRange(first[1]);
			return new List<GrxU.urxJ>[2] { list3, list4 };
		}

		private static bool IsDegenerate(List<GrxU.urxJ> segments)
		{
			return segments.All((GrxU.urxJ segment) => segment.ucO7 == segment.UcOj);
		}

		/// <summary>
		/// True when either side has no segments, so only pairs with both sides filled are used.
		/// </summary>
		private static bool IsEmpty(IList<List<GrxU.urxJ>> forwardsBackwards)
		{
			if (forwardsBackwards[0].Any<GrxU.urxJ>()) {
				return !forwardsBackwards[1].Any<GrxU.urxJ>();
			}
			return true;
		}

		/// <summary>
		/// Touching at both ends gives the whole path (0, 0) to (bcrO, 1); touching at one end
		/// gives the leading piece's start to the trailing piece's end with their end points.
		/// Otherwise it falls back to the containment tests, or null.
		/// </summary>
		internal urxV unzH(urxV other)
		{
			bool flag = IsAdjacent(Wnz0, hnzz, other.mnzN, other.Snz8);
			bool flag2 = IsAdjacent(other.Wnz0, other.hnzz, mnzN, Snz8);
			if (flag && flag2) {
				urxV whole = new urxV();
				whole.mnzN = 0;
				whole.Snz8 = 0;
				whole.Wnz0 = bcrO;
				whole.hnzz = 1;
				return whole;
			}
			if (flag) {
				urxV joined = new urxV();
				joined.mnzN = mnzN;
				joined.Snz8 = Snz8;
				joined.mcrr = mcrr;
				joined.Wnz0 = other.Wnz0;
				joined.hnzz = other.hnzz;
				joined.wcrj = other.wcrj;
				return joined;
			}
			if (flag2) {
				urxV joined2 = new urxV();
				joined2.mnzN = other.mnzN;
				joined2.Snz8 = other.Snz8;
				joined2.mcrr = other.mcrr;
				joined2.Wnz0 = Wnz0;
				joined2.hnzz = hnzz;
				joined2.wcrj = wcrj;
				return joined2;
			}
			bool flag3 = ContainsStartOf(other);
			bool flag4 = ContainsEndOf(other);
			bool flag5 = other.ContainsStartOf(this);
			bool flag6 = other.ContainsStartOf(this);
			// When none of the containment tests holds, the pieces stay separate.
			if (!flag3 && !flag4 && !flag5 && !flag6) {
				return null;
			}
			if (flag3 && flag4 && flag5 && flag6) {
				urxV whole2 = new urxV();
				whole2.mnzN = 0;
				whole2.Snz8 = 0;
				whole2.Wnz0 = bcrO;
				whole2.hnzz = 1;
				return whole2;
			}
			// Start and end come from other when flag5 and flag6 hold, else from this piece; no
			// end points, path or type are set.
			urxV obj = new urxV
			{
				mnzN = (flag5 ? other.mnzN : mnzN),
				Snz8 = (flag5 ? other.Snz8 : Snz8),
				Wnz0 = (flag6 ? other.Wnz0 : Wnz0),
				hnzz = (flag6 ? other.hnzz : hnzz)
			}
				;
			return obj;
		}

		/// <summary>
		/// True when the anzv orderings below hold for other's end or start against this piece's
		/// bounds, or when either piece ends where the other begins by IsAdjacent.
		/// </summary>
		internal bool tnzV(urxV other)
		{
			if (IsStartBeforeEnd()) {
				if (anzv(Wnz0, hnzz, other.Wnz0, other.hnzz) && anzv(other.Wnz0, other.hnzz, mnzN, Snz8)) {
					return true;
				}
				if (anzv(Wnz0, hnzz, other.mnzN, other.Snz8) && anzv(other.mnzN, other.Snz8, mnzN, Snz8)) {
					return true;
				}
			} else {
				if (anzv(mnzN, Snz8, other.Wnz0, other.hnzz) && anzv(other.Wnz0, other.hnzz, Wnz0, hnzz)) {
					return true;
				}
				if (anzv(mnzN, Snz8, other.mnzN, other.Snz8) && anzv(other.mnzN, other.Snz8, Wnz0, hnzz)) {
					return true;
				}
			}
			if (IsAdjacent(Wnz0, hnzz, other.mnzN, other.Snz8)) {
				return true;
			}
			return IsAdjacent(other.Wnz0, other.hnzz, mnzN, Snz8);
		}

		private bool ContainsStartOf(urxV other)
		{
			if (IsStartBeforeEnd()) {
				return anzv(Wnz0, hnzz, other.mnzN, other.Snz8) && anzv(other.mnzN, other.Snz8, mnzN, Snz8);
			}
			return anzv(mnzN, Snz8, other.mnzN, other.Snz8) && anzv(other.mnzN, other.Snz8, Wnz0, hnzz);
		}

		private bool ContainsEndOf(urxV other)
		{
			if (IsStartBeforeEnd()) {
				return anzv(Wnz0, hnzz, other.Wnz0, other.hnzz) && anzv(other.Wnz0, other.hnzz, mnzN, Snz8);
			}
			return anzv(mnzN, Snz8, other.Wnz0, other.hnzz) && anzv(other.Wnz0, other.hnzz, Wnz0, hnzz);
		}

		/// <summary>
		/// Strict order on positions: index first, then fraction, with fractions within 1e-5 equal.
		/// (2, 0.3) is not before (2, 0.300001), while (1, 0.9) is before (2, 0.1).
		/// </summary>
		internal static bool anzv(int firstIndex, double firstFraction, int secondIndex, double secondFraction)
		{
			if (firstIndex != secondIndex) {
				return firstIndex < secondIndex;
			} else if (firstFraction < secondFraction) {
				return !global::MathUtilities.MathExtensions.IsClose(firstFraction, secondFraction, 1E-05);
			} else {
				return false;
			}
		}

		/// <summary>
		/// Same segment with close fractions, or neighbouring segments where one fraction is 1 and
		/// the other 0, including the seam from bcrO to 0; (3, 1) and (4, 0) touch.
		/// </summary>
		private bool IsAdjacent(int endIndex, double endFraction, int startIndex, double startFraction)
		{
			if (endIndex == startIndex) {
				return global::MathUtilities.MathExtensions.IsClose(endFraction, startFraction, 1E-05);
			}
			if (endIndex == startIndex - 1 || (startIndex == 0 && endIndex == bcrO)) {
				if (global::MathUtilities.MathExtensions.IsOne(endFraction, 1E-05)) {
					return global::MathUtilities.MathExtensions.IsZero(startFraction, 1E-05);
				}
				return false;
			}
			if (startIndex == endIndex - 1 || (endIndex == 0 && startIndex == bcrO)) {
				if (global::MathUtilities.MathExtensions.IsOne(startFraction, 1E-05)) {
					return global::MathUtilities.MathExtensions.IsZero(endFraction, 1E-05);
				}
				return false;
			}
			return false;
		}

		private bool IsStartBeforeEnd()
		{
			return anzv(mnzN, Snz8, Wnz0, hnzz);
		}

		/// <summary>
		/// Sorts both sets by end position and merges each piece into the running one while unzH
		/// succeeds, so only pieces next to each other in that order merge. Both inputs together
		/// need at least one piece, since First throws on an empty list.
		/// </summary>
		internal List<urxV> nnzb(IEnumerable<urxV> first, IEnumerable<urxV> second)
		{
			var list = first.Concat(second).ToList();
			list.Sort(new EndComparer());
			var current = list.First();
			var list2 = new List<urxV>();
			foreach (var next in list.Skip(1)) {
				var merged = current.unzH(next);
				if (merged == null) {
					list2.Add(current);
					current = next;
				} else {
					current = merged;
				}
			}
			list2.Add(current);
			return list2;
		}

		private class EndComparer : IComparer<urxV>
		{
			/// <summary>
			/// Returns -1 when x ends strictly before y and 1 otherwise, ties included, so never 0.
			/// </summary>
			public int Compare(urxV x, urxV y)
			{
				return anzv(x.Wnz0, x.hnzz, y.Wnz0, y.hnzz) ? -1 : 1;
			}
		}
	}
}
