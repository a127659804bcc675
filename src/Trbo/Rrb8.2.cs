/*
 * Builds the node list for a set of curve paths and wires the nodes together along the curves. The
 * passed-in lists are edited in place. Each path first loses the curves picked by the nuj
 * predicate, with their neighbours relinked, and arcs failing a validity test become Trxq curves.
 * The surviving paths go to a KrS5 router whose TcFr crossings add nodes and give per-segment
 * ranges. Each curve is then cut at its nodes' positions, and consecutive nodes are linked through
 * their Shape1Higher slots. Paired nodes mirror these links into Shape2Higher, and per-component
 * link lists are rebalanced before the list is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using arSO;
using BrxG;
using irxv;
using LrK2;
using lrVk;
using MathUtilities;
using Trxu;
using vrx0;
using Vrxd;

namespace Trbo {
	public partial class Rrb8 {
		/// <summary>
		/// Returns an empty list when no path survives the nvc filter. Otherwise it returns the
		/// nodes that are left after the nvd and nvk removals.
		/// </summary>
		public static List<Rrb8> dnCr<TCurve>(List<List<TCurve>> paths, double scale = double.NaN) where TCurve : CrxQ {
			// The state object carries the closeness threshold and supplies the nuj predicate, so
			// later steps that use it see the scaled threshold.
			brb<TCurve> state = new brb<TCurve>();
			state.closenessThreshold = 0.1;
			// The threshold is 0.1 and is divided by scale unless MathExtensions.IsNaN holds for it; a scale
			// of 2 gives 0.05.
			if (!MathExtensions.IsNaN(scale)) {
				state.closenessThreshold /= scale;
			}
			List<Rrb8> nodes = new List<Rrb8>();
			foreach (List<TCurve> path in paths) {
				while (true) {
					// The selection is rebuilt from the current path on every pass, because the
					// previous pass removed curves from the path and changed neighbouring
					// endpoints.
					List<TCurve> shortCurves = path.Where(state.nuj).OrderBy(brf<TCurve>.nuo.nvb).ToList();
					if (!shortCurves.Any()) {
						break;
					}
					List<TCurve> run = new List<TCurve>();
					List<TCurve> merged = new List<TCurve>();
					CrxQ runLast = null;
					ErKC runGroup = null;
					foreach (TCurve curve in shortCurves) {
						if (!run.Any()) {
							runLast = curve;
							runGroup = curve.WcOY;
						} else if ((object)runLast.UcG8() == (object)curve && (object)curve.WcOY == (object)runGroup) {
							if (!hrVA.pnXl(curve.UcOj, run[0].ucO7, state.closenessThreshold)) {
								run[0].eFQs(curve.UcOj);
								run[0].Link(curve.UcG8());
								merged.AddRange(run.Skip(1));
								run = new List<TCurve>();
								runLast = null;
							} else {
								runLast = curve;
								run.Add(curve);
							}
						} else {
							run = new List<TCurve>();
							runLast = null;
							runGroup = null;
						}
					}
					foreach (TCurve curve in merged) {
						shortCurves.Remove(curve);
					}
					// Each remaining selected curve is cut out of the path. If the next curve
					// shares its WcOY group or is itself selected, it takes previous.UcOj through
					// uFQk. Otherwise the previous curve takes next.ucO7 through eFQs.
					while (shortCurves.Any()) {
						TCurve shortCurve = shortCurves.First();
						CrxQ previous = shortCurve.wcGN();
						CrxQ next = shortCurve.UcG8();
						if ((object)next.WcOY == (object)shortCurve.WcOY || shortCurves.Cast<CrxQ>().Contains(next)) {
							next.uFQk(previous.UcOj);
							// A neighbour for which kFQR holds is dropped from this pass's work
							// list, but not from the path, so the next outer pass decides on it
							// again.
							if (next.kFQR(state.closenessThreshold)) {
								shortCurves.Remove((TCurve)(object)next);
							}
						} else {
							previous.eFQs(next.ucO7);
							if (previous.kFQR(state.closenessThreshold)) {
								shortCurves.Remove((TCurve)(object)previous);
							}
						}
						// The predecessor is linked straight to the successor, bypassing the
						// removed curve.
						previous.Link(next);
						shortCurves.Remove(shortCurve);
						path.Remove(shortCurve);
					}
				}
				// An arc whose WcOX.Kcjm() holds, or whose dcOb or hcON is NaN, is replaced by a
				// Trxq with the same ucO7 and UcOj. The new curve is spliced into both neighbour
				// links and keeps TcO2, so lookups keyed by TcO2 still match.
				for (int index = 0; index < path.Count; index++) {
					Qrx3 arc = (object)path[index] as Qrx3;
					if (arc != null) {
						if (arc.WcOX.Kcjm() || MathExtensions.IsNaN(arc.dcOb) || MathExtensions.IsNaN(arc.hcON)) {
							path[index] = (TCurve)(object)new Trxq(arc.ucO7, arc.UcOj);
							path[index].Link(arc.UcG8());
							arc.wcGN().Link(path[index]);
							path[index].TcO2 = arc.TcO2;
						}
					}
				}
			}
			paths.RemoveAll(brf<TCurve>.nuo.nvc);
			if (!paths.Any()) {
				return nodes;
			}
			// The router gets the surviving paths and the scaled threshold. dc3h runs before bn00
			// creates nodes and before TcFr is read.
			KrS5<TCurve> router = new KrS5<TCurve>(paths, state.closenessThreshold);
			router.dc3h();
			bn00<TCurve>(paths, nodes);
			// For each TcO2 key these maps keep the smallest YcOy of entries 0 and 2 and the
			// largest of entries 1 and 3. Entries 0–1 belong to the first segment and 2–3 to the
			// second. For example, crossings (0.2, 0.4) and (0.1, 0.3) on one segment give a range
			// of 0.1 to 0.4.
			Dictionary<int, double> lowestCrossing = new Dictionary<int, double>();
			Dictionary<int, double> highestCrossing = new Dictionary<int, double>();
			foreach (xrx6[] crossing in router.TcFr) {
				int firstSegment = crossing[0].FcO5.TcO2;
				if (lowestCrossing.ContainsKey(firstSegment)) {
					if (lowestCrossing[firstSegment] > crossing[0].YcOy) {
						lowestCrossing[firstSegment] = crossing[0].YcOy;
					}
					if (highestCrossing[firstSegment] < crossing[1].YcOy) {
						highestCrossing[firstSegment] = crossing[1].YcOy;
					}
				} else {
					lowestCrossing[firstSegment] = crossing[0].YcOy;
					highestCrossing[firstSegment] = crossing[1].YcOy;
				}
				int secondSegment = crossing[2].FcO5.TcO2;
				if (lowestCrossing.ContainsKey(secondSegment)) {
					if (lowestCrossing[secondSegment] > crossing[2].YcOy) {
						lowestCrossing[secondSegment] = crossing[2].YcOy;
					}
					if (highestCrossing[secondSegment] < crossing[3].YcOy) {
						highestCrossing[secondSegment] = crossing[3].YcOy;
					}
				} else {
					lowestCrossing[secondSegment] = crossing[2].YcOy;
					highestCrossing[secondSegment] = crossing[3].YcOy;
				}
			}
			IEnumerable<Rrb8> crossingNodes = OnCc<TCurve>(state.closenessThreshold, router, nodes);
			nodes.AddRange(crossingNodes);
			Dictionary<CrxQ, List<Rrb8>> nodesByCurve = new Dictionary<CrxQ, List<Rrb8>>();
			Dictionary<CrxQ, Rrb8> nodeByCurve = new Dictionary<CrxQ, Rrb8>();
			// Nodes matching nvd are removed. If a removed node's Ln8A partner is still listed, it
			// is kept but reset when it has an Un8h curve, and removed as well otherwise.
			foreach (Rrb8 removedNode in nodes.Where(brf<TCurve>.nuo.nvd).ToList()) {
				nodes.Remove(removedNode);
				Rrb8 partner = removedNode.Ln8A;
				if (nodes.Contains(partner)) {
					if (partner.Un8h != null) {
						partner.vn8L = null;
						partner.xn8U = double.NaN;
						partner.Qn8T = false;
						partner.bn8o = null;
						partner.qn8d = false;
						partner.pn8k = false;
						partner.Ln8A = null;
					} else {
						nodes.Remove(partner);
					}
				}
			}
			// Only one node is kept per Un8h curve. A later node replaces the stored one when its
			// vn8L is null, or when both vn8L are set and its TcO2 is lower. The node that loses
			// is passed to EnC7.
			foreach (Rrb8 node in nodes) {
				if (node.Un8h != null) {
					if (nodeByCurve.ContainsKey(node.Un8h)) {
						Rrb8 existing = nodeByCurve[node.Un8h];
						if (node.vn8L == null || (existing.vn8L != null && node.vn8L.TcO2 < existing.vn8L.TcO2)) {
							EnC7(existing);
							nodeByCurve[node.Un8h] = node;
						} else {
							EnC7(node);
						}
					} else {
						nodeByCurve[node.Un8h] = node;
					}
				}
			}
			// Every curve without a node gets one. The candidates are the nuk match with the
			// largest Vn8m and the nul match with the smallest.
			foreach (List<TCurve> path in paths) {
				foreach (TCurve curve in path) {
					if (!nodeByCurve.ContainsKey(curve)) {
						brc<TCurve> curveMatch = new brc<TCurve>();
						curveMatch.curve = curve;
						curveMatch.nextCurve = curve.UcG8();
						Rrb8 lastBefore = null;
						foreach (Rrb8 candidate in nodes.Where(curveMatch.nuk)) {
							if (lastBefore == null || candidate.Vn8m > lastBefore.Vn8m) {
								lastBefore = candidate;
							}
						}
						Rrb8 firstAfter = null;
						foreach (Rrb8 candidate in nodes.Where(curveMatch.nul)) {
							if (firstAfter == null || candidate.Vn8m < firstAfter.Vn8m) {
								firstAfter = candidate;
							}
						}
						// The later candidate wins when no earlier one exists, when it is the
						// earlier one's partner, or when qnXR holds for their ln8K offsets from
						// the curve's UcOj. That node is attached through onCG; otherwise the
						// earlier node receives the next curve through RnCE.
						if (lastBefore == null || (firstAfter != null && ((object)firstAfter == (object)lastBefore.Ln8A || hrVA.qnXR(firstAfter.ln8K - curveMatch.curve.UcOj, lastBefore.ln8K - curveMatch.curve.UcOj)))) {
							onCG(firstAfter, (object)curveMatch.curve);
							nodeByCurve[curve] = firstAfter;
						} else {
							lastBefore.RnCE(curveMatch.nextCurve);
							nodeByCurve[curve] = lastBefore;
						}
					}
				}
			}
			// Nodes are grouped by their mn8Q curve, so each curve's nodes can be read below.
			foreach (Rrb8 node in nodes) {
				if (nodesByCurve.ContainsKey(node.mn8Q)) {
					nodesByCurve[node.mn8Q].Add(node);
				} else {
					Dictionary<CrxQ, List<Rrb8>> target = nodesByCurve;
					CrxQ key = node.mn8Q;
					List<Rrb8> curveList = new List<Rrb8>();
					curveList.Add(node);
					target.Add(key, curveList);
				}
			}
			foreach (List<TCurve> path in paths) {
				List<Rrb8> linkedNodes = new List<Rrb8>();
				foreach (TCurve curve in path) {
					// The nve nodes come first, followed by the nvf nodes ordered by nvg. This is
					// the order in which the nodes are linked along the curve.
					List<Rrb8> curveNodes = nodesByCurve[curve].Where(brf<TCurve>.nuo.nve).ToList();
					curveNodes.AddRange(nodesByCurve[curve].Where(brf<TCurve>.nuo.nvf).OrderBy(brf<TCurve>.nuo.nvg));
					// Each node maps to the index of the segment that follows it, or to -1 when
					// its Vn8m lies within 1E-05 of the previous one. With a start of 0.0 and
					// positions 0.0, 0.4, 0.4, 0.9, the indices are -1, 0, -1, 1, and the cuts
					// fall at 0.4 and 0.9.
					int[] splitIndices = new int[curveNodes.Count];
					double previousPosition = curveNodes.First(brf<TCurve>.nuo.nvi).Vn8m;
					int nodeIndex = 0;
					int splitCount = 0;
					List<srxh> splitPoints = new List<srxh>();
					List<double> splitPositions = new List<double>();
					foreach (Rrb8 node in curveNodes) {
						if (!node.zn8f) {
							double position = node.Vn8m;
							if (!MathExtensions.IsClose(position, previousPosition, 1E-05)) {
								splitIndices[nodeIndex] = splitCount;
								splitPositions.Add(position);
								splitPoints.Add(node.ln8K);
								splitCount++;
							} else {
								splitIndices[nodeIndex] = -1;
							}
							nodeIndex++;
							previousPosition = node.Vn8m;
						}
					}
					// The final slot holds the index of the segment after the last cut.
					splitIndices[nodeIndex] = splitCount;
					CrxQ[] segments = curve.FcGX(splitPoints, splitPositions, state.closenessThreshold).ToArray();
					// These defaults can never satisfy both parts of the Parallel test, so a curve
					// without crossings never gets Parallel.
					double lowest = 1.5;
					double highest = -0.5;
					if (lowestCrossing.ContainsKey(curve.TcO2)) {
						lowest = lowestCrossing[curve.TcO2];
						highest = highestCrossing[curve.TcO2];
					}
					// Every piece inherits the original curve's PcOq.
					for (int j = 0; j < segments.Length; j++) {
						segments[j].PcOq = curve.PcOq;
					}
					Rrb8 current = null;
					int index = -1;
					// Each node is linked to the next through Shape1Higher. Nodes at the same
					// position get a null segment and Adjacent. Otherwise the node gets Parallel
					// when the midpoint falls strictly inside the crossing range, for example 0.2
					// and 0.6 giving 0.4 against a range of 0.3 to 0.5. AnCO can then override
					// this to Adjacent.
					foreach (Rrb8 node in curveNodes) {
						if (index == -1) {
							current = node;
							index++;
						} else {
							if (splitIndices[index] == -1) {
								current.Bn89[ExitDirection.Shape1Higher] = null;
								current.Dn8s[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
							} else {
								double middle = (current.Vn8m + node.Vn8m) / 2.0;
								current.Bn89[ExitDirection.Shape1Higher] = segments[splitIndices[index]];
								if (lowest < middle && highest > middle) {
									current.Dn8s[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
								}
								if (AnCO(current, node, router.TcFr)) {
									current.Dn8s[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
								}
							}
							// The target is redirected to the partner when the next node has pn8k
							// set.
							current.cn8x[ExitDirection.Shape1Higher] = (node.pn8k ? node.Ln8A : node);
							current.Pn86[ExitDirection.Shape1Higher] = false;
							linkedNodes.Add(current);
							current = node;
							index++;
						}
					}
					Rrb8 endNode = nodeByCurve[curve];
					// A last cut at 1 (within 1E-05) leaves no trailing piece, so the last node
					// gets a null segment. Otherwise its midpoint is taken against 1.0 and the
					// link ends at the curve's own node.
					if (splitPositions.Any() && MathExtensions.IsOne(splitPositions.Last(), 1E-05)) {
						current.Bn89[ExitDirection.Shape1Higher] = null;
						current.Dn8s[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
					} else {
						current.Bn89[ExitDirection.Shape1Higher] = segments[splitIndices[index]];
						double middle = (current.Vn8m + 1.0) / 2.0;
						current.Bn89[ExitDirection.Shape1Higher] = segments[splitIndices[index]];
						if (lowest < middle && highest > middle) {
							current.Dn8s[ExitDirection.Shape1Higher] = RelativeOrientation.Parallel;
						}
						if (AnCO(current, endNode, router.TcFr)) {
							current.Dn8s[ExitDirection.Shape1Higher] = RelativeOrientation.Adjacent;
						}
					}
					current.cn8x[ExitDirection.Shape1Higher] = (endNode.pn8k ? endNode.Ln8A : endNode);
					current.Pn86[ExitDirection.Shape1Higher] = false;
					linkedNodes.Add(current);
				}
				// DnCj runs once per path, after every curve of that path has been linked.
				DnCj<TCurve>(linkedNodes, router);
			}
			// Each nvj node copies its six Shape1Higher entries into its partner's Shape2Higher
			// slots.
			foreach (Rrb8 node in nodes.Where(brf<TCurve>.nuo.nvj)) {
				node.Ln8A.Bn89[ExitDirection.Shape2Higher] = node.Bn89[ExitDirection.Shape1Higher];
				node.Ln8A.Pn86[ExitDirection.Shape2Higher] = false;
				node.Ln8A.cn8x[ExitDirection.Shape2Higher] = node.cn8x[ExitDirection.Shape1Higher];
				node.Ln8A.Dn8s[ExitDirection.Shape2Higher] = node.Dn8s[ExitDirection.Shape1Higher];
				node.Ln8A.Tn8J[ExitDirection.Shape2Higher] = node.Tn8J[ExitDirection.Shape1Higher];
				node.Ln8A.Kn84[ExitDirection.Shape2Higher] = node.Kn84[ExitDirection.Shape1Higher];
			}
			nodes.RemoveAll(brf<TCurve>.nuo.nvk);
			Dictionary<Rrb8, List<Rrb8>> links = SnCq(YnCY(nodes));
			foreach (List<Rrb8> component in vnC2(snCg(nodes))) {
				brd<TCurve> componentMatch = new brd<TCurve>();
				componentMatch.component1 = component;
				List<KeyValuePair<Rrb8, List<Rrb8>>> componentLinks = links.Where(componentMatch.num).ToList();
				if (componentLinks.Any()) {
					// Rebalancing happens only when the nvl counts sum to twice the number of
					// links. Nodes beyond the first two in an nvm list move to nvn lists until
					// those reach two each. For example, counts 3, 1, 2 become 2, 2, 2, and the
					// moved node's cn8x in the nun direction is pointed at the new key.
					if (componentLinks.Sum(brf<TCurve>.nuo.nvl) == componentLinks.Count * 2) {
						IEnumerable<KeyValuePair<Rrb8, List<Rrb8>>> overfullLinks = componentLinks.Where(brf<TCurve>.nuo.nvm);
						List<KeyValuePair<Rrb8, List<Rrb8>>> openLinks = componentLinks.Where(brf<TCurve>.nuo.nvn).ToList();
						KeyValuePair<Rrb8, List<Rrb8>> openLink = openLinks.First();
						foreach (KeyValuePair<Rrb8, List<Rrb8>> link in overfullLinks) {
							foreach (Rrb8 extraNode in link.Value.Skip(2)) {
								bre<TCurve> directionMatch = new bre<TCurve>();
								directionMatch.node2 = extraNode;
								directionMatch.link = link;
								ExitDirection exitDirection = Rn8a.First(directionMatch.nun);
								extraNode.cn8x[exitDirection] = openLink.Key;
								openLink.Value.Add(extraNode);
								if (openLink.Value.Count == 2) {
									openLinks.Remove(openLink);
									if (openLinks.Any()) {
										openLink = openLinks.First();
									}
								}
							}
						}
						// The component's links are then removed from the shared map, so later
						// components do not match them.
						foreach (KeyValuePair<Rrb8, List<Rrb8>> link in componentLinks) {
							links.Remove(link.Key);
						}
					}
				}
			}
			return nodes;
		}
	}
}
