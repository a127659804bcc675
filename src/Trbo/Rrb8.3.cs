/*
 * Finds, filters and classifies crossing records where two shape segments meet. OnCc gathers
 * candidates from Bezier self-intersections, from intersections between segment pairs and from
 * recorded overlaps. It then drops candidates whose neighbouring directions do not alternate
 * between the two shapes, removes near-duplicates, and turns clusters of nearby existing crossings
 * into new forward and backward pairs. DnCj groups crossings linked by Adjacent exits and gives
 * every member of a group one orientation and the two counts returned by shape.sc3w. Each crossing
 * is paired with a partner through Ln8A, and the flag helpers and rejection steps apply every
 * change to that partner as well.
 */
using System;
using System.Collections.Generic;
using arSO;
using Quaratia.Platform.Drawing;
using FHt;
using irxv;
using Kdn;
using kHp;
using MathUtilities;
using QrKu;
using Trxu;
using vrx0;

namespace Trbo
{
	public partial class Rrb8
	{
		/// <summary>
		/// Marks which crossings need a Shape1Higher classification, merges them into groups,
		/// samples one point per group, and writes the same orientation and counts into all of the
		/// group's Shape1Higher slots.
		/// </summary>
		private static void DnCj<TSegment>(List<Rrb8> crossings, KrS5<TSegment> shape) where TSegment : CrxQ
		{
			bool[] selected = new bool[crossings.Count];
			List<Rrb8> list = new List<Rrb8>();
			for (int i = 0; i < crossings.Count; i++)
			{
				Rrb8 crossing = crossings[i];
				// The |= keeps a mark set earlier, when a previous Parallel crossing selected this
				// index as its neighbour.
				selected[i] |= (crossing.qn8d && !crossing.GnCf(RelativeOrientation.Adjacent));
				if (!crossing.GnCf(RelativeOrientation.Parallel))
				{
					continue;
				}
				selected[i] = true;
				// A Parallel crossing also selects the crossing it leads to along Shape1Higher. If
				// that crossing is not in the list, its Ln8A partner is selected instead, when the
				// partner is present.
				Rrb8 next = crossing.cn8x[ExitDirection.Shape1Higher];
				int index = crossings.IndexOf(next);
				if (index >= 0)
				{
					selected[index] = true;
					continue;
				}
				index = crossings.IndexOf(next.Ln8A);
				if (index >= 0)
				{
					selected[index] = true;
				}
			}
			for (int j = 0; j < selected.Length; j++)
			{
				if (selected[j])
				{
					list.Add(crossings[j]);
				}
			}
			// Groups are the connected components of the Adjacent exit links among the selected
			// crossings.
			foreach (List<Rrb8> group in vnC2(snCg(list)))
			{
				double bestDistance = 0.0;
				int lowerCount = 0;
				int higherCount = 0;
				foreach (Rrb8 member in group)
				{
					// Only members that are neither Adjacent nor Parallel supply sample points.
					if (!member.GnCf(RelativeOrientation.Adjacent) && !member.GnCf(RelativeOrientation.Parallel))
					{
						Rrb8 next = member.cn8x[ExitDirection.Shape1Higher];
						CrxQ segment = member.mn8Q;
						// When the next crossing lies on another segment, its partner (or the
						// crossing itself if it has none) is tried. If that still lies on another
						// segment, the span runs to parameter 1.0.
						if (!object.ReferenceEquals(next.mn8Q, segment))
						{
							Rrb8 partner = next.Ln8A;
							if (partner == null)
							{
								partner = next;
							}
							next = partner;
						}
						// Example: if the member is at parameter 0.2 and the next crossing on the
						// same segment is at 0.6, the sample is taken at 0.4.
						double nextPosition = ((!object.ReferenceEquals(next.mn8Q, segment)) ? 1.0 : next.Vn8m);
						double middle = (member.Vn8m + nextPosition) / 2.0;
						srxh point = member.mn8Q.hFQZ(middle);
						double startDistance = (point - segment.UcOj).Kcj3();
						double endDistance = (point - segment.ucO7).Kcj3();
						// A sample more than 1.0 from both segment endpoints (as measured by Kcj3)
						// is used at once, and the search stops.
						if (startDistance > 1.0 && endDistance > 1.0)
						{
							shape.sc3w(segment, middle, out lowerCount, out higherCount);
							break;
						}
						// Otherwise the code keeps the sample that lies farthest from its nearer
						// endpoint. For example, distances 0.4 and 3.0 give 0.4, which beats the
						// starting best of 0.0.
						double distance = Math.Min(startDistance, endDistance);
						if (bestDistance < distance)
						{
							shape.sc3w(segment, middle, out lowerCount, out higherCount);
							bestDistance = distance;
						}
					}
				}
				// If no member gave a sample, both counts stay 0, so the first branch of the
				// condition is taken.
				RelativeOrientation value = (RelativeOrientation)((lowerCount == 0 || higherCount == 0) ? 1 : 0);
				foreach (Rrb8 member in group)
				{
					member.Dn8s[ExitDirection.Shape1Higher] = value;
					member.Kn84[ExitDirection.Shape1Higher] = higherCount;
					member.Tn8J[ExitDirection.Shape1Higher] = lowerCount;
				}
			}
		}

