/*
 * Builds offset outlines for one group of curves that Un8H links last-to-first into a ring. Un8H
 * collects nodes where the curves' offset copies cross each other and any corner extension lines,
 * and splits curves and extensions into intervals between consecutive nodes. Each interval is
 * classified from a sample point, using the region built from all groups and the distance to the
 * other curves. The intervals are then chained into loops by following each end node's Dnt9 to the
 * interval that starts there. TntY and Fill read those loops, so Un8H must run first; nodes, cut
 * ranges, joints, pieces and intervals are shared state filled in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArbW;
using arSO;
using Quaratia.Platform.Drawing;
using drnJ;
using Hrxy;
using Kdn;
using LrKO;
using mrKl;
using MathUtilities;
using QrKw;

namespace prbC
{
	internal class zrbO
	{
		/// <summary>
		/// Crossing, end and corner nodes; after Un8H each node is followed later in the list by
		/// its sntS() copy, all with Qntm set before classification clears some.
		/// </summary>
		private readonly List<xrb2> nodes;

		/// <summary>
		/// Pieces of curves and extension lines between consecutive nodes, linked into one ring
		/// through HntX and IntB by on88.
		/// </summary>
		private readonly List<Frbz> intervals;

		/// <summary>
		/// Interval cycles found by BuildLoops and read by TntY, Extension and Fill.
		/// </summary>
		private List<List<Frbz>> loops;

		/// <summary>
		/// Lines added at outer corners, two per extended joint: HntL true for the line ending at
		/// the first curve's WnDv point, false for the one starting at the second curve's LnDX
		/// point.
		/// </summary>
		private readonly List<irbl.Xrbj> extensions;

		/// <summary>
		/// Built from every curve group, not only this one; kc3H on it decides whether an offset
		/// point is kept.
		/// </summary>
		private readonly KrS5<vrKW> region;

		private readonly List<vrKW> curves;

		/// <summary>
		/// Indexed by curve TcO2: parameter ranges that SplitCurve cuts out of each curve, where
		/// -0.1 and 1.1 mark a range running past the start or the end.
		/// </summary>
		private List<ValueTypes.ValuePair<double, double>>[] cutRanges;

		/// <summary>
		/// Consecutive kept curve pairs; AddElbowExtensions and ent7 demote their Elbow kind to
		/// Straight when no corner or crossing is found.
		/// </summary>
		private List<urxe.Urxr> joints;

		/// <summary>
		/// Indexed by curve TcO2: the parameter spans left between rnVy breaks after the cut ranges
		/// are trimmed off.
		/// </summary>
		private List<LineInterval>[] curvePieces;

		private readonly double offset;

		internal zrbO(List<List<vrKW>> curveGroups, int groupIndex, double distance)
		{
			Lraj.eraw.uYtZJ6();
			curves = curveGroups[groupIndex];
			nodes = new List<xrb2>();
			region = new KrS5<vrKW>(curveGroups, 0.5);
			// Sign comes from the first curve only: distance 2 with gnDZ 1 gives -2, with gnDZ -1
			// gives 2.
			offset = distance * -1.0 * (double)curves[0].gnDZ;
			extensions = new List<irbl.Xrbj>();
			intervals = new List<Frbz>();
		}

		/// <summary>
		/// Runs the whole build in a fixed order. A second call would append to nodes and intervals
		/// again.
		/// </summary>
		internal void Un8H()
		{
			// An empty group returns before loops is set, leaving it null.
			if (!curves.Any())
			{
				return;
			}
			// Starting from the last curve closes the ring: last links to first, then each curve
			// to the next.
			vrKW previousCurve = curves.Last();
			foreach (vrKW curve in curves)
			{
				curve.hFQZ(0.0);
				previousCurve.Link(curve);
				previousCurve = curve;
			}
			// cutRanges is indexed directly by TcO2, so its size follows the largest number, not
			// the curve count.
			int maxIndex = curves.Max(x => x.TcO2);
			cutRanges = new List<ValueTypes.ValuePair<double, double>>[maxIndex + 1];
			foreach (vrKW curve in curves)
			{
				// unDA(offset) supplies each curve's own nodes; their parameter pairs become the
				// curve's cut ranges, which may also move WnDv and LnDX.
				List<xrb2> curveNodes = curve.unDA(offset);
				nodes.AddRange(curveNodes);
				BuildCutRanges(curve, curveNodes);
			}
			// FindJoints and BuildCurvePieces read cutRanges, and AddElbowExtensions numbers its
			// new lines after maxIndex, so these three must follow the loop above.
			joints = FindJoints();
			BuildCurvePieces(maxIndex);
			AddElbowExtensions(maxIndex);
			// Each unordered pair of curves is tested once (j < i), then each curve against the
			// extension lines; ent7 may demote Inner joints, which the Straight-node step below
			// reads.
			for (int i = 0; i < curves.Count; i++)
			{
				vrKW curve = curves[i];
				for (int j = 0; j < i; j++)
				{
					vrKW other = curves[j];
					nodes.AddRange(ent7(curve, other));
				}
				nodes.AddRange(BntG(curve));
			}
			if (extensions.Any())
			{
				// Extension lines are stored by TcO2 so the index pairs from dc3o map back to
				// lines; pairs where ecGB holds are skipped and only the first crossing is used.
				List<LrK2.ErKC> lines = extensions.Select(x => x.Anth).ToList();
				LrK2.ErKC[] linesByIndex = new LrK2.ErKC[lines.Max(x => x.TcO2) + 1];
				foreach (LrK2.ErKC line in lines)
				{
					linesByIndex[line.TcO2] = line;
				}
				foreach (ValueTypes.ValuePair<int, int> pair in KrS5<LrK2.ErKC>.dc3o(linesByIndex))
				{
					LrK2.ErKC firstLine = linesByIndex[pair.First];
					LrK2.ErKC secondLine = linesByIndex[pair.Second];
					if (firstLine.ecGB(secondLine))
					{
						continue;
					}
					List<Trxu.xrx6[]> hits = firstLine.PcGH(secondLine, false, false, false);
					if (hits.Any())
					{
						Trxu.xrx6[] hit = hits[0];
						nodes.Add(new xrb2
						{
							Cnt4 = firstLine,
							vntd = secondLine,
							cntk = hit[0].pcOJ,
							VntA = hit[0].YcOy,
							Ant6 = hit[1].YcOy,
							wnts = true,
							Mntx = true,
							VntU = OffsetNodeType.Junction
						});
					}
				}
			}
			// A curve that is Snt0 of no joint, or whose first such joint is Straight (possibly
			// after demotion), gets a Straight node at parameter 0 joining it to wcGN().
			foreach (vrKW curve in curves)
			{
				List<urxe.Urxr> curveJoints = joints.Where(x => x.Snt0 == curve).ToList();
				if (!curveJoints.Any() || curveJoints.First().Unt8 == Elbow.Straight)
				{
					nodes.Add(new xrb2
					{
						Cnt4 = curve,
						vntd = (vrKW)curve.wcGN(),
						cntk = curve.RnVu(0.0, offset),
						VntA = 0.0,
						Ant6 = 1.0,
						wnts = false,
						Mntx = false,
						VntU = OffsetNodeType.Straight
					});
				}
			}
			// Junction nodes with both wnts and Mntx set can describe the same corner twice, so
			// such pairs are compared below.
			List<xrb2> duplicates = new List<xrb2>();
			for (int k = 0; k < nodes.Count; k++)
			{
				xrb2 node = nodes[k];
				if (node.VntU != OffsetNodeType.Junction || !node.wnts || !node.Mntx)
				{
					continue;
				}
				for (int l = k + 1; l < nodes.Count; l++)
				{
					xrb2 otherNode = nodes[l];
					if (otherNode.VntU != OffsetNodeType.Junction || !otherNode.wnts || !otherNode.Mntx)
					{
						continue;
					}
					int order = 0;
					// Three cases: both share Cnt4, both share vntd, or node's vntd is otherNode's
					// Cnt4, each at the same parameter within 1E-05; the remaining two curves and
					// parameters go to CompareJunctions.
					if (node.Cnt4 == otherNode.Cnt4 && MathExtensions.IsClose(node.VntA, otherNode.VntA, 1E-05))
					{
						order = CompareJunctions(node.vntd, otherNode.vntd, node.Ant6, otherNode.Ant6);
					}
					else if (node.vntd == otherNode.vntd && MathExtensions.IsClose(node.Ant6, otherNode.Ant6, 1E-05))
					{
						order = CompareJunctions(node.Cnt4, otherNode.Cnt4, node.VntA, otherNode.VntA);
					}
					else if (node.vntd == otherNode.Cnt4 && MathExtensions.IsClose(node.Ant6, otherNode.VntA, 1E-05))
					{
						order = CompareJunctions(node.Cnt4, otherNode.vntd, node.VntA, otherNode.Ant6);
					}
					if (order == 1)
					{
						duplicates.Add(node);
					}
					else if (order == 2)
					{
						duplicates.Add(otherNode);
					}
				}
			}
			// Removal waits until the scan ends so indices k and l stay valid while comparing.
			foreach (xrb2 duplicate in duplicates)
			{
				nodes.Remove(duplicate);
			}
			// Each node gains its sntS() counterpart, doubling the list before intervals are
			// built.
			List<xrb2> reversedNodes = nodes.Select(x => x.sntS()).ToList();
			nodes.AddRange(reversedNodes);
			foreach (xrb2 node in nodes)
			{
				// Qntm starts true for every node; ClassifyIntervals clears it on nodes bounding
				// Materialize intervals.
				node.Qntm = true;
			}
			// ClassifyIntervals builds the intervals through on88 and must precede BuildLoops,
			// which walks them.
			ClassifyIntervals();
			loops = BuildLoops();
		}

		/// <summary>
		/// Walks the ring via UcG8 from the first curve until it returns there, dropping a curve
		/// whose cut ranges merged into one range past both ends, e.g. [(-0.1,1.1)]; [(-0.1,0.3)],
		/// no ranges, or several ranges keep it. Consecutive kept curves, last with first, become a
		/// joint when both have KnDi. The walk ends only if UcG8 leads back to the first curve.
		/// </summary>
		private List<urxe.Urxr> FindJoints()
		{
			List<vrKW> keptCurves = new List<vrKW>();
			vrKW firstCurve = curves.First();
			vrKW current = null;
			while (current != firstCurve)
			{
				current = current ?? firstCurve;
				List<ValueTypes.ValuePair<double, double>> ranges = cutRanges[current.TcO2];
				if (ranges.Count == 1)
				{
					ValueTypes.ValuePair<double, double> range = ranges.First();
					if (!StartsBefore(range) || !EndsAfter(range))
					{
						keptCurves.Add(current);
					}
				}
				else
				{
					keptCurves.Add(current);
				}
				current = (vrKW)current.UcG8();
			}
			List<urxe.Urxr> result = new List<urxe.Urxr>();
			vrKW previous = keptCurves.Last();
			foreach (vrKW curve in keptCurves)
			{
				if (previous.KnDi && curve.KnDi)
				{
					result.Add(new urxe.Urxr(previous, curve));
				}
				previous = curve;
			}
			return result;
		}

		private static bool StartsBefore(ValueTypes.ValuePair<double, double> range)
		{
			return range.First < 0.0;
		}

		private static bool EndsAfter(ValueTypes.ValuePair<double, double> range)
		{
			return range.Second > 1.0;
		}

		/// <summary>
		/// Strict at both bounds: (0.2,0.5) does not cover 0.2 or 0.5.
		/// </summary>
		private static bool Covers(ValueTypes.ValuePair<double, double> range, double value)
		{
			if (range.Second > value)
			{
				return range.First < value;
			}
			return false;
		}

		/// <summary>
		/// Turns a curve's node parameter pairs into merged cut ranges and uses those touching an
		/// end to shrink the usable span. Example: WnDv 0.2, LnDX 0.9 and one node with params 0.3
		/// and 0.15 give (0.15,0.3), (-0.1,0.2), (0.9,1.1); merging yields (-0.1,0.3) and
		/// (0.9,1.1), so WnDv becomes 0.3 and LnDX stays 0.9.
		/// </summary>
		private void BuildCutRanges(vrKW curve, List<xrb2> curveNodes)
		{
			// An inverted span leaves nothing of the curve, so one range past both ends is stored
			// and the nodes are ignored.
			if (curve.WnDv > curve.LnDX)
			{
				cutRanges[curve.TcO2] = new List<ValueTypes.ValuePair<double, double>> { new ValueTypes.ValuePair<double, double>(-0.1, 1.1) };
				return;
			}
			List<ValueTypes.ValuePair<double, double>> ranges = new List<ValueTypes.ValuePair<double, double>>();
			foreach (xrb2 curveNode in curveNodes)
			{
				double low;
				double high;
				// MinMax orders the pair, since VntA may exceed Ant6.
				MathExtensions.MinMax(curveNode.VntA, curveNode.Ant6, out low, out high);
				ranges.Add(new ValueTypes.ValuePair<double, double>(low, high));
			}
			if (!MathExtensions.IsZero(curve.WnDv, 1E-05))
			{
				ranges.Add(new ValueTypes.ValuePair<double, double>(-0.1, curve.WnDv));
			}
			if (!MathExtensions.IsOne(curve.LnDX, 1E-05))
			{
				ranges.Add(new ValueTypes.ValuePair<double, double>(curve.LnDX, 1.1));
			}
			List<ValueTypes.ValuePair<double, double>> merged = MergeRanges(ranges);
			// LnDX can only move down and WnDv only up, so the kept span only shrinks.
			List<ValueTypes.ValuePair<double, double>> pastEnd = merged.Where(EndsAfter).ToList();
			if (pastEnd.Any())
			{
				curve.LnDX = Math.Min(curve.LnDX, pastEnd.Min(x => x.First));
			}
			List<ValueTypes.ValuePair<double, double>> beforeStart = merged.Where(StartsBefore).ToList();
			if (beforeStart.Any())
			{
				curve.WnDv = Math.Max(curve.WnDv, beforeStart.Max(x => x.Second));
			}
			cutRanges[curve.TcO2] = merged;
		}

		/// <summary>
		/// Lists of fewer than two are returned as given, unsorted; longer ones are sorted by start
		/// and merged until no adjacent ranges overlap or touch.
		/// </summary>
		private List<ValueTypes.ValuePair<double, double>> MergeRanges(List<ValueTypes.ValuePair<double, double>> ranges)
		{
			if (ranges.Count < 2)
			{
				return ranges;
			}
			List<ValueTypes.ValuePair<double, double>> sorted = ranges.OrderBy(x => x.First).ToList();
			while (MergeOverlap(sorted))
			{
			}
			return sorted;
		}

		/// <summary>
		/// Merges one overlap per call, the last adjacent pair whose earlier end reaches the later
		/// start, e.g. (0,0.4),(0.3,0.6) become (0,0.6). Each merge removes an item, so the
		/// caller's loop ends. Needs a non-empty list.
		/// </summary>
		private bool MergeOverlap(List<ValueTypes.ValuePair<double, double>> ranges)
		{
			int overlapIndex = -1;
			ValueTypes.ValuePair<double, double> previous = ranges.First();
			for (int i = 1; i < ranges.Count; i++)
			{
				ValueTypes.ValuePair<double, double> current = ranges[i];
				if (previous.Second >= current.First)
				{
					overlapIndex = i;
				}
				previous = current;
			}
			if (overlapIndex < 0)
			{
				return false;
			}
			int index = overlapIndex - 1;
			ranges[index] = new ValueTypes.ValuePair<double, double>(ranges[index].First, Math.Max(ranges[index].Second, ranges[overlapIndex].Second));
			ranges.RemoveAt(overlapIndex);
			return true;
		}

		/// <summary>
		/// Returns 1 when first is followed by second (UcG8) and the parameters sit at first's end
		/// (above 0.95) and second's start (below 0.05), 2 for the mirrored case, else 0; the
		/// caller drops node for 1 and otherNode for 2.
		/// </summary>
		private int CompareJunctions(LrK2.ErKC first, LrK2.ErKC second, double firstParam, double secondParam)
		{
			if (first.UcG8() == second && firstParam > 0.95 && secondParam < 0.05)
			{
				return 1;
			}
			if (second.UcG8() == first && secondParam > 0.95 && firstParam < 0.05)
			{
				return 2;
			}
			return 0;
		}

		/// <summary>
		/// For each Outer joint, casts a ray back along Snt0's tangent from its offset point at
		/// WnDv and one forward along SntC's tangent from its offset point at LnDX. If they meet
		/// ahead of both (hit parameters above 0), two extension lines and three nodes join the
		/// offset ends through that corner; otherwise the joint becomes Straight.
		/// </summary>
		private void AddElbowExtensions(int curveCount)
		{
			foreach (urxe.Urxr joint in joints)
			{
				if (joint.Unt8 != Elbow.Outer)
				{
					continue;
				}
				vrKW firstCurve = joint.Snt0;
				irxv.srxh firstPoint = firstCurve.RnVu(firstCurve.WnDv, offset);
				irxv.srxh firstDirection = firstCurve.WFQ8(firstCurve.WnDv);
				vrKW secondCurve = joint.SntC;
				irxv.srxh secondPoint = secondCurve.RnVu(secondCurve.LnDX, offset);
				irxv.srxh secondDirection = secondCurve.WFQ8(secondCurve.LnDX);
				BrxG.Trxq firstRay = new BrxG.Trxq(firstPoint, firstPoint - firstDirection);
				BrxG.Trxq secondRay = new BrxG.Trxq(secondPoint, secondPoint + secondDirection);
				List<Trxu.xrx6[]> hits = firstRay.MFWZ(secondRay, false, true, false);
				bool extended = false;
				if (hits.Any())
				{
					Trxu.xrx6[] hit = hits[0];
					if (hit[0].YcOy > 0.0 && hit[1].YcOy > 0.0)
					{
						extended = true;
						irxv.srxh corner = hit[1].pcOJ;
						// curveCount is a local copy starting at maxIndex, so new lines are
						// numbered maxIndex+1, +2 and so on across all joints in this call.
						curveCount++;
						LrK2.ErKC secondExtension = new LrK2.ErKC(secondPoint, hit[1].pcOJ, curveCount);
						irbl.Xrbj secondJunction = new irbl.Xrbj
						{
							gntQ = secondCurve,
							HntL = false,
							Anth = secondExtension
						};
						curveCount++;
						LrK2.ErKC firstExtension = new LrK2.ErKC(hit[0].pcOJ, firstPoint, curveCount);
						irbl.Xrbj firstJunction = new irbl.Xrbj
						{
							gntQ = firstCurve,
							HntL = true,
							Anth = firstExtension
						};
						// Nodes in order: second curve's offset end to its extension, the corner
						// between the two extensions, the first extension to the first curve's
						// offset start.
						nodes.Add(new xrb2
						{
							Cnt4 = secondExtension,
							vntd = secondJunction.gntQ,
							cntk = secondPoint,
							VntA = 0.0,
							Ant6 = secondJunction.gntQ.LnDX,
							wnts = true,
							Mntx = false,
							VntU = OffsetNodeType.Straight
						});
						nodes.Add(new xrb2
						{
							Cnt4 = firstExtension,
							vntd = secondExtension,
							cntk = corner,
							VntA = 0.0,
							Ant6 = 1.0,
							wnts = true,
							Mntx = true,
							VntU = OffsetNodeType.Extension
						});
						nodes.Add(new xrb2
						{
							Cnt4 = firstJunction.gntQ,
							vntd = firstExtension,
							cntk = firstPoint,
							VntA = firstJunction.gntQ.WnDv,
							Ant6 = 1.0,
							wnts = false,
							Mntx = true,
							VntU = OffsetNodeType.Straight
						});
						secondExtension.Link(firstExtension);
						extensions.Add(secondJunction);
						extensions.Add(firstJunction);
					}
				}
				if (!extended)
				{
					joint.Unt8 = Elbow.Straight;
				}
			}
		}

		private void ClassifyIntervals()
		{
			// on88 fills intervals; everything below reads them.
			on88();
			List<List<GrxU.urxJ>> extensionAreas = new List<List<GrxU.urxJ>>();
			region.sc3w(curves[0], 0.5, out int firstSide, out int secondSide);
			// flipInside inverts every kc3H result; it is true when sc3w's first side value is
			// smaller in magnitude than the second, XOR the first curve's gnDZ being positive.
			bool flipInside = Math.Abs(firstSide) < Math.Abs(secondSide) ^ curves[0].gnDZ > 0;
			foreach (Frbz interval in intervals)
			{
				// Where two different extension lines follow each other, the quadrilateral from
				// the earlier line's start, this line's ends and the next non-extension interval's
				// curve start becomes an area whose points count as InsideStrip. The while loop
				// needs a non-extension interval somewhere in the ring.
				if (!interval.LntD || !interval.IntB.LntD || interval.Tntw == interval.IntB.Tntw)
				{
					continue;
				}
				Frbz next = interval.HntX;
				while (next.LntD)
				{
					next = next.HntX;
				}
				List<irxv.srxh> corners = new List<irxv.srxh>
				{
					interval.IntB.Tntw.ucO7,
					interval.Tntw.ucO7,
					interval.Tntw.UcOj,
					next.Tntw.ucO7
				};
				extensionAreas.Add(GrxU.urxJ.wcOE(corners));
			}
			KrS5<GrxU.urxJ> extensionRegion = null;
			if (extensionAreas.Any())
			{
				trno.wcEC<GrxU.urxJ>(ref extensionAreas);
				trno.icEt<GrxU.urxJ>(extensionAreas);
				extensionRegion = new KrS5<GrxU.urxJ>(extensionAreas, 0.5);
			}
			// snVJ's nearest value is compared with the offset squared, so it is a squared
			// distance; a distance equal to the offset within 1E-05 is not too close.
			double squaredOffset = offset * offset;
			foreach (Frbz interval in intervals)
			{
				// Sample at the interval's mid parameter, at the offset for curve intervals and on
				// the line itself for extensions.
				double middle = (interval.XntM + interval.rnta) * 0.5;
				double distance = interval.LntD ? 0.0 : offset;
				irxv.srxh point = interval.Tntw.RnVu(middle, distance);
				if (flipInside ^ region.kc3H(point))
				{
					interval.antp = CurveIntervalStatus.OutsideLoop;
				}
				else
				{
					// InsideStrip if any other curve is nearer than the offset; on the interval's
					// own curve the search leaves out parameters within 0.01 of XntM.
					foreach (vrKW curve in curves)
					{
						double nearest;
						if (curve != interval.Tntw)
						{
							curve.snVJ(point, 1.0, 1.0, out nearest, 1E-05, 0.0, 1.0);
							if (nearest < squaredOffset && !MathExtensions.IsClose(nearest, squaredOffset, 1E-05))
							{
								interval.antp = CurveIntervalStatus.InsideStrip;
								break;
							}
							continue;
						}
						if (interval.XntM > 0.01)
						{
							curve.snVJ(point, 1.0, 1.0, out nearest, 1E-05, 0.0, interval.XntM - 0.01);
							if (nearest < squaredOffset && !MathExtensions.IsClose(nearest, squaredOffset, 1E-05))
							{
								interval.antp = CurveIntervalStatus.InsideStrip;
								break;
							}
						}
						if (interval.rnta < 0.99)
						{
							curve.snVJ(point, 1.0, 1.0, out nearest, 1E-05, interval.XntM + 0.01, 1.0);
							if (nearest < squaredOffset && !MathExtensions.IsClose(nearest, squaredOffset, 1E-05))
							{
								interval.antp = CurveIntervalStatus.InsideStrip;
								break;
							}
						}
					}
					if (extensionRegion != null && interval.antp != CurveIntervalStatus.InsideStrip && extensionRegion.kc3H(point))
					{
						interval.antp = CurveIntervalStatus.InsideStrip;
					}
				}
				// With a single interval the earlier result is replaced by one distance test
				// against its own curve over its whole range.
				if (intervals.Count == 1)
				{
					interval.Tntw.snVJ(point, 1.0, 1.0, out double own, 1E-05, 0.0, 1.0);
					if (own < squaredOffset && !MathExtensions.IsClose(own, squaredOffset, 1E-05))
					{
						interval.antp = CurveIntervalStatus.InsideStrip;
					}
					else
					{
						interval.antp = CurveIntervalStatus.OutsideLoop;
					}
				}
				// Whatever is still WhatIsThis becomes Materialize.
				if (interval.antp == CurveIntervalStatus.WhatIsThis)
				{
					interval.antp = CurveIntervalStatus.Materialize;
				}
			}
			// BuildLoops uses sntv as its visited mark, so all marks start cleared.
			foreach (Frbz interval in intervals)
			{
				interval.sntv = false;
			}
			// A Materialize interval needs nodes at both ends: it clears Qntm on each end node and
			// its Dnt9, and drops to InsideStrip if either node is missing.
			foreach (Frbz interval in intervals.Where(x => x.antp == CurveIntervalStatus.Materialize).ToList())
			{
				if (interval.jntH != null)
				{
					interval.jntH.Qntm = false;
					interval.jntH.Dnt9.Qntm = false;
				}
				else
				{
					interval.antp = CurveIntervalStatus.InsideStrip;
				}
				if (interval.CntV != null)
				{
					interval.CntV.Qntm = false;
					interval.CntV.Dnt9.Qntm = false;
				}
				else
				{
					interval.antp = CurveIntervalStatus.InsideStrip;
				}
			}
		}

		/// <summary>
		/// Groups nodes by the curve or line in Cnt4 and cuts each into intervals in ring order:
		/// for each curve its start-side extension line (HntL true), then the curve, then its
		/// end-side line. Every node's Cnt4 must be a curve of this group or an extension line, or
		/// the lookup throws. Finally links all intervals into a ring.
		/// </summary>
		internal void on88()
		{
			Dictionary<LrK2.ErKC, List<xrb2>> nodesByCurve = new Dictionary<LrK2.ErKC, List<xrb2>>();
			Dictionary<LrK2.ErKC, irbl.Xrbj[]> junctionsByCurve = new Dictionary<LrK2.ErKC, irbl.Xrbj[]>();
			foreach (vrKW curve in curves)
			{
				nodesByCurve[curve] = new List<xrb2>();
				junctionsByCurve[curve] = new irbl.Xrbj[2];
			}
			foreach (irbl.Xrbj junction in extensions)
			{
				nodesByCurve[junction.Anth] = new List<xrb2>();
				if (junction.HntL)
				{
					junctionsByCurve[junction.gntQ][0] = junction;
				}
				else
				{
					junctionsByCurve[junction.gntQ][1] = junction;
				}
			}
			foreach (xrb2 node in nodes)
			{
				nodesByCurve[node.Cnt4].Add(node);
			}
			foreach (vrKW curve in curves)
			{
				irbl.Xrbj startJunction = junctionsByCurve[curve][0];
				if (startJunction != null)
				{
					AddExtensionIntervals(startJunction, nodesByCurve);
				}
				List<xrb2> curveNodes = nodesByCurve[curve].OrderBy(x => x.VntA).ToList();
				// A curve with no nodes becomes one interval over 0..1 with no end nodes.
				if (!curveNodes.Any())
				{
					Frbz whole = new Frbz
					{
						XntM = 0.0,
						rnta = 1.0,
						jntH = null,
						CntV = null,
						LntD = false,
						Tntw = curve
					};
					intervals.Add(whole);
				}
				else
				{
					// Straight nodes at parameter 0 or 1 are pulled out to serve as the first and
					// last interval ends instead of splitting the curve.
					List<xrb2> straightEnds = curveNodes.Where(x => x.VntU == OffsetNodeType.Straight && (MathExtensions.IsZero(x.VntA, 1E-05) || MathExtensions.IsOne(x.VntA, 1E-05))).ToList();
					xrb2 startNode = null;
					xrb2 endNode = null;
					foreach (xrb2 straightEnd in straightEnds)
					{
						curveNodes.Remove(straightEnd);
						if (MathExtensions.IsZero(straightEnd.VntA, 1E-05))
						{
							startNode = straightEnd;
						}
						if (MathExtensions.IsOne(straightEnd.VntA, 1E-05))
						{
							endNode = straightEnd;
						}
					}
					xrb2 previous;
					if (curveNodes.Any())
					{
						previous = curveNodes.First();
						if (startNode != null)
						{
							intervals.Add(new Frbz(startNode, previous));
						}
						else
						{
							// Without a Straight start node the first interval runs from parameter
							// 0 to the first node, open at its start.
							Frbz head = new Frbz
							{
								XntM = 0.0,
								rnta = previous.VntA,
								jntH = null,
								CntV = previous,
								LntD = false,
								Tntw = curve
							};
							intervals.Add(head);
						}
						foreach (xrb2 node in curveNodes.Skip(1))
						{
							intervals.Add(new Frbz(previous, node));
							previous = node;
						}
					}
					else
					{
						previous = startNode;
					}
					double start = previous.VntA;
					if (endNode != null)
					{
						intervals.Add(new Frbz(previous, endNode));
					}
					else
					{
						// Without a Straight end node the last interval runs from the last node to
						// parameter 1, open at its end.
						Frbz tail = new Frbz
						{
							XntM = start,
							rnta = 1.0,
							jntH = previous,
							CntV = null,
							LntD = false,
							Tntw = curve
						};
						intervals.Add(tail);
					}
				}
				irbl.Xrbj endJunction = junctionsByCurve[curve][1];
				if (endJunction != null)
				{
					AddExtensionIntervals(endJunction, nodesByCurve);
				}
			}
			// Linking starts from the last interval so the ring closes; intervals with nodes at
			// both ends start as Materialize, later revised by ClassifyIntervals.
			Frbz previousInterval = intervals.Last();
			foreach (Frbz interval in intervals)
			{
				xrb2 startNode = interval.jntH;
				xrb2 endNode = interval.CntV;
				if (startNode != null && endNode != null)
				{
					interval.antp = CurveIntervalStatus.Materialize;
				}
				previousInterval.HntX = interval;
				interval.IntB = previousInterval;
				previousInterval = interval;
			}
		}

		/// <summary>
		/// Orders one extension line's nodes: a non-Junction node at parameter 0 first, one at 1
		/// last, the rest by VntA between, and makes an interval from each consecutive pair. The
		/// line needs at least one node; with exactly one, no interval is made.
		/// </summary>
		private void AddExtensionIntervals(irbl.Xrbj junction, Dictionary<LrK2.ErKC, List<xrb2>> nodesByCurve)
		{
			List<xrb2> lineNodes = nodesByCurve[junction.Anth].OrderBy(x => x.VntA).ToList();
			List<xrb2> ordered = new List<xrb2>();
			List<xrb2> startNodes = lineNodes.Where(x => MathExtensions.IsZero(x.VntA, 1E-05) && x.VntU != OffsetNodeType.Junction).ToList();
			if (startNodes.Any())
			{
				lineNodes.Remove(startNodes.First());
				ordered.Add(startNodes.First());
			}
			List<xrb2> endNodes = lineNodes.Where(x => MathExtensions.IsOne(x.VntA, 1E-05) && x.VntU != OffsetNodeType.Junction).ToList();
			if (endNodes.Any())
			{
				xrb2 endNode = endNodes.First();
				lineNodes.Remove(endNode);
				ordered.AddRange(lineNodes);
				ordered.Add(endNode);
			}
			else
			{
				ordered.AddRange(lineNodes);
			}
			xrb2 previous = ordered.First();
			foreach (xrb2 node in ordered.Skip(1))
			{
				Frbz interval = new Frbz(previous, node);
				intervals.Add(interval);
				previous = node;
			}
		}

		private void BuildCurvePieces(int curveCount)
		{
			curvePieces = new List<LineInterval>[curveCount + 1];
			foreach (vrKW curve in curves)
			{
				curvePieces[curve.TcO2] = SplitCurve(curve).ToList();
			}
		}

		/// <summary>
		/// Each span between neighbouring rnVy breaks is trimmed by every cut range in turn; a span
		/// swallowed whole turns NaN and is dropped. Example: span (0,0.5) with cut (-0.1,0.3)
		/// leaves (0.3,0.5).
		/// </summary>
		private IEnumerable<LineInterval> SplitCurve(vrKW curve)
		{
			List<ValueTypes.ValuePair<double, double>> ranges = cutRanges[curve.TcO2];
			double[] breaks = curve.rnVy();
			List<ValueTypes.ValuePair<double, double>> pieces = new List<ValueTypes.ValuePair<double, double>>();
			for (int i = 0; i < breaks.Length - 1; i++)
			{
				ValueTypes.ValuePair<double, double> piece = new ValueTypes.ValuePair<double, double>(breaks[i], breaks[i + 1]);
				foreach (ValueTypes.ValuePair<double, double> cut in ranges)
				{
					piece = TrimRange(piece, cut);
					if (MathExtensions.IsNaN(piece.First))
					{
						break;
					}
				}
				if (!MathExtensions.IsNaN(piece.First))
				{
					pieces.Add(piece);
				}
			}
			return pieces.Select(x => new LineInterval(curve, x.First, x.Second));
		}

		/// <summary>
		/// Cuts off the part under cutter at one end only; a cutter strictly inside the range
		/// leaves it unchanged, and one covering both ends yields NaN. Example: range (0.4,0.8),
		/// cutter (0.7,1.1) gives (0.4,0.7).
		/// </summary>
		private ValueTypes.ValuePair<double, double> TrimRange(ValueTypes.ValuePair<double, double> range, ValueTypes.ValuePair<double, double> cutter)
		{
			bool startCovered = Covers(cutter, range.First);
			bool endCovered = Covers(cutter, range.Second);
			if (startCovered)
			{
				if (!endCovered)
				{
					return ValueTypes.ValuePair<double, double>.New(cutter.Second, range.Second);
				}
				return ValueTypes.ValuePair<double, double>.New(double.NaN, double.NaN);
			}
			if (!endCovered)
			{
				return range;
			}
			return ValueTypes.ValuePair<double, double>.New(range.First, cutter.First);
		}

		/// <summary>
		/// Finds crossings of two curves' offsets, keeping those whose offset point passes
		/// region.kc3H and whose parameters lie within both curves' WnDv..LnDX. Pieces are paired
		/// only if their bounds come within twice the offset plus 0.5. If nothing is found, an
		/// Inner joint between the two becomes Straight; otherwise near-identical crossings are
		/// thinned.
		/// </summary>
		internal List<xrb2> ent7(vrKW thisCurve, vrKW other)
		{
			urxe.Urxr previousJoint = joints.FirstOrDefault(x => x.SntC == thisCurve && x.Snt0 == other);
			urxe.Urxr nextJoint = joints.FirstOrDefault(x => x.SntC == other && x.Snt0 == thisCurve);
			List<xrb2> found = new List<xrb2>();
			double reach = Math.Abs(offset * 2.0) + 0.5;
			DrxM.prxs bounds = thisCurve.XFQV();
			if (!bounds.Yc7q(other.XFQV(), reach))
			{
				return found;
			}
			List<LineInterval> pieces = curvePieces[thisCurve.TcO2];
			List<LineInterval> otherPieces = curvePieces[other.TcO2];
			int skippedPiece = -1;
			int skippedOtherPiece = -1;
			// At a Straight joint the two pieces meeting there are not paired; if both joints are
			// Straight only the nextJoint pair is skipped, since it is assigned second.
			if (previousJoint != null && previousJoint.Unt8 == Elbow.Straight)
			{
				skippedPiece = pieces.Count - 1;
				skippedOtherPiece = 0;
			}
			if (nextJoint != null && nextJoint.Unt8 == Elbow.Straight)
			{
				skippedPiece = 0;
				skippedOtherPiece = otherPieces.Count - 1;
			}
			for (int i = 0; i < pieces.Count; i++)
			{
				LineInterval piece = pieces[i];
				for (int j = 0; j < otherPieces.Count; j++)
				{
					LineInterval otherPiece = otherPieces[j];
					if (i == skippedPiece && j == skippedOtherPiece)
					{
						continue;
					}
					bounds = piece.GetBounds();
					if (!bounds.Yc7q(otherPiece.GetBounds(), reach))
					{
						continue;
					}
					// hit.X is a parameter on thisCurve and hit.Y one on other, as the range
					// checks below use them.
					foreach (irxv.srxh hit in new YrK7
					{
						JnHz = thisCurve.znVi(),
						inVr = other.znVi(),
						snVn = new ValueTypes.ValuePair<double, double>(piece.StartT, piece.EndT),
						RnVc = new ValueTypes.ValuePair<double, double>(otherPiece.StartT, otherPiece.EndT),
						znVq = offset,
						EnVY = offset
					}.SnHN(0.0001, piece.HasSameOrientation(otherPiece)))
					{
						irxv.srxh point = thisCurve.RnVu(hit.X, offset);
						if (region.kc3H(point) && !(hit.X < thisCurve.WnDv) && !(hit.X > thisCurve.LnDX) && !(hit.Y < other.WnDv) && !(hit.Y > other.LnDX))
						{
							found.Add(new xrb2
							{
								Cnt4 = thisCurve,
								vntd = other,
								cntk = thisCurve.RnVu(hit.X, offset),
								VntA = hit.X,
								Ant6 = hit.Y,
								wnts = false,
								Mntx = false,
								VntU = OffsetNodeType.Junction
							});
						}
					}
				}
			}
			if (!found.Any())
			{
				if (previousJoint != null && previousJoint.Unt8 == Elbow.Inner)
				{
					previousJoint.Unt8 = Elbow.Straight;
				}
				if (nextJoint != null && nextJoint.Unt8 == Elbow.Inner)
				{
					nextJoint.Unt8 = Elbow.Straight;
				}
			}
			else if (found.Count > 1)
			{
				// After sorting by VntA, a node matching its successor in both parameters within
				// 1E-05 is dropped, so a run of equal hits keeps its last.
				found = found.OrderBy(x => x.VntA).ToList();
				List<xrb2> duplicates = new List<xrb2>();
				xrb2 previous = found.First();
				foreach (xrb2 node in found.Skip(1))
				{
					if (MathExtensions.IsClose(previous.VntA, node.VntA, 1E-05) && MathExtensions.IsClose(previous.Ant6, node.Ant6, 1E-05))
					{
						duplicates.Add(previous);
					}
					previous = node;
				}
				foreach (xrb2 duplicate in duplicates)
				{
					found.Remove(duplicate);
				}
			}
			return found;
		}

		/// <summary>
		/// Crosses a curve's offset pieces with each extension line at zero offset, using a new
		/// line with index 0 built from the line's ends. The first piece skips the curve's own
		/// start-side extension and the last piece its end-side one; bounds must come within the
		/// offset plus 0.5.
		/// </summary>
		internal List<xrb2> BntG(vrKW curve)
		{
			List<xrb2> found = new List<xrb2>();
			List<LineInterval> pieces = curvePieces[curve.TcO2];
			for (int i = 0; i < pieces.Count; i++)
			{
				foreach (irbl.Xrbj junction in extensions)
				{
					if (curve == junction.gntQ && ((i == 0 && junction.HntL) || (i == pieces.Count - 1 && !junction.HntL)))
					{
						continue;
					}
					LineInterval piece = pieces[i];
					LrK2.ErKC line = junction.Anth;
					DrxM.prxs bounds = piece.GetBounds();
					if (bounds.Yc7q(line.XFQV(), Math.Abs(offset) + 0.5))
					{
						foreach (irxv.srxh hit in new YrK7
						{
							JnHz = curve.znVi(),
							inVr = new LrK2.ErKC(line.ucO7, line.UcOj, 0),
							snVn = new ValueTypes.ValuePair<double, double>(piece.StartT, piece.EndT),
							RnVc = new ValueTypes.ValuePair<double, double>(0.0, 1.0),
							znVq = offset,
							EnVY = 0.0
						}.SnHN(0.0001, piece.HasSameOrientation(line)))
						{
							found.Add(new xrb2
							{
								Cnt4 = curve,
								vntd = line,
								cntk = curve.RnVu(hit.X, offset),
								VntA = hit.X,
								Ant6 = hit.Y,
								wnts = false,
								Mntx = true,
								VntU = OffsetNodeType.Junction
							});
						}
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Chains intervals into cycles. Curve intervals ending at or before WnDv, or starting at
		/// or after LnDX, at a node with Mntx are marked visited first, so no cycle starts there.
		/// From an interval without an end node the walk jumps to the first interval on the UcG8
		/// curve, otherwise to the interval starting at the end node's Dnt9, or HntX if none; a
		/// cycle closes on returning to its start.
		/// </summary>
		private List<List<Frbz>> BuildLoops()
		{
			List<List<Frbz>> result = new List<List<Frbz>>();
			List<Frbz> trimmed = new List<Frbz>();
			foreach (Frbz interval in intervals)
			{
				if (interval.Tntw is vrKW curve)
				{
					if (!MathExtensions.IsZero(curve.WnDv, 1E-05) && interval.CntV != null && interval.CntV.Mntx && (MathExtensions.IsClose(interval.rnta, curve.WnDv, 1E-05) || interval.rnta < curve.WnDv))
					{
						trimmed.Add(interval);
					}
					if (!MathExtensions.IsOne(curve.LnDX, 1E-05) && interval.jntH != null && interval.jntH.Mntx && (MathExtensions.IsClose(interval.XntM, curve.LnDX, 1E-05) || interval.XntM > curve.LnDX))
					{
						trimmed.Add(interval);
					}
				}
			}
			foreach (Frbz interval in trimmed)
			{
				interval.sntv = true;
			}
			while (intervals.Any(x => !x.sntv && !x.LntD))
			{
				Frbz start = intervals.First(x => !x.sntv && !x.LntD);
				Frbz current = null;
				List<Frbz> loop = new List<Frbz>();
				while (current != start)
				{
					current = current ?? start;
					xrb2 higherNode = current.CntV;
					Frbz next;
					if (higherNode == null)
					{
						vrx0.CrxQ higherCurve = current.Tntw.UcG8();
						next = intervals.First(x => x.Tntw == higherCurve);
					}
					else
					{
						List<Frbz> matches = intervals.Where(x => x.jntH == higherNode.Dnt9).ToList();
						next = (!matches.Any()) ? current.HntX : matches.First();
					}
					current.sntv = true;
					loop.Add(current);
					current = next;
				}
				result.Add(loop);
			}
			// Leaves sntv false on every interval on return.
			foreach (Frbz interval in intervals)
			{
				interval.sntv = false;
			}
			return result;
		}

		private Frbz ChooseNextInterval(Frbz current, Frbz target)
		{
			Frbz[] candidates = new Frbz[2] { current.HntX, intervals.First(x => x.jntH == current.CntV.Dnt9) };
			if (candidates.Contains(target))
			{
				return target;
			}
			Frbz[] open = candidates.Where(x => x.EntW() || !x.sntv || MathExtensions.IsClose(x.XntM, x.rnta, 1E-05)).ToArray();
			if (open.Count() == 1 || open[0] == open[1])
			{
				return open.First();
			}
			Frbz[] sameKind = open.Where(x => x.EntW() == current.EntW()).ToArray();
			if (sameKind.Any())
			{
				return sameKind.First();
			}
			return open.Where(x => !x.sntv).ToArray().First();
		}

		/// <summary>
		/// Appends to lines, for each default-status curve interval in a loop, the lntP result at
		/// half the offset width converted by ycGv, with BnDR set on its last line. Returns the
		/// non-default outlines from AddLoopOutline followed by Extension's outlines.
		/// </summary>
		internal List<List<GrxU.urxJ>> TntY(List<List<LrK2.ErKC>> lines)
		{
			List<List<GrxU.urxJ>> outlines = new List<List<GrxU.urxJ>>();
			double halfWidth = Math.Abs(offset) * 0.5;
			foreach (List<Frbz> loop in loops)
			{
				foreach (Frbz interval in loop)
				{
					if (interval.antp == default(CurveIntervalStatus) && !interval.LntD)
					{
						List<LrK2.ErKC> intervalLines = interval.lntP(halfWidth, 0.5).Select(x => x.ycGv()).ToList();
						intervalLines.Last().BnDR = true;
						lines.Add(intervalLines);
					}
				}
			}
			foreach (List<Frbz> loop in loops)
			{
				AddLoopOutline(loop, outlines);
			}
			outlines.AddRange(Extension());
			return outlines;
		}

		/// <summary>
		/// For loops holding a default-status curve interval, splits the loop into groups of
		/// consecutive flagged intervals (extension lines or non-default status). Each group is cut
		/// into runs of extension and curve intervals: extension runs are drawn forward node to
		/// node, curve runs backward end to start, with connectors between them, and the outline
		/// closes if its ends differ.
		/// </summary>
		private List<List<GrxU.urxJ>> Extension()
		{
			List<List<GrxU.urxJ>> result = new List<List<GrxU.urxJ>>();
			foreach (List<Frbz> loop in loops)
			{
				if (!loop.Any(x => x.antp == default(CurveIntervalStatus) && !x.LntD))
				{
					continue;
				}
				bool[] flags = loop.Select(x => x.LntD || x.antp != default(CurveIntervalStatus)).ToArray();
				bool previousFlag = false;
				List<List<Frbz>> groups = new List<List<Frbz>>();
				List<Frbz> group = new List<Frbz>();
				for (int i = 0; i < loop.Count; i++)
				{
					bool flag = flags[i];
					if (flag)
					{
						group.Add(loop[i]);
					}
					if (!flag && previousFlag)
					{
						groups.Add(group);
						group = new List<Frbz>();
					}
					previousFlag = flag;
				}
				if (group.Any())
				{
					groups.Add(group);
				}
				// When both first and last intervals are flagged the loop wraps: flags T,F,T,T
				// give groups [0] and [2,3], merged into [2,3,0].
				if (groups.Count > 1 && flags.First() && flags.Last())
				{
					List<Frbz> firstGroup = groups[0];
					groups.Last().AddRange(firstGroup);
					groups.Remove(firstGroup);
				}
				foreach (List<Frbz> currentGroup in groups)
				{
					List<GrxU.urxJ> outline = new List<GrxU.urxJ>();
					// Starting opposite to the first interval forces a new run on the first step.
					bool previousIsLine = !currentGroup.First().LntD;
					List<List<Frbz>> runs = new List<List<Frbz>>();
					List<Frbz> run = null;
					foreach (Frbz interval in currentGroup)
					{
						if (interval.LntD != previousIsLine)
						{
							if (run != null)
							{
								runs.Add(run);
							}
							run = new List<Frbz>();
						}
						run.Add(interval);
						previousIsLine = interval.LntD;
					}
					runs.Add(run);
					Frbz firstInterval = currentGroup.First();
					// end starts at TcjZ and is tested with jcjQ() so no connector is drawn before
					// the first point.
					irxv.srxh end = irxv.srxh.TcjZ;
					if (firstInterval.LntD && firstInterval.Fntf())
					{
						outline.Add(new BrxG.Trxq(firstInterval.IntB.Tntw.UcOj, firstInterval.jntH.cntk));
					}
					foreach (List<Frbz> currentRun in runs)
					{
						if (currentRun[0].LntD)
						{
							Frbz previous = null;
							foreach (Frbz interval in currentRun)
							{
								// A connector from the last end is drawn when an interval does not
								// directly follow the one before it in the run, which includes
								// each run's first interval once end is set.
								if (!end.jcjQ() && previous != interval.IntB)
								{
									outline.Add(new BrxG.Trxq(end, interval.jntH.cntk));
								}
								end = interval.CntV.cntk;
								outline.Add(new BrxG.Trxq(interval.jntH.cntk, end));
								previous = interval;
							}
							continue;
						}
						// Curve runs go last to first, each interval drawn from end to start,
						// using the curve's own end points where a node is missing.
						for (int k = currentRun.Count - 1; k >= 0; k--)
						{
							Frbz interval = currentRun[k];
							irxv.srxh from = ((interval.jntH != null) ? interval.jntH.cntk : interval.Tntw.ucO7);
							irxv.srxh to = ((interval.CntV != null) ? interval.CntV.cntk : interval.Tntw.UcOj);
							if (!end.jcjQ())
							{
								outline.Add(new BrxG.Trxq(end, to));
							}
							end = from;
							outline.Add(new BrxG.Trxq(to, end));
						}
					}
					Frbz lastInterval = currentGroup.Last();
					if (lastInterval.LntD && lastInterval.ontT())
					{
						outline.Add(new BrxG.Trxq(lastInterval.Tntw.UcOj, lastInterval.HntX.Tntw.ucO7));
					}
					if (outline.Count > 1)
					{
						irxv.srxh outlineStart = outline.First().ucO7;
						irxv.srxh outlineEnd = outline.Last().UcOj;
						if (outlineEnd != outlineStart)
						{
							outline.Add(new BrxG.Trxq(outlineEnd, outlineStart));
						}
					}
					result.Add(outline);
				}
			}
			return result;
		}

		/// <summary>
		/// Draws the loop's non-default curve intervals: each adds its kntZ(0.0) curve split by
		/// YnVN(0.1), led in from its start node and out to its end node when those nodes pass
		/// region.kc3H and differ from the hFQZ points. Gaps between intervals are bridged and the
		/// outline closes back to the first point.
		/// </summary>
		private void AddLoopOutline(IEnumerable<Frbz> loop, List<List<GrxU.urxJ>> outlines)
		{
			List<Frbz> visible = loop.Where(x => !x.LntD && x.antp != default(CurveIntervalStatus)).ToList();
			if (!visible.Any())
			{
				return;
			}
			List<GrxU.urxJ> outline = new List<GrxU.urxJ>();
			irxv.srxh end = irxv.srxh.TcjZ;
			irxv.srxh first = irxv.srxh.TcjZ;
			foreach (Frbz interval in visible)
			{
				irxv.srxh start = interval.Tntw.hFQZ(interval.XntM);
				irxv.srxh stop = interval.Tntw.hFQZ(interval.rnta);
				irxv.srxh startNode = ((interval.jntH == null) ? irxv.srxh.TcjZ : interval.jntH.cntk);
				irxv.srxh stopNode = ((interval.CntV == null) ? irxv.srxh.TcjZ : interval.CntV.cntk);
				irxv.srxh from = ((!startNode.jcjQ() && region.kc3H(startNode)) ? startNode : start);
				if (end.jcjQ())
				{
					first = from;
				}
				else if (end != from)
				{
					outline.Add(new BrxG.Trxq(end, from));
				}
				if (from != start)
				{
					outline.Add(new BrxG.Trxq(from, start));
				}
				LrK2.ErKC offsetCurve = interval.kntZ(0.0);
				outline.AddRange(offsetCurve.YnVN(0.1).ToList());
				end = stop;
				if (!stopNode.jcjQ() && stopNode != stop && region.kc3H(stopNode))
				{
					outline.Add(new BrxG.Trxq(stop, stopNode));
					end = stopNode;
				}
			}
			if (!first.jcjQ() && end != first)
			{
				outline.Add(new BrxG.Trxq(end, first));
			}
			outlines.Add(outline);
		}

		private void AddExtensionOutlines(List<List<GrxU.urxJ>> outlines)
		{
			List<Frbz> candidates = new List<Frbz>();
			foreach (List<Frbz> loop in loops)
			{
				candidates.AddRange(loop.Where(x => (x.antp == CurveIntervalStatus.Materialize) ^ !x.LntD));
			}
			List<Frbz> pending = candidates.Where(x => !x.sntv && x.LntD).ToList();
			while (pending.Any())
			{
				Frbz start = pending.First();
				Frbz current = null;
				List<Frbz> chain = new List<Frbz>();
				while (current != start)
				{
					if (current == null)
					{
						current = start;
					}
					current.sntv = true;
					chain.Add(current);
					Frbz previous = current.IntB;
					if (previous.LntD)
					{
						current = previous;
					}
					else
					{
						vrx0.CrxQ otherCurve = previous.Tntw.UcG8();
						Frbz match = intervals.First(x => x.Tntw == otherCurve && !x.LntD && x.Fntf());
						if (match.EntW())
						{
							current = match;
						}
						else
						{
							Frbz beforeMatch = match.IntB;
							if (beforeMatch.EntW())
							{
								xrb2 corner = new xrb2
								{
									cntk = match.Tntw.ucO7
								};
								chain.Add(new Frbz
								{
									XntM = 0.0,
									rnta = 1.0,
									jntH = corner,
									CntV = current.jntH,
									LntD = true
								});
								current = beforeMatch;
								chain.Add(new Frbz
								{
									XntM = 0.0,
									rnta = 1.0,
									jntH = current.CntV,
									CntV = corner,
									LntD = true
								});
							}
						}
					}
					if (chain.Count > 100)
					{
						break;
					}
				}
				if (!chain.Any(x => x.antp == CurveIntervalStatus.OutsideLoop))
				{
					List<GrxU.urxJ> outline = new List<GrxU.urxJ>();
					irxv.srxh end = irxv.srxh.TcjZ;
					irxv.srxh first = irxv.srxh.TcjZ;
					foreach (Frbz interval in chain)
					{
						irxv.srxh from = interval.CntV.cntk;
						if (end.jcjQ())
						{
							first = from;
						}
						else if (end != from)
						{
							outline.Add(new BrxG.Trxq(end, from));
						}
						end = interval.jntH.cntk;
						outline.Add(new BrxG.Trxq(from, end));
					}
					if (!first.jcjQ() && end != first)
					{
						outline.Add(new BrxG.Trxq(end, first));
					}
					outlines.Add(outline);
				}
				pending = candidates.Where(x => !x.sntv && x.LntD).ToList();
			}
		}

		/// <summary>
		/// For loops with a default-status curve interval, chains only the default-status
		/// intervals: extension lines as straight segments, curve intervals as lntP at the full
		/// offset width, with missing nodes replaced by offset points at parameters 0 and 1. Gaps
		/// are bridged and the outline closes back to its first segment's start.
		/// </summary>
		internal List<List<GrxU.urxJ>> Fill()
		{
			List<List<GrxU.urxJ>> result = new List<List<GrxU.urxJ>>();
			double width = Math.Abs(offset);
			foreach (List<Frbz> loop in loops)
			{
				if (!loop.Any(x => x.antp == default(CurveIntervalStatus) && !x.LntD))
				{
					continue;
				}
				List<GrxU.urxJ> outline = new List<GrxU.urxJ>();
				irxv.srxh end = irxv.srxh.TcjZ;
				foreach (Frbz interval in loop)
				{
					if (interval.antp != default(CurveIntervalStatus))
					{
						continue;
					}
					irxv.srxh start = ((interval.jntH == null) ? interval.Tntw.RnVu(0.0, offset) : interval.jntH.cntk);
					irxv.srxh stop = ((interval.CntV == null) ? interval.Tntw.RnVu(1.0, offset) : interval.CntV.cntk);
					if (!end.jcjQ())
					{
						outline.Add(new BrxG.Trxq(end, start));
					}
					if (interval.LntD)
					{
						outline.Add(new BrxG.Trxq(start, stop));
					}
					else
					{
						outline.AddRange(interval.lntP(width, 0.0));
					}
					end = stop;
				}
				if (outline.Any())
				{
					irxv.srxh outlineStart = outline.First().ucO7;
					if (end != outlineStart)
					{
						outline.Add(new BrxG.Trxq(end, outlineStart));
					}
					result.Add(outline);
				}
			}
			return result;
		}
	}
}
