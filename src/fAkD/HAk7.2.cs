/*
 * Builds HAk7 points for lists of linked curves. First it tidies each list: it splices out curves
 * that fail yFNE at the tolerance, swaps dAJX arcs that have NaN fields for XAJd curves, and drops
 * lists of fewer than two curves. A Polygon over the lists collects crossings and overlaps, and
 * yAkR and rA7U fill the point list. Each curve then gets one end point and is split at its sorted
 * points, and each point's Shape1Higher entries get the next piece, the next point and an
 * orientation. These entries are copied onto partner points, and crowded link lists are rebalanced
 * onto empty ones.
 */
using Quaratia.Platform.Drawing;
using CAed;
using PathGeometry.Intersections;
using iA8Z;
using hAJm;
using oAJZ;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.Numerics;
using UMq8;
using dAPE = global::Quaratia.Geometry.Vector2D;
using eAZd;

namespace fAkD
{
	public partial class HAk7
	{
		/// <summary>
		/// The list a is changed in place: curves are spliced out or replaced, and short or null
		/// lists are removed. b divides the tolerance, and NaN leaves it at 0.1.
		/// </summary>
		public static List<HAk7> qAk2<TCurve>(List<List<TCurve>> a, double b = double.NaN) where TCurve : nA8X
		{
			// Shared by all geometric tests below; for b = 4 it becomes 0.1 / 4 = 0.025.
			double closenessThreshold = 0.1;
			if (!NumericExtensions.IsNaN(b))
			{
				closenessThreshold /= b;
			}
			List<HAk7> list = new List<HAk7>();
			foreach (List<TCurve> curves in a)
			{
				while (true)
				{
					// Recomputed on each pass, because splicing out a curve moves its neighbours'
					// endpoints and can make them fail yFNE. The outer loop ends only when no
					// curve in the list fails yFNE.
					List<TCurve> shortCurves = curves.Where(d => !d.yFNE(closenessThreshold)).OrderBy(d => d.YAJV).ToList();
					if (!shortCurves.Any())
					{
						break;
					}
					List<TCurve> chain = new List<TCurve>();
					List<TCurve> merged = new List<TCurve>();
					nA8X previous = null;
					aAet owner = null;
					foreach (TCurve curve in shortCurves)
					{
						if (!chain.Any())
						{
							previous = curve;
							owner = curve.dAJ1;
						}
						else if (previous.tA82() == curve && curve.dAJ1 == owner)
						{
							if (!PAZt.cAZP(curve.SAJr, chain[0].mAJg, closenessThreshold))
							{
								chain[0].fFNB(curve.SAJr);
								chain[0].Link(curve.tA82());
								merged.AddRange(chain.Skip(1));
								chain = new List<TCurve>();
								previous = null;
							}
							else
							{
								previous = curve;
								chain.Add(curve);
							}
						}
						else
						{
							chain = new List<TCurve>();
							previous = null;
							owner = null;
						}
					}
					// Curves collected in merged leave the short list, so the removal pass below
					// does not splice them.
					foreach (TCurve curve in merged)
					{
						shortCurves.Remove(curve);
					}
					// Each pass moves one neighbour's endpoint to close the gap, then links before
					// straight to after. It removes first from both lists, so the loop ends.
					while (shortCurves.Any())
					{
						TCurve first = shortCurves.First();
						nA8X before = first.lA84();
						nA8X after = first.tA82();
						// after takes the gap when it shares first's dAJ1 or is short itself;
						// otherwise before is stretched to after's start. A neighbour that now
						// passes yFNE stops counting as short.
						if (after.dAJ1 == first.dAJ1 || shortCurves.Contains<nA8X>(after))
						{
							after.PFNY(before.SAJr);
							if (after.yFNE(closenessThreshold))
							{
								shortCurves.Remove((TCurve)after);
							}
						}
						else
						{
							before.fFNB(after.mAJg);
							if (before.yFNE(closenessThreshold))
							{
								shortCurves.Remove((TCurve)before);
							}
						}
						before.Link(after);
						shortCurves.Remove(first);
						curves.Remove(first);
					}
				}
				// A dAJX with any NaN field is replaced by an XAJd over the same mAJg and SAJr.
				// The new curve is relinked to both neighbours and keeps the same YAJV, so later
				// lookups by YAJV still match.
				for (int i = 0; i < curves.Count; i++)
				{
					dAJX arc = curves[i] as dAJX;
					if (arc != null)
					{
						if (arc.XA2x.IsNaN || NumericExtensions.IsNaN(arc.eA2g) || NumericExtensions.IsNaN(arc.xA2N))
						{
							curves[i] = (TCurve)(nA8X)new XAJd(arc.mAJg, arc.SAJr);
							curves[i].Link(arc.tA82());
							arc.lA84().Link(curves[i]);
							curves[i].YAJV = arc.YAJV;
						}
					}
				}
			}
			// If no list keeps two or more curves, the empty list is returned before any
			// intersection work.
			a.RemoveAll(d => d == null || d.Count < 2);
			if (!a.Any())
			{
				return list;
			}
			Polygon<TCurve> crossings = new Polygon<TCurve>(a, closenessThreshold);
			crossings.CollectOverlaps();
			yAkR<TCurve>(a, list);
			// For each YAJV, this keeps the lowest start and the highest end parameter over all
			// overlap records; entries 0 and 1 belong to the first segment, and entries 2 and 3 to
			// the second. For example, ranges 0.2–0.4 and 0.6–0.7 on one curve give min 0.2 and
			// max 0.7.
			Dictionary<int, double> minPositions = new Dictionary<int, double>();
			Dictionary<int, double> maxPositions = new Dictionary<int, double>();
			foreach (SegmentIntersection[] crossing in crossings.TE_intersections)
			{
				int firstId = crossing[0].Segment.YAJV;
				if (minPositions.ContainsKey(firstId))
				{
					if (minPositions[firstId] > crossing[0].Parameter)
					{
						minPositions[firstId] = crossing[0].Parameter;
					}
					if (maxPositions[firstId] < crossing[1].Parameter)
					{
						maxPositions[firstId] = crossing[1].Parameter;
					}
				}
				else
				{
					minPositions[firstId] = crossing[0].Parameter;
					maxPositions[firstId] = crossing[1].Parameter;
				}
				int secondId = crossing[2].Segment.YAJV;
				if (minPositions.ContainsKey(secondId))
				{
					if (minPositions[secondId] > crossing[2].Parameter)
					{
						minPositions[secondId] = crossing[2].Parameter;
					}
					if (maxPositions[secondId] < crossing[3].Parameter)
					{
						maxPositions[secondId] = crossing[3].Parameter;
					}
				}
				else
				{
					minPositions[secondId] = crossing[2].Parameter;
					maxPositions[secondId] = crossing[3].Parameter;
				}
			}
			IEnumerable<HAk7> found = rA7U<TCurve>(closenessThreshold, crossings, list);
			list.AddRange(found);
			Dictionary<nA8X, List<HAk7>> byCurve = new Dictionary<nA8X, List<HAk7>>();
			Dictionary<nA8X, HAk7> endPoints = new Dictionary<nA8X, HAk7>();
			// A point at parameter 1.0 that has a partner is removed. Its partner either has its
			// pairing fields cleared, when it has HAD4, or is removed too.
			foreach (HAk7 point in list.Where(d => d.PADR == 1.0 && d.eADa != null).ToList())
			{
				list.Remove(point);
				HAk7 partner = point.eADa;
				if (list.Contains(partner))
				{
					if (partner.HAD4 != null)
					{
						partner.lAD5 = null;
						partner.tAD6 = double.NaN;
						partner.wADp = false;
						partner.vAD8 = null;
						partner.jADK = false;
						partner.wADl = false;
						partner.eADa = null;
					}
					else
					{
						list.Remove(partner);
					}
				}
			}
			// Keeps one point per HAD4 curve. The newer point wins if its lAD5 is null, or if both
			// are set and its lAD5 has the lower YAJV; the loser goes to BA7r.
			foreach (HAk7 point in list)
			{
				if (point.HAD4 != null)
				{
					if (endPoints.ContainsKey(point.HAD4))
					{
						HAk7 existing = endPoints[point.HAD4];
						if (point.lAD5 == null || existing.lAD5 != null && point.lAD5.YAJV < existing.lAD5.YAJV)
						{
							BA7r(existing);
							endPoints[point.HAD4] = point;
						}
						else
						{
							BA7r(point);
						}
					}
					else
					{
						endPoints[point.HAD4] = point;
					}
				}
			}
			// For each curve still lacking an end point, last is its point with the highest PADR,
			// and next is the following curve's point with the lowest PADR.
			foreach (List<TCurve> curves in a)
			{
				foreach (TCurve curve in curves)
				{
					if (!endPoints.ContainsKey(curve))
					{
						nA8X nextCurve = curve.tA82();
						HAk7 last = null;
						foreach (HAk7 candidate in list.Where(d => d.TADP == curve))
						{
							if (last == null || candidate.PADR > last.PADR)
							{
								last = candidate;
							}
						}
						HAk7 next = null;
						foreach (HAk7 candidate in list.Where(d => d.TADP == nextCurve))
						{
							if (next == null || candidate.PADR < next.PADR)
							{
								next = candidate;
							}
						}
						// next is chosen when there is no last, when next is last's partner, or
						// when eAZ5 holds for both offsets from SAJr; otherwise last is bound to
						// the following curve.
						if (last == null || next != null && (next == last.eADa || PAZt.eAZ5(next.GADJ - curve.SAJr, last.GADJ - curve.SAJr)))
						{
							XA7g(next, curve);
							endPoints[curve] = next;
						}
						else
						{
							last.GA7M(nextCurve);
							endPoints[curve] = last;
						}
					}
				}
			}
			foreach (HAk7 point in list)
			{
				if (byCurve.ContainsKey(point.TADP))
				{
					byCurve[point.TADP].Add(point);
				}
				else
				{
					byCurve.Add(point.TADP, new List<HAk7> { point });
				}
			}
			foreach (List<TCurve> curves in a)
			{
				List<HAk7> ordered = new List<HAk7>();
				foreach (TCurve curve in curves)
				{
					// PAD2 points come first and the rest follow by PADR. The lookups throw unless
					// the curve has points and at least one of them has PAD2.
					List<HAk7> points = byCurve[curve].Where(d => d.PAD2).ToList();
					points.AddRange(byCurve[curve].Where(d => !d.PAD2).OrderBy(d => d.PADR));
					// Each non-PAD2 point gets the index of the piece ending at it, or -1 when it
					// lies within 1e-5 of the previous position. For example, a start at 0
					// followed by 0.3, 0.3000001 and 0.8 gives 0, -1, 1, and the slot written
					// after the loop gives 2.
					int[] segmentIndexes = new int[points.Count];
					double lastPosition = points.First(d => d.PAD2).PADR;
					int pointIndex = 0;
					int segmentCount = 0;
					List<dAPE> splitPoints = new List<dAPE>();
					List<double> splitPositions = new List<double>();
					foreach (HAk7 point in points)
					{
						if (!point.PAD2)
						{
							double position = point.PADR;
							if (!NumericExtensions.IsNear(position, lastPosition, 1e-05))
							{
								segmentIndexes[pointIndex] = segmentCount;
								splitPositions.Add(position);
								splitPoints.Add(point.GADJ);
								segmentCount++;
							}
							else
							{
								segmentIndexes[pointIndex] = -1;
							}
							pointIndex++;
							lastPosition = point.PADR;
						}
					}
					segmentIndexes[pointIndex] = segmentCount;
					nA8X[] segments = curve.RA8R(splitPoints, splitPositions, closenessThreshold).ToArray();
					// These defaults lie outside 0..1, so a curve with no recorded overlap never
					// has a midpoint inside the range.
					double minPosition = 1.5;
					double maxPosition = -0.5;
					if (minPositions.ContainsKey(curve.YAJV))
					{
						minPosition = minPositions[curve.YAJV];
						maxPosition = maxPositions[curve.YAJV];
					}
					foreach (nA8X piece in segments)
					{
						piece.XAJy = curve.XAJy;
					}
					HAk7 current = null;
					int segmentIndex = -1;
					// Walks consecutive pairs of points: the earlier point gets the piece between
					// them, Parallel if the span's midpoint lies within the overlap range, and
					// Adjacent if vA7N holds, which overrides Parallel. A slot of -1 means a
					// zero-length span with no piece.
					foreach (HAk7 point in points)
					{
						if (segmentIndex == -1)
						{
							current = point;
							segmentIndex++;
						}
						else
						{
							if (segmentIndexes[segmentIndex] == -1)
							{
								current.DADC[ExitDirection.Shape1Higher] = null;
								current.GAD7[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
							}
							else
							{
								double middle = (current.PADR + point.PADR) / 2d;
								current.DADC[ExitDirection.Shape1Higher] = segments[segmentIndexes[segmentIndex]];
								if (minPosition < middle && maxPosition > middle)
								{
									current.GAD7[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
								}
								if (vA7N(current, point, crossings.TE_intersections))
								{
									current.GAD7[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
								}
							}
							// A point flagged wADl is replaced by its partner as the successor,
							// because wADl points are removed later.
							current.zADD[ExitDirection.Shape1Higher] = !point.wADl ? point : point.eADa;
							current.tADk[ExitDirection.Shape1Higher] = false;
							ordered.Add(current);
							current = point;
							segmentIndex++;
						}
					}
					HAk7 endPoint = endPoints[curve];
					// A final split at 1 leaves no piece after it; otherwise the last span runs to
					// 1 and leads to the end point.
					if (splitPositions.Any() && NumericExtensions.IsOne(splitPositions.Last(), 1e-05))
					{
						current.DADC[ExitDirection.Shape1Higher] = null;
						current.GAD7[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
					}
					else
					{
						current.DADC[ExitDirection.Shape1Higher] = segments[segmentIndexes[segmentIndex]];
						double middle = (current.PADR + 1d) / 2d;
						current.DADC[ExitDirection.Shape1Higher] = segments[segmentIndexes[segmentIndex]];
						if (minPosition < middle && maxPosition > middle)
						{
							current.GAD7[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
						}
						if (vA7N(current, endPoint, crossings.TE_intersections))
						{
							current.GAD7[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
						}
					}
					current.zADD[ExitDirection.Shape1Higher] = !endPoint.wADl ? endPoint : endPoint.eADa;
					current.tADk[ExitDirection.Shape1Higher] = false;
					ordered.Add(current);
				}
				eAkz<TCurve>(ordered, crossings);
			}
			// Each partner gets its point's Shape1Higher piece, successor, orientation, pADS and
			// AADu as its own Shape2Higher entries.
			foreach (HAk7 point in list.Where(d => d.eADa != null))
			{
				point.eADa.DADC[ExitDirection.Shape2Higher] = point.DADC[ExitDirection.Shape1Higher];
				point.eADa.tADk[ExitDirection.Shape2Higher] = false;
				point.eADa.zADD[ExitDirection.Shape2Higher] = point.zADD[ExitDirection.Shape1Higher];
				point.eADa.GAD7[ExitDirection.Shape2Higher] = point.GAD7[ExitDirection.Shape1Higher];
				point.eADa.pADS[ExitDirection.Shape2Higher] = point.pADS[ExitDirection.Shape1Higher];
				point.eADa.AADu[ExitDirection.Shape2Higher] = point.AADu[ExitDirection.Shape1Higher];
			}
			list.RemoveAll(d => d.wADl);
			Dictionary<HAk7, List<HAk7>> links = VA7I(oA7y(list));
			foreach (List<HAk7> component in vA7c(zA7V(list)))
			{
				List<KeyValuePair<HAk7, List<HAk7>>> touching = links.Where(d => d.Value.Intersect(component).Count() > 0).ToList();
				if (touching.Any())
				{
					// A group's link entries are rebalanced only when their list sizes average
					// exactly two.
					if (touching.Sum(d => d.Value.Count) == touching.Count() * 2)
					{
						IEnumerable<KeyValuePair<HAk7, List<HAk7>>> crowded = touching.Where(d => d.Value.Count > 2);
						List<KeyValuePair<HAk7, List<HAk7>>> empties = touching.Where(d => d.Value.Count == 0).ToList();
						KeyValuePair<HAk7, List<HAk7>> target = empties.First();
						foreach (KeyValuePair<HAk7, List<HAk7>> link in crowded)
						{
							// Entries past the second move to an empty key by redirecting the
							// matching zADD direction; when the target holds two, the next empty
							// key is used.
							foreach (HAk7 node in link.Value.Skip(2))
							{
								ExitDirection direction = hACc.First(d => node.zADD[d] == link.Key);
								node.zADD[direction] = target.Key;
								target.Value.Add(node);
								if (target.Value.Count == 2)
								{
									empties.Remove(target);
									if (empties.Any())
									{
										target = empties.First();
									}
								}
							}
						}
						// Handled entries leave links, so later groups skip them.
						foreach (KeyValuePair<HAk7, List<HAk7>> link in touching)
						{
							links.Remove(link.Key);
						}
					}
				}
			}
			return list;
		}
	}
}