		/// <summary>
		/// Clears the segment reference and its flag on the crossing and on its partner. It takes
		/// object parameters so it can be passed where an untyped callback is expected.
		/// </summary>
		private static void EnC7(object crossing)
		{
			Rrb8 obj = (Rrb8)crossing;
			obj.zn8f = false;
			obj.Un8h = null;
			obj.Ln8A.Qn8T = false;
			obj.Ln8A.bn8o = null;
		}

		/// <summary>
		/// Mirror of EnC7: stores the segment on the crossing (Un8h) and on its partner (bn8o), and
		/// sets both flags.
		/// </summary>
		private static void onCG(object crossing, object segment)
		{
			Rrb8 obj = (Rrb8)crossing;
			obj.Un8h = (CrxQ)segment;
			obj.zn8f = true;
			obj.Ln8A.bn8o = (CrxQ)segment;
			obj.Ln8A.Qn8T = true;
		}

		/// <summary>
		/// Returns false unless both crossings have qn8d set. Otherwise it builds an ordered id
		/// range from the crossings' segments and passes its predicate to jHD.b2eI over the
		/// intersection list.
		/// </summary>
		private static bool AnCO(object first, object second, List<xrx6[]> intersections)
		{
			if (((Rrb8)first).qn8d && ((Rrb8)second).qn8d)
			{
				brg range = new brg();
				int firstId = ((Rrb8)first).vn8L.TcO2;
				int secondId = ((Rrb8)second).vn8L.TcO2;
				// If both vn8L ids are equal, the second id is taken from mn8Q instead, provided
				// the mn8Q ids differ, so the range does not collapse to one id.
				if (firstId == secondId && ((Rrb8)second).mn8Q.TcO2 != ((Rrb8)first).mn8Q.TcO2)
				{
					secondId = ((Rrb8)second).mn8Q.TcO2;
				}
				MathExtensions.MinMax(firstId, secondId, out range.minCross, out range.maxCross);
				return FHt.jHD.b2eI(intersections, range.nvo);
			}
			return false;
		}

