/*
 * Builds, for one segment of a contour, a result per distance index from the segment's jFWb copy,
 * and turns those results into pieces that follow one another end to end. nnzq fills VnzS for
 * every segment of a vrKW's lnDP before it walks them in order: each piece ends where it crosses
 * the next one, or gets a join line to the next start. Sntt then builds the reversed list that
 * OffsetContour stores in HnDW. FillMissingEnds gives each segment left without a piece a point
 * from the nearest piece before it. TrimCrossings cuts pieces where segments further apart cross
 * and clears the segments in between, and Rnz2 and KnzI run these steps over arrays of contours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using DrxM;
using GrxU;
using irxv;
using Kdn;
using QrKw;
using Trxu;
using vrx0;

namespace CrxK
{
	internal class hrxN
	{
		/// <summary>
		/// Used only by ynzr's object initializer, so that result has Anz6 zero and no VnzS or gnz4
		/// arrays.
		/// </summary>
		private hrxN()
		{
		}

		internal hrxN(urxJ baseSegment, int offsetCount)
		{
			this.Anz6 = offsetCount;
			this.bnzs = baseSegment;
			this.VnzS = new urxJ[offsetCount];
			this.qnz5 = new urxJ[offsetCount];
			this.Wnzy = new urxJ[offsetCount];
			this.wnzJ = new srxh[offsetCount];
			// Every wnzJ slot starts as TcjZ, the value the later loops test with Kcjm to tell
			// whether a point has been set.
			for (int i = 0; i < offsetCount; i++)
			{
				this.wnzJ[i] = srxh.TcjZ;
			}
			this.gnz4 = new double[offsetCount];
		}

		internal hrxN(urxJ baseSegment, int offsetCount, srxh point) : this(baseSegment, offsetCount)
		{
			this.wnzA = point;
		}

		/// <summary>
		/// Returns the segments in reverse order, each made by Reversed. Join pieces (Wnzy) are not
		/// copied by Reversed and are placed here instead. Example: for source [A, B, C] the result
		/// is [C', B', A'], and B's join is put on C', the entry before B', so it still sits
		/// between the same pair. If C' has no piece at that index, the search moves further back.
		/// </summary>
		internal static hrxN[] Sntt(object segments)
		{
			int count = ((Array)segments).Length;
			hrxN[] reversed = new hrxN[count];
			int offsetCount = ((hrxN)((object[])segments)[0]).Anz6;
			for (int i = 0; i < count; i++)
			{
				hrxN source = (hrxN)((object[])segments)[count - i - 1];
				reversed[i] = source.Reversed();
				for (int index = 0; index < offsetCount; index++)
				{
					if (source.Wnzy[index] == null)
					{
						continue;
					}
					// The search walks down from the entry just before the current one until it
					// finds an entry that holds a piece at this index.
					int target = i - 1;
					while (reversed[target].qnz5[index] == null)
					{
						target--;
					}
					reversed[target].Wnzy[index] = (urxJ)source.Wnzy[index].VFQb();
					reversed[target].Wnzy[index].WcOY = source.Wnzy[index].WcOY;
				}
			}
			return reversed;
		}

		/// <summary>
		/// Flips gnzd and copies the base, the pieces, the VnzS values and the distances through
		/// VFQb, keeping WcOY. Slots without a piece keep their wnzJ point. Wnzy stays empty here
		/// because Sntt fills it.
		/// </summary>
		private hrxN Reversed()
		{
			hrxN result = new hrxN((urxJ)this.bnzs.VFQb(), this.qnz5.Length);
			result.bnzs.WcOY = this.bnzs.WcOY;
			result.gnzd = !this.gnzd;
			for (int i = 0; i < this.Anz6; i++)
			{
				if (this.qnz5[i] != null)
				{
					result.qnz5[i] = (urxJ)this.qnz5[i].VFQb();
					result.VnzS[i] = (urxJ)this.VnzS[i].VFQb();
					result.qnz5[i].WcOY = this.qnz5[i].WcOY;
				}
				else
				{
					result.wnzJ[i] = this.wnzJ[i];
				}
				result.gnz4[i] = this.gnz4[i];
			}
			return result;
		}

		/// <summary>
		/// Returns this same instance when startFraction is within 1E-05 of 0 and endFraction
		/// within 1E-05 of 1. Otherwise it returns a new object whose base is cut at both fractions
		/// and whose pieces are cut where the jFWb copy of the cut base ends.
		/// </summary>
		internal hrxN ynzr(double startFraction, double endFraction)
		{
			bool trimStart = !global::MathUtilities.MathExtensions.IsZero(startFraction, 1E-05);
			bool trimEnd = !global::MathUtilities.MathExtensions.IsOne(endFraction, 1E-05);
			if (!trimEnd && !trimStart)
			{
				return this;
			}
			urxJ[] offsets = new urxJ[this.Anz6];
			urxJ trimmed;
			if (this.bnzs.HFW8() == PathDataType.Line)
			{
				trimmed = new BrxG.Trxq(this.bnzs.ucO7, this.bnzs.UcOj);
				if (trimStart)
				{
					// Both cut points come from hFQZ on the untrimmed base. The end cut is
					// therefore placed against the original segment, not against the piece already
					// shortened at the start.
					trimmed = trimmed.ycOI(this.bnzs.hFQZ(startFraction)).Last();
				}
				if (trimEnd)
				{
					trimmed = trimmed.ycOI(this.bnzs.hFQZ(endFraction)).First();
				}
				for (int index = 0; index < this.Anz6; index++)
				{
					// Uses the same side rule as nnzq, where gnzd holds the reverse flag and jFWb
					// gets its negation, so the copy lies on the side the pieces were built on.
					urxJ shifted = trimmed.jFWb(this.gnz4[index], !this.gnzd);
					if (this.qnz5[index] == null)
					{
						continue;
					}
					srxh end = this.qnz5[index].UcOj;
					srxh start = this.qnz5[index].ucO7;
					bool removed = false;
					if (trimEnd)
					{
						// XFWi gives where the copy's end lies along the existing piece. A value
						// at or below -1E-05 means it lies before the piece begins, and the piece
						// is dropped.
						double endPosition = this.qnz5[index].XFWi(shifted.UcOj);
						if (endPosition > -1E-05)
						{
							if (this.Wnzy != null || endPosition < 1.00001)
							{
								end = this.qnz5[index].ycOI(shifted.UcOj).First().UcOj;
							}
						}
						else
						{
							removed = true;
						}
					}
					if (trimStart)
					{
						double startPosition = this.qnz5[index].XFWi(shifted.ucO7);
						// The start is cut only from -0.0001 up to 1.00001. Above that the whole
						// piece lies before the trimmed start and is dropped, and between -1E-05
						// and -0.0001 nothing changes.
						if (startPosition <= 1.00001)
						{
							if (startPosition >= -0.0001)
							{
								start = this.qnz5[index].ycOI(shifted.ucO7).Last().ucO7;
							}
						}
						else
						{
							removed = true;
						}
					}
					offsets[index] = removed ? null : new BrxG.Trxq(start, end);
				}
			}
			else
			{
				Vrxd.Qrx3 arc = (Vrxd.Qrx3)this.bnzs;
				trimmed = new Vrxd.Qrx3(this.bnzs.ucO7, this.bnzs.UcOj, arc.WcOX, arc.UcOB, arc.ycO0);
				if (trimStart)
				{
					trimmed = trimmed.ycOI(this.bnzs.hFQZ(startFraction)).Last();
				}
				if (trimEnd)
				{
					trimmed = trimmed.ycOI(this.bnzs.hFQZ(endFraction)).First();
				}
				for (int index = 0; index < this.Anz6; index++)
				{
					// Unlike the line branch, this branch also skips the index when jFWb returns
					// null.
					urxJ shifted = trimmed.jFWb(this.gnz4[index], !this.gnzd);
					if (this.qnz5[index] == null || shifted == null)
					{
						continue;
					}
					srxh end = this.qnz5[index].UcOj;
					srxh start = this.qnz5[index].ucO7;
					bool removed = false;
					if (trimEnd)
					{
						double endPosition = this.qnz5[index].XFWi(shifted.UcOj);
						// Example: an end position of 0.5 cuts the piece there, while 0.000001 is
						// treated as zero and drops the piece. A value near 1 keeps the old end
						// only when the Wnzy array is null.
						if (!(endPosition > 0.0) || global::MathUtilities.MathExtensions.IsZero(endPosition, 1E-05))
						{
							removed = true;
						}
						else if (this.Wnzy != null || (endPosition < 1.0 && !global::MathUtilities.MathExtensions.IsOne(endPosition, 1E-05)))
						{
							end = this.qnz5[index].ycOI(shifted.UcOj).First().UcOj;
						}
					}
					if (trimStart)
					{
						double startPosition = this.qnz5[index].XFWi(shifted.ucO7);
						if (!(startPosition < 1.0) || global::MathUtilities.MathExtensions.IsOne(startPosition, 1E-05))
						{
							removed = true;
						}
						else if (startPosition > 0.0 && !global::MathUtilities.MathExtensions.IsZero(startPosition, 1E-05))
						{
							start = this.qnz5[index].ycOI(shifted.ucO7).Last().ucO7;
						}
					}
					// The cut piece keeps its own kind: an arc is rebuilt with the old arc's WcOX,
					// UcOB and ycO0, and any other piece becomes a line.
					if (this.qnz5[index].HFW8() == PathDataType.TrueArc)
					{
						Vrxd.Qrx3 offsetArc = (Vrxd.Qrx3)this.qnz5[index];
						offsets[index] = new Vrxd.Qrx3(start, end, offsetArc.WcOX, offsetArc.UcOB, offsetArc.ycO0);
					}
					else
					{
						offsets[index] = new BrxG.Trxq(start, end);
					}
					if (removed)
					{
						offsets[index] = null;
					}
				}
			}
			// A start cut drops all joins by giving a fresh array. An end-only cut shares
			// this.Wnzy, and wnzJ is always shared, so writes to either array through the result
			// also change this object.
			return new hrxN
			{
				Wnzy = (trimStart ? new urxJ[this.Anz6] : this.Wnzy),
				qnz5 = offsets,
				bnzs = trimmed,
				wnzJ = this.wnzJ,
				gnzd = this.gnzd
			};
		}

		/// <summary>
		/// Takes two xrx6 and reads YcOy from each. Returns true when the first is in 0..1 and the
		/// second is in -0.1..1, or when the first is above 1 and the second is not. Example: (0.5,
		/// -0.05) and (1.2, 0.3) give true, while (-0.2, 0.5) gives false.
		/// </summary>
		internal static bool znzj(object crossing)
		{
			double first = ((xrx6)((object[])crossing)[0]).YcOy;
			double second = ((xrx6)((object[])crossing)[1]).YcOy;
			bool firstBeyond = first > 1.0;
			bool secondBeyond = second > 1.0;
			if (first >= 0.0 && !firstBeyond && second >= -0.1 && !secondBeyond)
			{
				return true;
			}
			return firstBeyond && !secondBeyond;
		}

		/// <summary>
		/// Returns true as soon as any pair from the two lists has an MFWZ crossing. It skips pairs
		/// of lines where each one's start equals the other's end. Empty inputs give false.
		/// </summary>
		internal static bool Inz7(IEnumerable<urxJ> first, List<urxJ> second)
		{
			foreach (urxJ segment in first)
			{
				foreach (urxJ other in second)
				{
					bool notSameLine = segment.HFW8() != PathDataType.Line || other.HFW8() != PathDataType.Line || !(segment.ucO7 == other.UcOj) || !(other.ucO7 == segment.UcOj);
					if (notSameLine)
					{
						List<xrx6[]> crossings = segment.MFWZ(other, false, false, false);
						if (segment.ecGB(other))
						{
							// When ecGB holds for the pair, the crossings go through
							// Trbo.Rrb8.vnCu with 0.01 before the emptiness test.
							Trbo.Rrb8.vnCu(crossings, 0.01);
						}
						if (crossings.Any<xrx6[]>())
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a closed outline for one index: the base, a copy of the piece, and a copy of the
		/// join if there is one, closed by two lines back to the base. Without a piece, the outline
		/// is the base plus two lines through the wnzJ point. bounds merges the XFQV boxes of these
		/// parts, and a missing piece counts as a zero-size box at wnzJ.
		/// </summary>
		internal List<urxJ> CnzG(out prxs bounds, int index)
		{
			List<prxs> boundsList = new List<prxs>
			{
				this.bnzs.XFQV()
			};
			boundsList.Add((this.qnz5[index] != null) ? this.qnz5[index].XFQV() : new prxs(this.wnzJ[index], 0.0, 0.0));
			if (this.Wnzy[index] != null)
			{
				boundsList.Add(this.Wnzy[index].XFQV());
			}
			bounds = lrVk.hrVA.vnXE(boundsList, true);
			List<urxJ> segments = new List<urxJ>
			{
				this.bnzs
			};
			if (this.qnz5[index] != null)
			{
				segments.Add((urxJ)this.qnz5[index].VFQb());
			}
			BrxG.Trxq startJoin;
			BrxG.Trxq endJoin;
			if (this.qnz5[index] == null)
			{
				startJoin = new BrxG.Trxq(this.bnzs.UcOj, this.wnzJ[index]);
				endJoin = new BrxG.Trxq(this.wnzJ[index], this.bnzs.ucO7);
			}
			else
			{
				// The start line joins the piece's start to the base start. The end line runs from
				// the base end to the join's end when a join exists, otherwise to the piece's end.
				startJoin = new BrxG.Trxq(this.qnz5[index].ucO7, this.bnzs.ucO7);
				if (this.Wnzy[index] != null)
				{
					endJoin = new BrxG.Trxq(this.bnzs.UcOj, this.Wnzy[index].UcOj);
					segments.Add(this.Wnzy[index].VFQb() as BrxG.Trxq);
				}
				else
				{
					endJoin = new BrxG.Trxq(this.bnzs.UcOj, this.qnz5[index].UcOj);
				}
			}
			segments.Add(startJoin);
			segments.Add(endJoin);
			return segments;
		}

		/// <summary>
		/// Every distance index is filled by nnzq before Sntt runs, so HnDW is built from finished
		/// pieces for all indices.
		/// </summary>
		private static void OffsetContour(object contour, object distances, bool reverse)
		{
			for (int i = 0; i < ((Array)distances).Length; i++)
			{
				hrxN.nnzq(contour, ((double[])distances)[i], i, reverse);
			}
			((vrKW)contour).HnDW = hrxN.Sntt(((vrKW)contour).lnDP);
		}

		internal static void Rnz2(object contours, object distances, bool reverse)
		{
			vrKW[] shapes = (vrKW[])contours;
			for (int i = 0; i < shapes.Length; i++)
			{
				hrxN.OffsetContour(shapes[i], distances, reverse);
			}
			// Runs after every contour is offset, because one contour's reversed segments may get
			// their points from another contour.
			hrxN.FillMissingReversedEnds(contours);
		}

		/// <summary>
		/// Pass 1 stores the jFWb copy and the distance for every segment, because joining needs
		/// the next segment's copy. Pass 2 walks the segments, ending each piece at a crossing with
		/// the next copy or adding a join line. The final segment is closed at its own copy's end.
		/// Existing Wnzy entries are not cleared here.
		/// </summary>
		internal static void nnzq(object contour, double distance, int index, bool reverse)
		{
			hrxN[] segments = ((vrKW)contour).lnDP;
			// The tolerance given to JoinWithNext is a tenth of the distance; for example, 2.0
			// gives 0.2.
			double tolerance = distance / 10.0;
			foreach (hrxN segment in segments)
			{
				segment.VnzS[index] = segment.bnzs.jFWb(distance, !reverse);
				segment.gnz4[index] = distance;
				segment.gnzd = reverse;
			}
			hrxN last = null;
			hrxN first = null;
			srxh lastEnd = srxh.TcjZ;
			int firstIndex = 0;
			int count = ((vrKW)contour).lnDP.Length;
			// The backward scan records the highest-index segment that has a copy (last, and its
			// copy's end) and the lowest such segment (first). When no segment has a copy, the
			// method returns with nothing joined.
			for (int i = count - 1; i >= 0; i--)
			{
				hrxN segment = ((vrKW)contour).lnDP[i];
				if (segment.VnzS[index] == null)
				{
					continue;
				}
				if (lastEnd.Kcjm())
				{
					last = segment;
					lastEnd = segment.VnzS[index].UcOj;
				}
				first = segment;
				firstIndex = i;
			}
			if (first == null)
			{
				return;
			}
			srxh point = first.VnzS[index].ucO7;
			hrxN current = first;
			for (int i = firstIndex; i < count - 1; i++)
			{
				hrxN next = ((vrKW)contour).lnDP[i + 1];
				// Segments without a copy are skipped while current stays unchanged, so the next
				// segment that has a copy is joined straight to it.
				if (next.VnzS[index] == null || current == next)
				{
					continue;
				}
				urxJ nextOffset = next.VnzS[index];
				List<xrx6[]> crossings = current.VnzS[index].MFWZ(nextOffset, true, true, false);
				xrx6[] crossing = null;
				bool useCrossing = false;
				if (crossings.Count == 1)
				{
					crossing = crossings.First<xrx6[]>();
					useCrossing = hrxN.znzj(crossing);
				}
				else if (crossings.Count == 2)
				{
					double firstDistance = (crossings.First<xrx6[]>()[0].pcOJ - next.bnzs.ucO7).Vcji();
					double lastDistance = (crossings.Last<xrx6[]>()[0].pcOJ - next.bnzs.ucO7).Vcji();
					crossing = (firstDistance < lastDistance) ? crossings.First<xrx6[]>() : crossings.Last<xrx6[]>();
					useCrossing = hrxN.znzj(crossing);
				}
				if (crossing != null && useCrossing)
				{
					current.JoinAtPoint(index, crossing[0].pcOJ, ref point);
				}
				else
				{
					current.JoinWithNext(index, nextOffset, tolerance, ref point);
				}
				current = next;
			}
			// After the loop the running point is the start of the last segment's piece, so that
			// piece ends at its own copy's end.
			last.JoinAtPoint(index, lastEnd, ref point);
			foreach (hrxN segment in ((vrKW)contour).lnDP.Where(segment => segment.qnz5[index] != null))
			{
				segment.qnz5[index].WcOY = (vrKW)contour;
				segment.qnz5[index].PcOq = true;
			}
		}

		/// <summary>
		/// Collects the HnDW segments from the last contour to the first and fills the missing
		/// points for each index. The fallback is the first contour's start.
		/// </summary>
		private static void FillMissingReversedEnds(object contours)
		{
			List<hrxN> segments = new List<hrxN>();
			for (int i = ((Array)contours).Length - 1; i >= 0; i--)
			{
				segments.AddRange(((vrKW)((object[])contours)[i]).HnDW);
			}
			for (int index = 0; index < segments[0].Anz6; index++)
			{
				hrxN.FillMissingEnds(segments, index, ((CrxQ)((object[])contours)[0]).ucO7);
			}
		}

		/// <summary>
		/// Fills the reversed segments first, then the forward lnDP segments in contour order,
		/// using the same fallback.
		/// </summary>
		private static void FillAllMissingEnds(object contours)
		{
			hrxN.FillMissingReversedEnds(contours);
			List<hrxN> segments = ((IEnumerable<vrKW>)contours).SelectMany(contour => contour.lnDP).ToList<hrxN>();
			for (int index = 0; index < segments[0].Anz6; index++)
			{
				hrxN.FillMissingEnds(segments, index, ((CrxQ)((object[])contours)[0]).ucO7);
			}
		}

		/// <summary>
		/// Example: with [A(no piece), B(piece ending at P), C(no piece)], the first loop gives C
		/// the point P and leaves A alone, because nothing is set yet. The end of the final piece
		/// (P) then wraps round to A in the second loop. When no segment has a piece, every segment
		/// gets the fallback.
		/// </summary>
		private static void FillMissingEnds(List<hrxN> segments, int index, srxh fallback)
		{
			srxh lastEnd = srxh.TcjZ;
			foreach (hrxN segment in segments)
			{
				if (segment.qnz5[index] == null)
				{
					if (!lastEnd.Kcjm())
					{
						segment.wnzJ[index] = lastEnd;
					}
				}
				else if (segment.Wnzy[index] != null)
				{
					// The join's end is used over the piece's end, because the join is the last
					// part a segment contributes.
					lastEnd = segment.Wnzy[index].UcOj;
				}
				else
				{
					lastEnd = segment.qnz5[index].UcOj;
				}
			}
			if (lastEnd.Kcjm())
			{
				lastEnd = fallback;
			}
			foreach (hrxN segment in segments)
			{
				if (segment.qnz5[index] != null)
				{
					break;
				}
				segment.wnzJ[index] = lastEnd;
			}
		}

		/// <summary>
		/// For shapes with KnDi, pass 1 builds both lists at half distance. Then, for each index,
		/// TrimCrossings runs on lnDP, that index is cleared, and nnzq rebuilds it on the side
		/// given by !reverse. lnDP ends with that side, while HnDW keeps what Sntt built from pass
		/// 1. Other shapes are replaced by one line from their start to their end.
		/// </summary>
		internal static void KnzI(object contours, object distances, bool reverse)
		{
			vrKW[] shapes = (vrKW[])contours;
			int count = ((Array)distances).Length;
			foreach (vrKW shape in shapes)
			{
				if (shape.KnDi)
				{
					hrxN.OffsetContour(shape, ((IEnumerable<double>)distances).Select(distance => distance / 2.0).ToArray<double>(), reverse);
					for (int index = 0; index < count; index++)
					{
						hrxN.TrimCrossings(shape, index);
						foreach (hrxN segment in shape.lnDP)
						{
							// JoinAtPoint does not reset Wnzy, so the slots are cleared before
							// nnzq runs again; otherwise earlier joins would remain.
							segment.qnz5[index] = null;
							segment.Wnzy[index] = null;
						}
						hrxN.nnzq(shape, ((double[])distances)[index] / 2.0, index, !reverse);
					}
				}
				else
				{
					// The forward entry uses the line itself as its base and as the piece for
					// every index. The backward entry uses the VFQb result, so the two lists do
					// not share that piece.
					BrxG.Trxq chord = new BrxG.Trxq(shape.ucO7, shape.UcOj);
					chord.WcOY = shape;
					urxJ chordCopy = (urxJ)chord.VFQb();
					chordCopy.WcOY = shape;
					hrxN forward = new hrxN(chord, count);
					for (int index = 0; index < count; index++)
					{
						forward.qnz5[index] = chord;
					}
					shape.lnDP = new hrxN[]
					{
						forward
					};
					hrxN backward = new hrxN(chord, count);
					for (int index = 0; index < count; index++)
					{
						backward.qnz5[index] = chordCopy;
					}
					shape.HnDW = new hrxN[]
					{
						backward
					};
				}
			}
			hrxN.FillAllMissingEnds(contours);
		}

		/// <summary>
		/// LinkOffsets runs before the early returns, so pieces are linked even when no cutting
		/// takes place.
		/// </summary>
		private static void TrimCrossings(object contour, int index)
		{
			hrxN[] segments = ((vrKW)contour).lnDP;
			hrxN.LinkOffsets(segments, index);
			if (((CrxQ)contour).FcOg)
			{
				return;
			}
			if (((LrK2.ErKC)contour).wnV5().Count == 1)
			{
				return;
			}
			// The outlines are built once, before any cuts, so AnyOutlinesIntersect tests the
			// shapes as they were before this pass.
			List<urxJ>[] outlines = segments.Select(segment => segment.CnzG(out _, index)).ToArray();
			List<urxJ> pieces = new List<urxJ>(2 * segments.Length);
			// Numbers each piece and then its join in segment order. Example: [A(piece, join),
			// B(piece), C(none)] gives A's piece 0, A's join 1 and B's piece 2. dc3o's pairs refer
			// to these numbers.
			int order = 0;
			foreach (hrxN segment in segments)
			{
				urxJ piece = segment.qnz5[index];
				if (piece != null)
				{
					piece.TcO2 = order;
					pieces.Add(piece);
					order++;
				}
				piece = segment.Wnzy[index];
				if (piece != null)
				{
					piece.TcO2 = order;
					pieces.Add(piece);
					order++;
				}
			}
			List<ValueTypes.ValuePair<int, int>> crossingPairs = arSO.KrS5<urxJ>.dc3o(pieces.ToArray());
			for (int last = segments.Length - 1; last >= 0; last--)
			{
				for (int first = 0; first < last; first++)
				{
					urxJ segment1 = null;
					urxJ segment2 = null;
					// The lambda captures segment1 and segment2, so each Any call tests the pair
					// assigned just before it. A pair matches as (earlier segment's number, later
					// segment's number).
					Func<ValueTypes.ValuePair<int, int>, bool> isCrossingPair = pair => pair.First == segment2.TcO2 && pair.Second == segment1.TcO2;
					bool clearBetween = false;
					srxh cutPoint = srxh.TcjZ;
					List<xrx6[]> crossings;
					xrx6[] crossing;

					segment1 = segments[last].qnz5[index];
					segment2 = segments[first].qnz5[index];
					// Tests four pairings for each (first, last): piece with piece, piece with
					// join, join with piece, and join with join. Only a single crossing leads to a
					// cut.
					if (segment1 != null && segment2 != null && (segment1.HFW8() == PathDataType.TrueArc || segment2.TcO2 != segment1.TcO2 + 1) && crossingPairs.Any(isCrossingPair))
					{
						crossings = segment1.MFWZ(segment2, false, false, false);
						if (crossings.Count == 1)
						{
							crossing = crossings.First<xrx6[]>();
							clearBetween = hrxN.AnyOutlinesIntersect(outlines, first, last);
							if (clearBetween)
							{
								cutPoint = crossing[0].pcOJ;
								// The later segment keeps the first part of crossing[0]'s segment,
								// cut at its point, and the earlier segment keeps the last part of
								// crossing[1]'s segment. Everything between the two cuts is
								// dropped.
								IEnumerable<urxJ> head = ((urxJ)crossing[0].FcO5).ycOI(crossing[0].pcOJ);
								segments[last].Wnzy[index] = null;
								segments[last].qnz5[index] = head.First<urxJ>();
								IEnumerable<urxJ> tail = ((urxJ)crossing[1].FcO5).ycOI(crossing[1].pcOJ);
								segments[first].qnz5[index] = tail.Last<urxJ>();
							}
						}
					}

					segment1 = segments[last].qnz5[index];
					segment2 = segments[first].Wnzy[index];
					if (segment1 != null && segment2 != null && (segment1.HFW8() == PathDataType.TrueArc || segment2.TcO2 != segment1.TcO2 + 1) && crossingPairs.Any(isCrossingPair))
					{
						crossings = segment1.MFWZ(segment2, false, false, false);
						if (crossings.Count == 1)
						{
							crossing = crossings.First<xrx6[]>();
							clearBetween = hrxN.AnyOutlinesIntersect(outlines, last, first);
							if (clearBetween)
							{
								cutPoint = crossing[0].pcOJ;
								IEnumerable<urxJ> head = ((urxJ)crossing[0].FcO5).ycOI(crossing[0].pcOJ);
								segments[last].Wnzy[index] = null;
								segments[last].qnz5[index] = head.First<urxJ>();
								IEnumerable<urxJ> tail = ((urxJ)crossing[1].FcO5).ycOI(crossing[1].pcOJ);
								segments[first].qnz5[index] = tail.Last<urxJ>();
								segments[first].Wnzy[index] = null;
							}
						}
					}

					segment1 = segments[last].Wnzy[index];
					segment2 = segments[first].qnz5[index];
					if (segment1 != null && segment2 != null && (segment1.HFW8() == PathDataType.TrueArc || segment2.TcO2 != segment1.TcO2 + 1) && crossingPairs.Any(isCrossingPair))
					{
						crossings = segments[last].Wnzy[index].MFWZ(segments[first].qnz5[index], false, false, false);
						if (crossings.Count == 1)
						{
							crossing = crossings.First<xrx6[]>();
							clearBetween = hrxN.AnyOutlinesIntersect(outlines, last, first);
							if (clearBetween)
							{
								cutPoint = crossing[0].pcOJ;
								IEnumerable<urxJ> head = ((urxJ)crossing[0].FcO5).ycOI(crossing[0].pcOJ);
								segments[last].Wnzy[index] = head.First<urxJ>();
								IEnumerable<urxJ> tail = ((urxJ)crossing[1].FcO5).ycOI(crossing[1].pcOJ);
								segments[first].qnz5[index] = tail.Last<urxJ>();
							}
						}
					}

					segment1 = segments[last].Wnzy[index];
					segment2 = segments[first].Wnzy[index];
					if (segment1 != null && segment2 != null && (segment1.HFW8() == PathDataType.TrueArc || segment2.TcO2 != segment1.TcO2 + 1) && crossingPairs.Any(isCrossingPair))
					{
						crossings = segments[last].Wnzy[index].MFWZ(segments[first].Wnzy[index], false, false, false);
						if (crossings.Count == 1)
						{
							crossing = crossings.First<xrx6[]>();
							clearBetween = hrxN.AnyOutlinesIntersect(outlines, last, first);
							if (clearBetween)
							{
								cutPoint = crossing[0].pcOJ;
								IEnumerable<urxJ> head = ((urxJ)crossing[0].FcO5).ycOI(crossing[0].pcOJ);
								segments[last].Wnzy[index] = head.First<urxJ>();
								IEnumerable<urxJ> tail = ((urxJ)crossing[1].FcO5).ycOI(crossing[1].pcOJ);
								segments[first].qnz5[index] = tail.Last<urxJ>();
								segments[first].Wnzy[index] = null;
							}
						}
					}

					// When the last AnyOutlinesIntersect result in this pass was true, every
					// segment strictly between first and last loses its piece and join and takes
					// the cut point. Example: with first 1 and last 4, segments 2 and 3 are
					// cleared.
					for (int between = last - 1; between > first && clearBetween; between--)
					{
						segments[between].Wnzy[index] = null;
						segments[between].qnz5[index] = null;
						segments[between].wnzJ[index] = cutPoint;
					}
				}
			}
		}

		/// <summary>
		/// Tests each pair i &lt; j in from..to with Inz7 and stops at the first hit. Example: from
		/// 1 to 3 tests (1,2), (1,3) and (2,3). When from equals to it returns false, and when from
		/// is greater than to the loop never runs and it returns true.
		/// </summary>
		private static bool AnyOutlinesIntersect(object outlines, int from, int to)
		{
			bool intersects = true;
			for (int i = from; i <= to; i++)
			{
				intersects = false;
				for (int j = i + 1; j <= to; j++)
				{
					if (hrxN.Inz7((IEnumerable<urxJ>)((object[])outlines)[i], (List<urxJ>)((object[])outlines)[j]))
					{
						intersects = true;
						break;
					}
				}
				if (intersects)
				{
					break;
				}
			}
			return intersects;
		}

		/// <summary>
		/// Walks from the last segment to the first, calling Link to chain pieces in that order.
		/// Example: for [A(piece, join), B(piece)] it calls B.piece.Link(A.piece), then
		/// A.piece.Link(A.join).
		/// </summary>
		private static void LinkOffsets(object segments, int index)
		{
			CrxQ previous = null;
			for (int i = ((Array)segments).Length - 1; i >= 0; i--)
			{
				hrxN segment = (hrxN)((object[])segments)[i];
				if (segment.qnz5[index] == null)
				{
					continue;
				}
				if (previous != null)
				{
					previous.Link(segment.qnz5[index]);
				}
				previous = segment.qnz5[index];
				if (segment.Wnzy[index] != null)
				{
					previous.Link(segment.Wnzy[index]);
					previous = segment.Wnzy[index];
				}
			}
		}

		/// <summary>
		/// A line piece runs straight to next's start when pnXl accepts that start and this copy's
		/// end with the tolerance. Otherwise the piece stops at the copy's end and a join line
		/// covers the gap. An arc always gets a join line. Other segment kinds leave the piece and
		/// point unchanged.
		/// </summary>
		private void JoinWithNext(int index, CrxQ next, double tolerance, ref srxh point)
		{
			if (this.VnzS[index].HFW8() == PathDataType.Line)
			{
				if (lrVk.hrVA.pnXl(next.ucO7, this.VnzS[index].UcOj, tolerance))
				{
					this.qnz5[index] = new BrxG.Trxq(point, next.ucO7);
				}
				else
				{
					this.qnz5[index] = new BrxG.Trxq(point, this.VnzS[index].UcOj);
					this.Wnzy[index] = new BrxG.Trxq(this.VnzS[index].UcOj, next.ucO7);
				}
				point = next.ucO7;
			}
			else if (this.VnzS[index].HFW8() == PathDataType.TrueArc)
			{
				Vrxd.Qrx3 arc = (Vrxd.Qrx3)this.VnzS[index];
				double startPosition = arc.XFWi(point);
				// The arc keeps ycO0 when the end lies further along than the running point (by
				// XFWi), and reverses it otherwise.
				bool direction = (arc.XFWi(this.VnzS[index].UcOj) > startPosition) ? arc.ycO0 : !arc.ycO0;
				this.qnz5[index] = new Vrxd.Qrx3(point, this.VnzS[index].UcOj, arc.WcOX, arc.UcOB, direction);
				this.Wnzy[index] = new BrxG.Trxq(this.VnzS[index].UcOj, next.ucO7);
				point = next.ucO7;
			}
		}

		/// <summary>
		/// Sets the piece from the running point to end and moves the point there. It does not
		/// touch Wnzy.
		/// </summary>
		private void JoinAtPoint(int index, srxh end, ref srxh point)
		{
			if (this.VnzS[index].HFW8() == PathDataType.Line)
			{
				this.qnz5[index] = new BrxG.Trxq(point, end);
				point = end;
			}
			else if (this.VnzS[index].HFW8() == PathDataType.TrueArc)
			{
				Vrxd.Qrx3 arc = (Vrxd.Qrx3)this.VnzS[index];
				double startPosition = arc.XFWi(point);
				bool direction = (arc.XFWi(end) > startPosition) ? arc.ycO0 : !arc.ycO0;
				this.qnz5[index] = new Vrxd.Qrx3(point, end, arc.WcOX, arc.UcOB, direction);
				point = end;
			}
		}

		/// <summary>
		/// Returns the first non-empty crossing set in this order: this piece with the other's
		/// join, piece with piece, this join with the other's join, and this join with the other's
		/// piece. If either piece is missing the result is empty.
		/// </summary>
		internal List<xrx6[]> unzR(hrxN other, int index)
		{
			if (this.qnz5[index] == null || other.qnz5[index] == null)
			{
				return new List<xrx6[]>();
			}
			List<xrx6[]> crossings;
			if (other.Wnzy[index] != null)
			{
				crossings = this.qnz5[index].MFWZ(other.Wnzy[index], false, false, false);
				if (crossings.Any<xrx6[]>())
				{
					return crossings;
				}
			}
			crossings = this.qnz5[index].MFWZ(other.qnz5[index], false, false, false);
			if (crossings.Any<xrx6[]>())
			{
				return crossings;
			}
			if (this.Wnzy[index] != null)
			{
				if (other.Wnzy[index] != null)
				{
					crossings = this.Wnzy[index].MFWZ(other.Wnzy[index], false, false, false);
				}
				// If the other segment has no join, crossings still holds the empty
				// piece-with-piece result, so the test goes on to this join against the other's
				// piece.
				if (!crossings.Any<xrx6[]>())
				{
					return this.Wnzy[index].MFWZ(other.qnz5[index], false, false, false);
				}
				return crossings;
			}
			return new List<xrx6[]>();
		}

		/// <summary>
		/// Walks i and j down from from to to, testing each join against every other segment's
		/// base. Neighbouring segments need an MFWZ crossing, while others are tested with WcOn and
		/// the tolerance. When from is below to, it returns false.
		/// </summary>
		private static bool JoinCrossesBase(IList<hrxN> segments, int index, int from, int to, double tolerance)
		{
			for (int i = from; i >= to; i--)
			{
				if (segments[i].Wnzy[index] == null)
				{
					continue;
				}
				for (int j = from; j >= to; j--)
				{
					if (i == j)
					{
						continue;
					}
					if (Math.Abs(i - j) == 1)
					{
						if (segments[i].Wnzy[index].MFWZ(segments[j].bnzs, false, false, false).Any<xrx6[]>())
						{
							return true;
						}
					}
					else if (segments[i].Wnzy[index].WcOn(segments[j].bnzs, tolerance, false))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns no entries when there is no piece, otherwise the piece and then the join if
		/// there is one. A join is never returned without its piece.
		/// </summary>
		internal List<CrxQ> tnz3(int index)
		{
			List<CrxQ> list = new List<CrxQ>();
			if (this.qnz5[index] == null)
			{
				return list;
			}
			list.Add(this.qnz5[index]);
			if (this.Wnzy[index] == null)
			{
				return list;
			}
			list.Add(this.Wnzy[index]);
			return list;
		}

		internal static void BnzF(object contour)
		{
			hrxN[] segments = ((vrKW)contour).lnDP;
			foreach (hrxN segment in segments)
			{
				for (int index = 0; index < segment.Anz6; index++)
				{
					urxJ offset = segment.qnz5[index];
					urxJ join = segment.Wnzy[index];
					if (offset != null && !offset.ucO7.Kcjm())
					{
						offset.ucO7.Kcjm();
					}
					if (join != null && !join.ucO7.Kcjm())
					{
						join.ucO7.Kcjm();
					}
				}
			}
		}

		/// <summary>
		/// Per-index result of the base's jFWb call. It is set by nnzq and may be null for a
		/// segment.
		/// </summary>
		internal readonly urxJ[] VnzS;

		/// <summary>
		/// Per-index piece after joining or trimming; null means the segment has no piece at that
		/// index.
		/// </summary>
		internal urxJ[] qnz5;

		/// <summary>
		/// Per-index join from this segment's copy end to the next segment's start, or null.
		/// </summary>
		internal urxJ[] Wnzy;

		/// <summary>
		/// Per-index point used in place of a missing piece. It starts as TcjZ.
		/// </summary>
		internal srxh[] wnzJ;

		/// <summary>
		/// Distance used for each index, reused by ynzr to rebuild the copy.
		/// </summary>
		internal readonly double[] gnz4;

		/// <summary>
		/// Side flag given to nnzq; jFWb receives its negation, and Reversed flips it.
		/// </summary>
		internal bool gnzd;

		internal int nnzk;

		internal srxh wnzA;

		/// <summary>
		/// Number of distance indices; every per-index array has this length.
		/// </summary>
		internal readonly int Anz6;

		internal urxJ bnzs;
	}
}
