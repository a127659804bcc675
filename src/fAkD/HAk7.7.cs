/*
 * Builds the crossing nodes between two sets of contours and links each contour's nodes in order
 * along its segments. hA7K first lets yAkR and HAkP create nodes from each path's contours. It
 * then collects overlapping segment pairs that are long enough, hands them to VA7D, and reduces
 * each node to one path's data or drops it. Nodes are then indexed per segment, each segment is
 * cut at its node parameters by RA8R, and consecutive nodes are joined through HA75 (path 1) or
 * fA72 (path 2). Each group from iA77 gets one orientation and a pair of winding indices from a
 * representative midpoint, or Parallel where a link's midpoint falls inside a collected overlap
 * range.
 */
using Quaratia.Platform.Drawing;
using PathGeometry.Intersections;
using LVaf;
using MV8j;
using nA0X;
using System;
using System.Collections.Generic;
using System.Linq;
using UMq8;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace fAkD
{
	/// <summary>
	/// 路径交点计算节点
	/// </summary>
	public partial class HAk7
	{
		/// <summary>
		/// 根据排序编号判断路径1上的连接方向
		/// </summary>
		private static ExitDirection aA7Z(object node, int order)
		{
			// Only an exact match with the order stored under Shape1Higher yields the higher
			// direction; any other value falls back to Shape1Lower.
			if (order == ((HAk7) node).JACr[ExitDirection.Shape1Higher])
				return ExitDirection.Shape1Higher;
			return ExitDirection.Shape1Lower;
		}
		/// <summary>
		/// 根据排序编号判断路径2上的连接方向
		/// </summary>
		private static ExitDirection tA7S(object node, int order)
		{
			// Same rule as aA7Z, applied to the path 2 entry of JACr.
			if (order == ((HAk7) node).JACr[ExitDirection.Shape2Higher])
				return ExitDirection.Shape2Higher;
			return ExitDirection.Shape2Lower;
		}

		/// <summary>
		/// 按重复出现的交点节点拆分环路，返回不含重复交点的路径片段
		/// </summary>
		private static IEnumerable<List<BA0W>> bA7X(List<ValueTypes.ValuePair<HAk7, BA0W>> loop)
		{
			// 队列：等待遍历的节点集合
			List<List<ValueTypes.ValuePair<HAk7, BA0W>>> initial = new List<List<ValueTypes.ValuePair<HAk7, BA0W>>>();
			// The queue starts with the whole loop; each split pushes two shorter lists back, so
			// the loop ends once every remaining piece has no repeated intersection node.
			initial.Add(loop);
			List<List<ValueTypes.ValuePair<HAk7, BA0W>>> queue = initial;
			// 不含重复交点的路径集合
			List<List<BA0W>> result = new List<List<BA0W>>();
			// 遍历队列
			while (queue.Any())
			{
				List<ValueTypes.ValuePair<HAk7, BA0W>> current = queue.First();
				queue.RemoveAt(0);
				// -1 means no repeated pair found yet; only the first pair in scan order (lowest
				// i, then lowest k) is split per pass.
				int startIndex = -1;
				int endIndex = -1;
				int count = current.Count;
				int i = 0;
				while (i < count)
				{
					// 需要满足两个条件：1.该项必须存在交点
					if (current[i].First.jADK)
					{
						int k = i + 1;
						while (k < count)
						{
							if (current[k].First.jADK)
								// 条件2:两项指针引用相同
								if (current[i].First == current[k].First)
								{
									startIndex = i;
									endIndex = k;
									break;
								}
							k = k + 1;
						}
						if (startIndex >= 0)
							break;
					}
					i = i + 1;
				}

				if (startIndex >= 0)
				{
					// 以startIndex~endIndex进行分离生成新的列表
					queue.Add(current.GetRange(startIndex, endIndex - startIndex));
					// Example: for nodes A,B,C,A,D with A at 0 and 3, the first piece is A,B,C and
					// this rest is A,D plus the empty prefix; the repeated node heads the rest, so
					// each piece keeps one copy, and the rest wraps round to the loop start.
					List<ValueTypes.ValuePair<HAk7, BA0W>> rest = current.GetRange(endIndex, count - endIndex);
					rest.AddRange(current.GetRange(0, startIndex));
					queue.Add(rest);
				}
				else
					// 收集不含重复交点的路径
					result.Add(current.Select(n => n.Second).ToList());
			}
			// Only the second items of each pair are returned, and pieces come out in queue order,
			// not loop order.
			return result;
		}

		/// <summary>
		/// 求出两个路径的交点信息，此方法只能求出交点的“大致”位置。
		/// </summary>
		internal static List<HAk7> hA7K<TSegment>(List<List<TSegment>> contours1, List<List<TSegment>> contours2, Polygon<TSegment> path1, Polygon<TSegment> path2, List<ValueTypes.ValuePair<int, int>> segmentPairs) where TSegment : iA8Z.nA8X
		{
			// An empty list is returned only when both contour sets are empty; if just one is
			// empty the full build still runs.
			List<HAk7> nodes = new List<HAk7>();
			// 判断是否为空
			if (!contours1.Any() && !contours2.Any())
				return nodes;
			// 规整路径内的单线段信息
			yAkR<TSegment>(contours1, nodes);
			HAkP<TSegment>(contours2, nodes);
			// 收集具有交点的线段
			List<PathGeometry.Intersections.SegmentIntersection[]> overlaps = new List<PathGeometry.Intersections.SegmentIntersection[]>();
			foreach (ValueTypes.ValuePair<int, int> pair in segmentPairs)
			{
				bool flag = true;
				// An overlap is kept when segment length times the parameter span of its first two
				// entries exceeds path1.tolerance, e.g. length 10 and parameters 0.2 to 0.5 give
				// 3, kept when tolerance is below 3.
				PathGeometry.Intersections.SegmentIntersection[] overlap = path1.original[pair.First].tFNG(path2.original[pair.Second], 0.1, ref flag);
				// 过滤掉和路径长度相比过短的线段
				if (overlap.Any() && overlap[0].Segment.Length() * (overlap[1].Parameter - overlap[0].Parameter) > path1.tolerance)
					overlaps.Add(overlap);
			}
			// 分类用列表
			List<List<PathGeometry.Intersections.SegmentIntersection[]>> groups = new List<List<SegmentIntersection[]>>();
			// VA7D receives the kept overlaps and fills groups, which later decides the Parallel
			// marking; it also receives nodes, so it runs before the reduction below.
			VA7D<TSegment>(segmentPairs, path1.original, path2.original, nodes, overlaps, path1.tolerance, groups);
			// 交点节点仅保留其中一条路径的信息，两条路径都没有上值线段时移除
			foreach (HAk7 node in nodes.Where(n => n.jADK).ToList())
				if (node.HAD4 != null)
				{
					// A node with a path 1 upper segment keeps only its path 1 data; the path 2
					// fields are reset so the grouping below lists it for path 1 only. The loop
					// runs over a copied list, so removing from nodes inside it is allowed.
					node.lAD5 = null;
					node.tAD6 = double.NaN;
					node.wADp = false;
					node.vAD8 = null;
					node.jADK = false;
				}
				else if (node.vAD8 != null)
				{
					node.TADP = null;
					node.PADR = double.NaN;
					node.PAD2 = false;
					node.HAD4 = null;
					node.jADK = false;
				}
				else
					nodes.Remove(node);

			// 按路径1下值线段分组的节点
			Dictionary<iA8Z.nA8X, List<HAk7>> nodesBySegment1 = new Dictionary<iA8Z.nA8X, List<HAk7>>();
			// 路径1上值线段对应的节点
			Dictionary<iA8Z.nA8X, HAk7> nodeByUpper1 = new Dictionary<iA8Z.nA8X, HAk7>();
			// 按路径2下值线段分组的节点
			Dictionary<iA8Z.nA8X, List<HAk7>> nodesBySegment2 = new Dictionary<iA8Z.nA8X, List<HAk7>>();
			// 路径2上值线段对应的节点
			Dictionary<iA8Z.nA8X, HAk7> nodeByUpper2 = new Dictionary<iA8Z.nA8X, HAk7>();
			// Each node is listed under its lower segment, and each upper segment ends up with one
			// node; when two nodes claim the same upper segment, the loser's upper link and flag
			// are cleared.
			foreach (HAk7 node in nodes)
			{
				if (node.TADP != null)
				{
					if (nodesBySegment1.ContainsKey(node.TADP))
						nodesBySegment1[node.TADP].Add(node);
					else
						nodesBySegment1.Add(node.TADP, new List<HAk7>() { node });
					if (node.HAD4 != null)
						if (nodeByUpper1.ContainsKey(node.HAD4))
						{
							HAk7 existing = nodeByUpper1[node.HAD4];
							// A new node with no path 2 segment always wins; otherwise the smaller
							// YAJV wins, e.g. 2 against a stored 5 replaces the stored node.
							if (node.lAD5 == null || node.lAD5.YAJV < existing.lAD5.YAJV)
							{
								existing.PAD2 = false;
								existing.HAD4 = null;
								nodeByUpper1[node.HAD4] = node;
							}
							else
							{
								node.PAD2 = false;
								node.HAD4 = null;
							}
						}
						else
							nodeByUpper1[node.HAD4] = node;
				}
				if (node.lAD5 != null)
				{
					if (nodesBySegment2.ContainsKey(node.lAD5))
						nodesBySegment2[node.lAD5].Add(node);
					else
						nodesBySegment2.Add(node.lAD5, new List<HAk7>() { node });
					if (node.vAD8 != null)
						if (nodeByUpper2.ContainsKey(node.vAD8))
						{
							HAk7 existing = nodeByUpper2[node.vAD8];
							if (node.TADP == null || node.TADP.YAJV < existing.TADP.YAJV)
							{
								existing.wADp = false;
								existing.vAD8 = null;
								nodeByUpper2[node.vAD8] = node;
							}
							else
							{
								node.wADp = false;
								node.vAD8 = null;
							}
						}
						else
							nodeByUpper2[node.vAD8] = node;
				}
			}

			// 路径1轮廓的交点项分组和连接
			foreach (List<TSegment> contour in contours1)
			{
				List<HAk7> linked = new List<HAk7>();
				foreach (TSegment segment in contour)
				{
					// Intersection nodes come first in their stored order, then the rest sorted by
					// parameter; this order decides which piece links which pair.
					List<HAk7> ordered = nodesBySegment1[segment].Where(w => w.jADK).ToList();
					ordered.AddRange(nodesBySegment1[segment].Where(w => !w.jADK).OrderBy(w => w.PADR));
					List<HAk7> splitNodes = ordered.Where(w => !double.IsNaN(w.PADR)).ToList();
					List<dAPE> splitPoints = splitNodes.Select(w => w.TADP.hFNj(w.PADR)).ToList();
					List<double> splitParams = splitNodes.Select(w => w.PADR).ToList();

					//计算中值参数，方便接头判定
					iA8Z.nA8X[] pieces = ((iA8Z.nA8X) segment).RA8R(splitPoints, splitParams, 0.5).ToArray();
					HAk7 previous = null;
					int index = -1;
					foreach (HAk7 current in ordered)
					{
						if (index == -1)
						{
							previous = current;
							++index;
							continue;
						}
						// 将节点封装进上一个节点的同方向上块中
						HA75<TSegment>(previous, current, (TSegment)(object)pieces[index]);
						linked.Add(previous);
						previous = current;
						++index;
					}
					// The indexer throws KeyNotFoundException when no node has this segment as its
					// path 1 upper segment, just as nodesBySegment1 needs at least one node for
					// every segment of the contour.
					HAk7 last = nodeByUpper1[segment];
					// 将节点封装进上一个节点的同方向上块中
					HA75<TSegment>(previous, last, (TSegment)(object)pieces[index]);
					linked.Add(previous);
				}
				List<HAk7> intersections = linked.Where(v => v.jADK).ToList();
				foreach (List<HAk7> group in iA77(linked, intersections))
				{
					// If every node in the group is Adjacent these defaults stay: contained is
					// true, giving Inverse, and both winding indices are 0.
					double bestDistance = 0.0D;
					bool contained = true;
					int firstIndex = 0;
					int secondIndex = 0;
					foreach (HAk7 node in group)
					{
						if (!node.SA7a(RelativeOrientation.Adjacent))
						{
							HAk7 next = node.zADD[ExitDirection.Shape1Higher];
							iA8Z.nA8X nodeSegment = node.TADP;
							// The span runs from this node to the next; when the next node lies on
							// another segment it ends at parameter 1. Example: PADR 0.2 and a next
							// node at 0.6 on the same segment give midParam 0.4.
							double endParam = next.TADP != nodeSegment ? 1.0D : next.PADR;
							double midParam = (node.PADR + endParam) * 0.5D;
							dAPE midPoint = node.TADP.hFNj(midParam);
							dAPE offset = midPoint - nodeSegment.SAJr;
							double startDistance = offset.ManhattanLength();
							offset = midPoint - nodeSegment.mAJg;
							double endDistance = offset.ManhattanLength();
							// A midpoint more than 1 (Manhattan) from both SAJr and mAJg is taken
							// at once; otherwise the node whose nearer end is farthest is kept,
							// e.g. distances 0.4 and 3 score 0.4 and lose to a later 0.8.
							if (startDistance > 1.0D && endDistance > 1.0D)
							{
								// Containment in path2 is tested at the middle of the piece stored
								// under Shape1Higher, while the winding indices come from path1 at
								// midParam.
								contained = path2.ContainsPoint(node.DADC[ExitDirection.Shape1Higher].hFNj(0.5));
								path1.PredictWindingNumbers(nodeSegment, midParam, out firstIndex, out secondIndex);
								break;
							}
							double distance = Math.Min(startDistance, endDistance);
							if (bestDistance < distance)
							{
								contained = path2.ContainsPoint(node.DADC[ExitDirection.Shape1Higher].hFNj(0.5));
								path1.PredictWindingNumbers(nodeSegment, midParam, out firstIndex, out secondIndex);
								bestDistance = distance;
							}

						}
					}
					// Every link in the group gets the same orientation: inside the other path
					// gives Inverse, outside gives Outwards. The indices are stored swapped for
					// the lower direction of the next node.
					RelativeOrientation orientation = contained ? RelativeOrientation.Inverse : RelativeOrientation.Outwards;
					foreach (HAk7 node in group)
					{
						node.GAD7[ExitDirection.Shape1Higher] = orientation;
						node.AADu[ExitDirection.Shape1Higher] = secondIndex;
						node.pADS[ExitDirection.Shape1Higher] = firstIndex;
						HAk7 next = node.zADD[ExitDirection.Shape1Higher];
						next.GAD7[ExitDirection.Shape1Lower] = orientation;
						next.AADu[ExitDirection.Shape1Lower] = firstIndex;
						next.pADS[ExitDirection.Shape1Lower] = secondIndex;
						// midParam is recomputed for each link rather than taken from the
						// representative, so the Parallel test is made per link.
						double endParam = node.TADP != next.TADP ? 1.0D : next.PADR;
						double midParam = (node.PADR + endParam) * 0.5D;
						// 对于交点项对应的交点，尝试进行接头连接(两个连接线段的参数中值有交点)
						if ((from list in groups where list.Any(range => range[0].Parameter < midParam && midParam < range[1].Parameter)
							 select list).Any())
						{
							// Parallel overrides the group orientation on both ends of this link
							// when midParam lies strictly inside any range of any group; a value
							// equal to a range bound does not match.
							node.GAD7[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
							next.GAD7[ExitDirection.Shape1Lower] = RelativeOrientation.Parallel;
						}
					}
				}
			}
			// 路径2轮廓的交点项分组和连接
			foreach (List<TSegment> contour in contours2)
			{
				// Mirror of the path 1 pass using the path 2 fields, fA72 for linking, HA7k for
				// the Adjacent test and path1 for containment.
				List<HAk7> linked = new List<HAk7>();
				foreach (TSegment segment in contour)
				{
					List<HAk7> ordered = nodesBySegment2[segment].Where(w => w.jADK).ToList();
					ordered.AddRange(nodesBySegment2[segment].Where(w => !w.jADK).OrderBy(w => w.tAD6));
					List<HAk7> splitNodes = ordered.Where(w => !double.IsNaN(w.tAD6)).ToList();
					List<dAPE> splitPoints = splitNodes.Select(w => w.lAD5.hFNj(w.tAD6)).ToList();
					List<double> splitParams = splitNodes.Select(w => w.tAD6).ToList();

					//计算中值参数，方便接头判定
					iA8Z.nA8X[] pieces = ((iA8Z.nA8X) segment).RA8R(splitPoints, splitParams, 0.5).ToArray();
					HAk7 previous = null;
					int index = -1;
					foreach (HAk7 current in ordered)
					{
						if (index == -1)
						{
							previous = current;
							++index;
							continue;
						}
						// 将节点封装进上一个节点的同方向上块中
						fA72<TSegment>(previous, current, (TSegment)(object)pieces[index]);
						linked.Add(previous);
						previous = current;
						++index;
					}
					// Same precondition as in the path 1 pass: each segment needs entries in
					// nodesBySegment2 and nodeByUpper2, or the indexer throws.
					HAk7 last = nodeByUpper2[segment];
					// 将节点封装进上一个节点的同方向上块中
					fA72<TSegment>(previous, last, (TSegment)(object)pieces[index]);
					linked.Add(previous);
				}
				List<HAk7> intersections = linked.Where(w => w.jADK).ToList();
				foreach (List<HAk7> group in iA77(linked, intersections))
				{
					double bestDistance = 0.0D;
					bool contained = true;
					int firstIndex = 0;
					int secondIndex = 0;
					foreach (HAk7 node in group)
					{
						if (!node.HA7k(RelativeOrientation.Adjacent))
						{
							HAk7 next = node.zADD[ExitDirection.Shape2Higher];
							iA8Z.nA8X nodeSegment = node.lAD5;
							double endParam = next.lAD5 != node.lAD5 ? 1.0D : next.tAD6;
							double midParam = (node.tAD6 + endParam) * 0.5D;
							dAPE midPoint = node.lAD5.hFNj(midParam);
							dAPE offset = midPoint - nodeSegment.SAJr;
							double startDistance = offset.ManhattanLength();
							offset = midPoint - nodeSegment.mAJg;
							double endDistance = offset.ManhattanLength();
							if (startDistance > 1.0D && endDistance > 1.0D)
							{
								contained = path1.ContainsPoint(node.DADC[ExitDirection.Shape2Higher].hFNj(0.5));
								path2.PredictWindingNumbers(nodeSegment, midParam, out firstIndex, out secondIndex);
								break;
							}
							double distance = Math.Min(startDistance, endDistance);
							if (bestDistance < distance)
							{
								contained = path1.ContainsPoint(node.DADC[ExitDirection.Shape2Higher].hFNj(0.5));
								path2.PredictWindingNumbers(nodeSegment, midParam, out firstIndex, out secondIndex);
								bestDistance = distance;
							}
						}
					}
					// Here contained tests against path1, so Inverse means the path 2 piece lies
					// inside path 1.
					RelativeOrientation orientation = contained ? RelativeOrientation.Inverse : RelativeOrientation.Outwards;
					foreach (HAk7 node in group)
					{
						node.GAD7[ExitDirection.Shape2Higher] = orientation;
						node.AADu[ExitDirection.Shape2Higher] = secondIndex;
						node.pADS[ExitDirection.Shape2Higher] = firstIndex;
						HAk7 next = node.zADD[ExitDirection.Shape2Higher];
						next.GAD7[ExitDirection.Shape2Lower] = orientation;
						next.AADu[ExitDirection.Shape2Lower] = firstIndex;
						next.pADS[ExitDirection.Shape2Lower] = secondIndex;
						double endParam = node.lAD5 != next.lAD5 ? 1.0D : next.tAD6;
						double midParam = (node.tAD6 + endParam) * 0.5D;
						// 对于交点项对应的交点，尝试进行接头连接
						if ((from list in groups where list.Any(range => range[0].Parameter < midParam && midParam < range[1].Parameter)
							 select list).Any())
						{
							node.GAD7[ExitDirection.Shape2Higher] = RelativeOrientation.Parallel;
							next.GAD7[ExitDirection.Shape2Lower] = RelativeOrientation.Parallel;
						}
					}
				}
			}
			// Nodes removed during the reduction are absent; the rest are returned linked through
			// their per-direction tables.
			return nodes;
		}
	}
}