		/// <summary>
		/// Merges pairs into connected groups. A pair joining two existing groups combines them, a
		/// pair touching one group extends it, and a pair touching none starts a new two-member
		/// group.
		/// </summary>
		private static IEnumerable<List<Rrb8>> vnC2(IEnumerable<ValueTypes.ValuePair<Rrb8, Rrb8>> pairs)
		{
			List<List<Rrb8>> list = new List<List<Rrb8>>();
			foreach (ValueTypes.ValuePair<Rrb8, Rrb8> item in pairs)
			{
				brh closure = new brh();
				closure.pair1 = item;
				// The two closure predicates select the existing groups that the branches below
				// treat as holding the pair's First and Second crossings. Only the first match of
				// each is used.
				List<List<Rrb8>> firstGroups = FHt.jHD.c2ed(FHt.jHD.G2Em(list, closure.nvp));
				List<List<Rrb8>> secondGroups = FHt.jHD.c2ed(FHt.jHD.G2Em(list, closure.nvq));
				List<Rrb8> firstGroup = null;
				List<Rrb8> secondGroup = null;
				bool hasFirst = FHt.jHD.F2en(firstGroups);
				bool hasSecond = FHt.jHD.F2en(secondGroups);
				if (hasFirst)
				{
					firstGroup = FHt.jHD.First(firstGroups);
				}
				if (hasSecond)
				{
					secondGroup = FHt.jHD.First(secondGroups);
				}
				// If both crossings already sit in the same group, none of the branches changes
				// anything.
				if (hasFirst && hasSecond && firstGroup != secondGroup)
				{
					list.Remove(firstGroup);
					list.Remove(secondGroup);
					firstGroup.AddRange(secondGroup);
					list.Add(firstGroup);
				}
				if (!hasFirst && hasSecond)
				{
					secondGroup.Add(item.First);
				}
				if (hasFirst && !hasSecond)
				{
					firstGroup.Add(item.Second);
				}
				if (!hasFirst && !hasSecond)
				{
					list.Add(new List<Rrb8> { item.First, item.Second });
				}
			}
			return list;
		}

		/// <summary>
		/// Emits one pair for each exit whose orientation is Adjacent, so a crossing may appear in
		/// several pairs.
		/// </summary>
		private static IEnumerable<ValueTypes.ValuePair<Rrb8, Rrb8>> snCg(IEnumerable<Rrb8> crossings)
		{
			List<ValueTypes.ValuePair<Rrb8, Rrb8>> list = new List<ValueTypes.ValuePair<Rrb8, Rrb8>>();
			foreach (Rrb8 item in crossings)
			{
				foreach (KeyValuePair<ExitDirection, RelativeOrientation> exit in item.Dn8s)
				{
					if (exit.Value == RelativeOrientation.Adjacent)
					{
						list.Add(new ValueTypes.ValuePair<Rrb8, Rrb8>(item, item.cn8x[exit.Key]));
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Keeps only entries whose key has qn8d set and which are referenced by a number of
		/// crossings other than two.
		/// </summary>
		private static Dictionary<Rrb8, List<Rrb8>> SnCq(Dictionary<Rrb8, List<Rrb8>> references)
		{
			Dictionary<Rrb8, List<Rrb8>> dictionary = new Dictionary<Rrb8, List<Rrb8>>();
			foreach (KeyValuePair<Rrb8, List<Rrb8>> current in references)
			{
				if (current.Key.qn8d && current.Value.Count != 2)
				{
					dictionary.Add(current.Key, current.Value);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Inverts the exit links: it maps each exit target to the crossings that point to it. A
		/// crossing that reaches the same target through two exits is listed twice.
		/// </summary>
		private static Dictionary<Rrb8, List<Rrb8>> YnCY(IEnumerable<Rrb8> crossings)
		{
			Dictionary<Rrb8, List<Rrb8>> dictionary = new Dictionary<Rrb8, List<Rrb8>>();
			foreach (Rrb8 item in crossings)
			{
				foreach (KeyValuePair<ExitDirection, Rrb8> exit in item.cn8x)
				{
					if (dictionary.ContainsKey(exit.Value))
					{
						dictionary[exit.Value].Add(item);
					}
					else
					{
						dictionary[exit.Value] = new List<Rrb8> { item };
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Rejects a pair only when one parameter is zero and the other is not one, within 1e-5.
		/// For example, (0, 1) passes, (0, 0.5) fails, and (0.3, 0.7) passes.
		/// </summary>
		private static bool HnCn(object pair)
		{
			if (MathExtensions.IsZero(((xrx6[])pair)[0].YcOy, 1E-05))
			{
				return MathExtensions.IsOne(((xrx6[])pair)[1].YcOy, 1E-05);
			}
			if (MathExtensions.IsZero(((xrx6[])pair)[1].YcOy, 1E-05))
			{
				return MathExtensions.IsOne(((xrx6[])pair)[0].YcOy, 1E-05);
			}
			return true;
		}

		/// <summary>
		/// Builds the new crossing list for the shape. Members of existing that are merged into new
		/// pairs are removed from it.
		/// </summary>
		private static IEnumerable<Rrb8> OnCc<TSegment>(double precision, KrS5<TSegment> shape, List<Rrb8> existing) where TSegment : CrxQ
		{
			bri<TSegment> segments = new bri<TSegment>();
			List<Rrb8> list = new List<Rrb8>();
			List<Rrb8> overlaps = new List<Rrb8>();
			segments.segmentArray = shape.Rc3X;
			TSegment[] segmentArray = segments.segmentArray;
			foreach (TSegment segment in segmentArray)
			{
				// Only Bezier segments are checked for self-intersections.
				if (segment != null && segment.HFW8() == PathDataType.Bezier)
				{
					List<xrx6[]> selfIntersections = segment.PcGH(segment, true, false, false);
					if (FHt.jHD.F2en(selfIntersections))
					{
						gnCe(selfIntersections, list);
					}
				}
			}
			foreach (ValueTypes.ValuePair<int, int> segmentPair in shape.acFj)
			{
				brj<TSegment> closure = new brj<TSegment>();
				closure.nvr = segments;
				closure.pair1 = segmentPair;
				// A segment pair with a recorded overlap entry is handled from its four stored
				// points and skips the normal intersection test.
				IEnumerable<xrx6[]> enumerable = FHt.jHD.G2Em(shape.TcFr, closure.nvs);
				if (FHt.jHD.F2en(enumerable))
				{
					xrx6[] array = FHt.jHD.First(enumerable);
					// The qnXR test on the point differences decides whether endpoints are matched
					// as (0,2),(1,3) or as (0,3),(1,2). The two predicates that follow use the
					// same rule as HnCn.
					if (lrVk.hrVA.qnXR(array[0].pcOJ - array[2].pcOJ, array[0].pcOJ - array[3].pcOJ))
					{
						List<xrx6[]> ends = new List<xrx6[]>
						{
							new xrx6[2]
							{
								array[0],
								array[2]
							},
							new xrx6[2]
							{
								array[1],
								array[3]
							}
						};
						List<xrx6[]> joined = FHt.jHD.c2ed(FHt.jHD.G2Em(ends, (VHP<xrx6[], bool>)delegate(xrx6[] candidate)
						{
							if (MathExtensions.IsZero(candidate[0].YcOy, 1E-05))
							{
								return MathExtensions.IsOne(candidate[1].YcOy, 1E-05);
							}
							if (MathExtensions.IsZero(candidate[1].YcOy, 1E-05))
							{
								return MathExtensions.IsOne(candidate[0].YcOy, 1E-05);
							}
							return true;
						}));
						gnCe(joined, overlaps);
					}
					else
					{
						List<xrx6[]> ends = new List<xrx6[]>
						{
							new xrx6[2]
							{
								array[0],
								array[3]
							},
							new xrx6[2]
							{
								array[1],
								array[2]
							}
						};
						List<xrx6[]> joined = FHt.jHD.c2ed(FHt.jHD.G2Em(ends, (VHP<xrx6[], bool>)delegate(xrx6[] candidate)
						{
							if (MathExtensions.IsZero(candidate[0].YcOy, 1E-05))
							{
								return MathExtensions.IsOne(candidate[1].YcOy, 1E-05);
							}
							if (MathExtensions.IsZero(candidate[1].YcOy, 1E-05))
							{
								return MathExtensions.IsOne(candidate[0].YcOy, 1E-05);
							}
							return true;
						}));
						gnCe(joined, overlaps);
					}
					continue;
				}
				// Pairs without an overlap entry are intersected directly. vnCu receives the
				// precision only when intersections exist and ecGB holds for the pair.
				List<xrx6[]> intersections = closure.nvr.segmentArray[segmentPair.First].PcGH(closure.nvr.segmentArray[segmentPair.Second], true, false, false);
				if (FHt.jHD.F2en(intersections) && closure.nvr.segmentArray[segmentPair.First].ecGB(closure.nvr.segmentArray[segmentPair.Second]))
				{
					vnCu(intersections, precision);
				}
				gnCe(intersections, list);
			}
			List<Rrb8> rejected = new List<Rrb8>();
			foreach (Rrb8 candidate in list)
			{
				srxh shape1Higher = srxh.TcjZ;
				srxh shape1Lower = srxh.TcjZ;
				srxh shape2Higher = srxh.TcjZ;
				srxh shape2Lower = srxh.TcjZ;
				bool atShape1End = false;
				bool atShape2End = false;
				// A parameter within 1e-5 of 0 or 1, or within 0.1 of an end when the crossing's
				// point equals that segment's end point, counts as lying on the segment's end. The
				// vectors on each side then come from the neighbouring segment given by wcGN or
				// UcG8.
				if (MathExtensions.IsZero(candidate.Vn8m, 1E-05) || (candidate.ln8K == candidate.mn8Q.ucO7 && candidate.Vn8m < 0.1))
				{
					atShape1End = true;
					shape1Higher = candidate.mn8Q.WFQ8(0.0);
					shape1Lower = -candidate.mn8Q.wcGN().WFQ8(1.0);
				}
				else if (MathExtensions.IsOne(candidate.Vn8m, 1E-05) || (candidate.ln8K == candidate.mn8Q.UcOj && candidate.Vn8m > 0.9))
				{
					atShape1End = true;
					shape1Lower = -candidate.mn8Q.WFQ8(1.0);
					shape1Higher = candidate.mn8Q.UcG8().WFQ8(0.0);
				}
				if (MathExtensions.IsZero(candidate.xn8U, 1E-05) || (candidate.ln8K == candidate.vn8L.ucO7 && candidate.xn8U < 0.1))
				{
					atShape2End = true;
					shape2Higher = candidate.vn8L.WFQ8(0.0);
					shape2Lower = -candidate.vn8L.wcGN().WFQ8(1.0);
				}
				else if (MathExtensions.IsOne(candidate.xn8U, 1E-05) || (candidate.ln8K == candidate.vn8L.UcOj && candidate.xn8U > 0.9))
				{
					atShape2End = true;
					shape2Lower = -candidate.vn8L.WFQ8(1.0);
					shape2Higher = candidate.vn8L.UcG8().WFQ8(0.0);
				}
				// When only one shape's segment ends here, both of its side vectors are compared
				// with the other shape's vector by the ^ product. If both results have the same
				// sign and zero status, the crossing and its partner are rejected.
				if (atShape1End && !atShape2End)
				{
					srxh tangent = candidate.vn8L.WFQ8(candidate.xn8U);
					double lowerSide = tangent ^ shape1Lower;
					double higherSide = tangent ^ shape1Higher;
					if (lowerSide > 0.0 == higherSide > 0.0 && MathExtensions.IsZero(lowerSide, 1E-05) == MathExtensions.IsZero(higherSide, 1E-05))
					{
						rejected.Add(candidate);
						rejected.Add(candidate.Ln8A);
					}
				}
				if (!atShape1End && atShape2End)
				{
					srxh tangent = candidate.mn8Q.WFQ8(candidate.Vn8m);
					double lowerSide = tangent ^ shape2Lower;
					double higherSide = tangent ^ shape2Higher;
					if (lowerSide > 0.0 == higherSide > 0.0 && MathExtensions.IsZero(lowerSide, 1E-05) == MathExtensions.IsZero(higherSide, 1E-05))
					{
						rejected.Add(candidate);
						rejected.Add(candidate.Ln8A);
					}
				}
				// When both segments end here, the four side vectors are ordered by SrK6. The
				// crossing is rejected if the first two, or the middle two, belong to the same
				// shape according to sn08.
				if (atShape1End && atShape2End)
				{
					Dictionary<SrK6, ExitDirection> directions = new Dictionary<SrK6, ExitDirection>();
					directions[new SrK6(shape1Lower)] = ExitDirection.Shape1Lower;
					directions[new SrK6(shape1Higher)] = ExitDirection.Shape1Higher;
					directions[new SrK6(shape2Lower)] = ExitDirection.Shape2Lower;
					directions[new SrK6(shape2Higher)] = ExitDirection.Shape2Higher;
					List<SrK6> sortedKeys = FHt.jHD.c2ed(directions.Keys);
					sortedKeys.Sort();
					if (sn08(directions[sortedKeys[0]]) == sn08(directions[sortedKeys[1]]) || sn08(directions[sortedKeys[1]]) == sn08(directions[sortedKeys[2]]))
					{
						rejected.Add(candidate);
						rejected.Add(candidate.Ln8A);
					}
				}
			}
			// Only rejected items still in the list are removed. Partners were added alongside, so
			// both halves of a pair leave together.
			foreach (Rrb8 item in FHt.jHD.G2Em(rejected, list.Contains))
			{
				list.Remove(item);
			}
			// jnCI runs on the plain crossings with an empty third list first, and then on the
			// overlaps with the plain crossings as its third argument.
			jnCI(existing, list, new List<Rrb8>());
			jnCI(existing, overlaps, list);
			List<Rrb8> duplicates = new List<Rrb8>();
			foreach (Rrb8 overlap in overlaps)
			{
				foreach (Rrb8 other in list)
				{
					// A plain crossing on the same two segments within 0.1 of an overlap crossing
					// in both parameters is dropped with its partner, so the overlap entry is the
					// one kept.
					if (overlap.mn8Q == other.mn8Q && overlap.vn8L == other.vn8L && Math.Abs(overlap.Vn8m - other.Vn8m) < 0.1 && Math.Abs(overlap.xn8U - other.xn8U) < 0.1)
					{
						duplicates.Add(other);
						duplicates.Add(other.Ln8A);
					}
				}
			}
			foreach (Rrb8 item in FHt.jHD.G2Em(duplicates, list.Contains))
			{
				list.Remove(item);
			}
			list.AddRange(overlaps);
			duplicates = new List<Rrb8>();
			for (int i = 0; i < list.Count; i++)
			{
				for (int j = i + 1; j < list.Count; j++)
				{
					// Exact duplicates are those on the same segments, with parameters within 1e-5
					// and the same point, and neither marked pn8k. The later entry and its partner
					// are removed.
					if (list[i].mn8Q == list[j].mn8Q && MathExtensions.IsClose(list[i].Vn8m, list[j].Vn8m, 1E-05) && list[i].vn8L == list[j].vn8L && MathExtensions.IsClose(list[i].xn8U, list[j].xn8U, 1E-05) && list[i].ln8K == list[j].ln8K && !list[i].pn8k && !list[j].pn8k)
					{
						duplicates.Add(list[j]);
						duplicates.Add(list[j].Ln8A);
					}
				}
			}
			foreach (Rrb8 item in FHt.jHD.G2Em(duplicates, list.Contains))
			{
				list.Remove(item);
			}
			// The existing crossings are ordered by Vn8m and split into runs of consecutive
			// entries whose points pass Jcjc. Later members are compared with the run's second
			// member, clusterLast, which the loop does not advance.
			List<Rrb8> sorted = FHt.jHD.c2ed(FHt.jHD.u2Et(existing, (VHP<Rrb8, double>)((Rrb8 point) => point.Vn8m)));
			List<List<Rrb8>> clusters = new List<List<Rrb8>>();
			Rrb8 previous = null;
			Rrb8 clusterLast = null;
			List<Rrb8> cluster = null;
			foreach (Rrb8 current in sorted)
			{
				if (clusterLast != null && clusterLast.ln8K.Jcjc(current.ln8K))
				{
					cluster.Add(current);
				}
				else if (previous != null && previous.ln8K.Jcjc(current.ln8K))
				{
					cluster = new List<Rrb8> { previous, current };
					clusterLast = current;
				}
				else if (clusterLast != null)
				{
					clusters.Add(cluster);
					cluster = null;
					clusterLast = null;
				}
				previous = current;
			}
			List<ValueTypes.ValuePair<Rrb8, Rrb8>> matches = new List<ValueTypes.ValuePair<Rrb8, Rrb8>>();
			foreach (List<Rrb8> item in clusters)
			{
				bool found = true;
				while (found)
				{
					found = false;
					int firstIndex = -1;
					int secondIndex = -1;
					for (int k = 0; k < item.Count; k++)
					{
						for (int l = k + 1; l < item.Count; l++)
						{
							// Within a cluster, pairs whose points pass McjE are taken out
							// repeatedly until none match or the cluster is empty.
							if (item[k].ln8K.McjE(item[l].ln8K))
							{
								firstIndex = k;
								secondIndex = l;
								found = true;
								break;
							}
							if (found)
							{
								break;
							}
						}
					}
					if (found)
					{
						matches.Add(new ValueTypes.ValuePair<Rrb8, Rrb8>(item[firstIndex], item[secondIndex]));
						// The higher index is removed first, so firstIndex still points at the
						// right entry.
						item.RemoveAt(secondIndex);
						item.RemoveAt(firstIndex);
						found = FHt.jHD.F2en(item);
					}
				}
			}
			foreach (ValueTypes.ValuePair<Rrb8, Rrb8> match in matches)
			{
				// Each match becomes a new crossing between the two matched segments at parameter
				// 0. En0N must run before nn8Z is read below.
				Rrb8 forward = new Rrb8();
				forward.ln8K = match.First.ln8K;
				forward.mn8Q = match.First.mn8Q;
				forward.vn8L = match.Second.mn8Q;
				forward.Vn8m = 0.0;
				forward.xn8U = 0.0;
				forward.qn8d = true;
				forward.zn8f = true;
				forward.Qn8T = true;
				forward.Un8h = match.First.Un8h;
				forward.bn8o = match.Second.Un8h;
				forward.En0N();
				ExitDirection previousDirection = ExitDirection.Null;
				ExitDirection direction = ExitDirection.Null;
				bool alternates = true;
				// Walks the nn8Z chain from Shape1Higher back to itself. If two consecutive
				// directions share an sn08 value, the match is not turned into a crossing.
				while (direction != ExitDirection.Shape1Higher)
				{
					if (direction == ExitDirection.Null)
					{
						direction = ExitDirection.Shape1Higher;
					}
					if (sn08(previousDirection) == sn08(direction))
					{
						alternates = false;
						break;
					}
					previousDirection = direction;
					direction = forward.nn8Z[direction];
				}
				// The backward crossing mirrors the forward one with the segments swapped and pn8k
				// set. The two are linked through Ln8A, and the matched originals leave existing.
				if (alternates)
				{
					Rrb8 backward = new Rrb8();
					backward.ln8K = match.First.ln8K;
					backward.mn8Q = match.Second.mn8Q;
					backward.vn8L = match.First.mn8Q;
					backward.Vn8m = 0.0;
					backward.xn8U = 0.0;
					backward.qn8d = true;
					backward.zn8f = true;
					backward.Qn8T = true;
					backward.Un8h = match.Second.Un8h;
					backward.bn8o = match.First.Un8h;
					backward.Ln8A = forward;
					backward.pn8k = true;
					backward.En0N();
					forward.Ln8A = backward;
					list.Add(forward);
					list.Add(backward);
					existing.Remove(match.First);
					existing.Remove(match.Second);
				}
			}
			return list;
		}
	}
}
