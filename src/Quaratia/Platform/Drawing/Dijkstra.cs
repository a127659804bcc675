/*
 * Merges sets of closed curve paths into combined outlines. `Stitch` pools both inputs into one
 * normalized list and hands it to `PrepareStitchingCurveSet`. `StitchOut` keeps the paths that
 * `Decompose` leaves clean, splits the rest at crossings and merges them in `PrepareStiching`.
 * `PrepareStiching` groups paths into `SharpNode` outer/hole records with bounds, then grows
 * merged nodes greedily through `DecomposedNear`. `DetermineVectorShapeRelation` classifies two
 * curve sets by their crossings, overlaps and midpoint containment. `WalkIntersections` collects
 * result loops by following directions through the graph that `BuildGraph` returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Platform.Drawing
{
	public partial class Dijkstra
	{
		private static ExitDirection NextMoveAccordingTo(object cameFrom, ExitDirection exitPoint)
		{
			// Returns Null when the `tADk` entry for the chosen direction is set; otherwise it
			// returns the chosen direction.
			var node = (Dijkstra)cameFrom;
			ExitDirection next;
			// With `jADK` set, the choice depends on the incoming exit point; without it, it
			// depends only on whether `TADP` is null.
			if (node.jADK)
				next = exitPoint == ExitDirection.Shape1Higher ? ExitDirection.Shape2Higher : ExitDirection.Shape1Lower;
			else
				next = node.TADP == null ? ExitDirection.Shape2Higher : ExitDirection.Shape1Lower;

			return node.tADk[next] ? ExitDirection.Null : next;
		}

		private static List<SharpNode> PrepareNodes(List<List<ICurve>> pathSets)
		{
			// An empty input yields an empty list, so `DecomposeSets` never sees a zero-length
			// parents array.
			if (!(pathSets.Any())) return new List<SharpNode>();

			// `ComputeOrientation` takes the list by ref and also reports a parent index and
			// bounds per path, and `DecomposeSets` reads all three.
			var parents = ComputeOrientation(ref pathSets, out var bounds);
			return DecomposeSets(pathSets, parents, bounds);
		}

		private static BoundingBox GetBounds<T>(IEnumerable<T> segments) where T : ILineSegment
		{
			return MathUtil.UnionBounds(segments.Select(segment => segment.Bounds), false);
		}

		private static VectorShapeRelation DetermineVectorShapeRelation(List<ICurve> curveSet1, List<ICurve> curveSet2,
			out List<Pair<int, int>> touchingPaths)
		{
			var set1 = curveSet1;
			// Curves are placed in arrays indexed by `SegmentID`, so IDs must be non-negative and
			// gaps stay null; an empty set makes `Max` throw.
			var array1 = new ICurve[set1.Max(elto => elto.SegmentID) + 1];
			foreach (var curve in curveSet1) array1[curve.SegmentID] = curve;

			var set2 = curveSet2;
			var array2 = new ICurve[set2.Max(elto => elto.SegmentID) + 1];
			foreach (var curve in curveSet2) array2[curve.SegmentID] = curve;

			touchingPaths = FindTouchingPairs(array1, array2).ToList();

			var isIdentical = false;
			List<Tuple<int, int, CurvePoint[]>> intersections = new();
			var areTouching = false;


			foreach (var pair in touchingPaths)
			{
				var first = array1[pair.First];
				var other = array2[pair.Second];

				var points = first.Intersections(other, 0.001, ref isIdentical);
				if (points.Any())
				{
					intersections.Add(new Tuple<int, int, CurvePoint[]>(pair.First, pair.Second, points));

					// Only the first touching pair with real crossings is recorded, and the scan
					// stops there.
					break;
				}

				var overlap = first.Overlaps(other, false);
				var foundIdentical = false;
				foreach (var snippet in overlap)
				{
					// An overlap whose first point lies within 0.1 of an endpoint of either curve
					// counts as shared endpoints, not as touching.
					if (MathUtil.Feps(first.FromPoint, snippet[0].Point, 0.1) ||
						MathUtil.Feps(first.ToPoint, snippet[0].Point, 0.1) ||
						MathUtil.Feps(other.FromPoint, snippet[0].Point, 0.1) ||
						MathUtil.Feps(other.ToPoint, snippet[0].Point, 0.1))
					{
						foundIdentical = true;
						break;
					}
				}

				if (!foundIdentical && overlap.Any())
				{
					areTouching = true;
				}
			}

			// Overlaps that do not start at endpoints decide Intersects at once; otherwise
			// containment is tested with each curve's midpoint (t = 0.5).
			if (!areTouching)
			{
				var thisIsAlone = new bool[array1.Length];
				var otherIsAlone = new bool[array2.Length];

				foreach (var intersection in intersections)
				{
					thisIsAlone[intersection.Item1] = true;
					otherIsAlone[intersection.Item2] = true;
				}

				var op1All = false;
				var opWithout1 = false;

				// Curves in the recorded crossing are skipped. If set 1 midpoints fall both inside
				// and outside set 2, the result is Intersects. If every tested midpoint is inside,
				// the result is ThisIsInside.
				for (var i = 0; i < thisIsAlone.Length; i++)
				{
					var c = array1[i];
					if (thisIsAlone[i] || c == null) continue;

					if (curveSet2.IsInside(c.GetPoint(0.5)))
					{
						op1All = true;
					}
					else
					{
						opWithout1 = true;
					}


					if (opWithout1 && op1All)
						return VectorShapeRelation.Intersects;
				}

				if (op1All && !opWithout1) return VectorShapeRelation.ThisIsInside;

				// Only `opWithout1` is reset here, so `op1All` from the first pass carries into
				// the test of set 2 against set 1.
				opWithout1 = false;
				for (var i = 0; i < otherIsAlone.Length; i++)
				{
					var c = array2[i];
					if (otherIsAlone[i] || c == null) continue;

					if (curveSet1.IsInside(c.GetPoint(0.5)))
					{
						op1All = true;
					}
					else
					{
						opWithout1 = true;
					}


					if (opWithout1 && op1All)
					{
						return VectorShapeRelation.Intersects;
					}
				}

				if (op1All && !opWithout1) return VectorShapeRelation.ThisIsOutside;
				// With no midpoint verdict, a recorded crossing still yields ThisIsInside; with
				// nothing found, the result is None.
				if (intersections.Any())
				{
					return VectorShapeRelation.ThisIsInside;
				}

				return VectorShapeRelation.None;
			}

			return VectorShapeRelation.Intersects;
		}

		#region PathStitching

		public static List<List<PathNode>> Stitch(IEnumerable<List<PathNode>> thisOuterLayers,
			IEnumerable<List<PathNode>> otherOuterLayers)
		{
			List<List<ICurve>>
				cThis = thisOuterLayers.ToCurves(),
				cOther = otherOuterLayers.ToCurves();

			// Both layer lists are pooled into one list before normalizing, so the stitching step
			// sees every path together.
			cThis.AddRange(cOther);

			PathUtils.Normalize(ref cThis);

			PathUtils.RemoveRedundantPoints(cThis);

			return PrepareStitchingCurveSet(cThis, false).Select(PathUtils.ToPathNodes).ToList();
		}

		public static List<List<PathNode>> StitchOut(List<List<PathNode>> left, List<List<PathNode>> other)
		{
			// If either side is empty, the other list itself is returned without conversion.
			if (!left.AnyAndNotNull()) return other;
			if (!other.AnyAndNotNull()) return left;

			var hl = left.ToCurves();
			var ho = other.ToCurves();

			// `Decompose` returns the paths that pass through unchanged and gives the remaining
			// paths via its out parameter. Only those remaining paths are split and merged; the
			// clean ones are appended after the merged result.
			var clean = Decompose(hl, out var intLeft).ToList();
			clean.AddRange(Decompose(ho, out var intRight));

			return PrepareStiching(SplitAtCrossings(intLeft).ToList(), SplitAtCrossings(intRight).ToList())
				.Concat(clean).Select(PathUtils.ToPathNodes).ToList();
		}

		private static IEnumerable<List<ICurve>> SplitAtCrossings(IEnumerable<List<ICurve>> input)
		{
			// Flattens each `CurveNode` list returned by `SplitIntersections` back into its
			// curves.
			List<List<CurveNode>> nodes = SplitIntersections(input);
			return nodes.Select(h => h.Select(e => e.Curve).ToList()).ToList();
		}

		private static IEnumerable<List<ICurve>> StitchingAlg(List<List<ICurve>> curveSet1,
			List<List<ICurve>> curveSet2)
		{
			var thisGlass = new StichingCurveSet<ICurve>(curveSet1, 0.5);
			var otherGlass = new StichingCurveSet<ICurve>(curveSet2, 0.5);
			SolveIntersections(thisGlass, otherGlass, out var thisIntersectingPaths, out var otherIntersectingPaths,
				out var touchingPaths);

			//take regions, that didn't touch any paths and add those to the result, too
			//other wise some stuff will get randomly cut out

			var list = curveSet1.Where(c => !thisIntersectingPaths.Contains(c)).ToList();
			var list2 = curveSet2.Where(c => !otherIntersectingPaths.Contains(c)).ToList();
			var list3 = list.Where(c => !curveSet2.Any(o => o.IsInside(c[0].GetPoint(0.5)))).ToList();
			var list4 = list2.Where(c => !curveSet1.Any(o => o.IsInside(c[0].GetPoint(0.5)))).ToList();
			list3.AddRange(list4);

			//get all regions on the outside
			var unions = WalkIntersections(thisIntersectingPaths, otherIntersectingPaths, thisGlass, otherGlass,
				touchingPaths);
			list3.AddRange(unions);

			// Kept free paths come first, then the walked loops, and degenerate paths are removed
			// from the combined list.
			return RemoveDegenerate(list3);
		}

		private static IEnumerable<List<ICurve>> WalkIntersections(List<List<ICurve>> thisIntersecting,
			List<List<ICurve>> otherIntersecting, StichingCurveSet<ICurve> thisGlass,
			StichingCurveSet<ICurve> otherGlass, List<Pair<int, int>> touchingPaths)
		{
			var unions = BuildGraph(thisIntersecting, otherIntersecting, thisGlass, otherGlass, touchingPaths);
			var result = new List<List<ICurve>>();

			while (true)
			{
				var done = false;
				var allResults = false;

				var cands = new List<ICurve>();

				// Start nodes are nodes flagged `TouchedPath`, or `CornerIssue` nodes when there
				// are none. They are recomputed on each pass, and the outer loop ends once a pass
				// collects no curves.
				var thIsc = unions.Where(it => it.TouchedPath).ToList();
				if (!thIsc.AnyAndNotNull()) thIsc = unions.Where(it => it.CornerIssue).ToList();
				var count = thIsc.Count;
				var start = true;
				if (count > 0)
				{
					var prev = thIsc.First();
					var first = prev;

					var droppedVia = ExitDirection.Null;
					while (true)
					{
						var next = FindNextState(prev, droppedVia, start);
						// The first direction for which `ToBeMoved` holds fixes the loop's
						// orientation: Shape1Lower means the collected curves are reversed before
						// output.
						if (!done && ToBeMoved(next))
						{
							done = true;
							allResults = next == ExitDirection.Shape1Lower;
						}

						if (next == ExitDirection.Null)
						{
							// A dead end after curves were collected ends the walk. Before any
							// curve is found, the walk restarts from the next start node and gives
							// up after the last one.
							if (cands.Any()) break;

							var idx = thIsc.IndexOf(prev);
							if (idx < 0 || idx >= count - 1) break;

							var cand = thIsc.ElementAt(idx + 1);
							first = cand;
							prev = cand;
						}
						else
						{
							// `start` is only recomputed when the edge's orientation is Null or
							// Outwards.
							if (prev.GAD7[next] == RelativeOrientation.Null ||
								prev.GAD7[next] == RelativeOrientation.Outwards) start = WasOutside(prev, next);

							if (prev.DADC[next] != null)
								cands.Add(prev.DADC[next] as ICurve);

							prev = prev.Traverse(next, false);
							droppedVia = next;

							// The loop closes on returning to the node the walk started from,
							// compared by reference.
							if (ReferenceEquals(prev, first)) break;
						}
					}
				}

				if (!cands.Any()) break;
				result.Add(!allResults ? cands : CurveUtils.ReversePath(cands));
			}

			return result;
		}

		private static IEnumerable<List<ICurve>> PrepareStiching(List<List<ICurve>> ct1, List<List<ICurve>> ct2)
		{
			if (!ct1.AnyAndNotNull()) return ct2;
			if (!ct2.AnyAndNotNull()) return ct1;

			var decompose1 = PrepareNodes(ct1);
			var decompose2 = PrepareNodes(ct2);
			var decompose2Copy = decompose2;

			// Nodes from either side whose bounds meet no node of the other side are finished
			// without merging. The `Copy` variables are the same lists, not copies.
			var finished = decompose1
				.Where(a => !decompose2Copy.Any(b => a.Bounds.Intersects(b.Bounds))).ToList();

			foreach (var outer in finished)
			{
				decompose1.Remove(outer);
			}

			var decompose1Copy = decompose1;

			foreach (var outer in decompose2
				.Where(a => !decompose1Copy.Any(b => a.Bounds.Intersects(b.Bounds))).ToList())
			{
				decompose2.Remove(outer);
				finished.Add(outer);
			}

			var topHit = DecomposedNear(decompose1, decompose2, out var far);

			var resultHails = new List<SharpNode>();
			resultHails.Add(far);
			// `farV` holds the node currently being grown. If no pair merges, it holds a null
			// node, which the final null filter drops.
			var farV = resultHails;

			if (!topHit.AnyAndNotNull())
			{
				finished.AddRange(decompose1);
				finished.AddRange(decompose2);

				decompose1 = new List<SharpNode>();
				decompose2 = new List<SharpNode>();
			}
			else
			{
				decompose1.RemoveAt(topHit[0]);
				decompose2.RemoveAt(topHit[1]);
			}

			while (decompose1.Any() || decompose2.Any())
			{
				var should = true;
				// Each pass tries to absorb one node from list 1, then one from list 2, into the
				// growing node. Passes repeat while either succeeds.
				while (should)
				{
					should = false;
					topHit = DecomposedNear(decompose1, farV, out far);
					if (topHit.AnyAndNotNull())
					{
						decompose1.RemoveAt(topHit[0]);
						var dsc = new List<SharpNode>();
						dsc.Add(far);
						farV = dsc;
						should = true;
					}

					topHit = DecomposedNear(decompose2, farV, out far);
					if (!topHit.AnyAndNotNull()) continue;

					decompose2.RemoveAt(topHit[0]);
					var dsz = new List<SharpNode>();
					dsz.Add(far);
					farV = dsz;
					should = true;
				}

				finished.AddRange(farV);

				// Once the growing node can absorb nothing more, it is finished, and the next seed
				// comes from list 2 first, then from list 1.
				if (decompose2.Any())
				{
					var dsa = new List<SharpNode>();
					dsa.Add(decompose2.First());
					farV = dsa;
					decompose2.RemoveAt(0);
				}
				else if (decompose1.Any())
				{
					var dcz = new List<SharpNode>();
					dcz.Add(decompose1.First());
					farV = dcz;
					decompose1.RemoveAt(0);
				}
				else
				{
					farV = new List<SharpNode>();
				}
			}

			finished.AddRange(farV.Where(a => a != null));

			return NodesToCurves(finished).ToList();
		}

		private static IEnumerable<List<ICurve>> NodesToCurves(List<SharpNode> nodes)
		{
			var curves = new List<List<ICurve>>();
			foreach (var node in nodes)
			{
				// Each node contributes its outer path followed by its holes, in node order.
				curves.Add(node.Outer);
				curves.AddRange(node.Holes);
			}

			return RemoveDegenerate(curves);
		}

		private static int[] DecomposedNear(List<SharpNode> list1, List<SharpNode> list2, out SharpNode result)
		{
			var translations = new List<Pair<int, int>>();
			// Every index pair whose bounds intersect is gathered first, ordered by the list-1
			// index and then the list-2 index. Merging is then tried in that order.
			for (var i = 0; i < list1.Count; i++)
			{
				for (var j = 0; j < list2.Count; j++)
				{
					var node = list1[i];
					var other = list2[j];
					if (node.Bounds.Intersects(other.Bounds))
						translations.Add(new Pair<int, int>(i, j));
				}
			}

			foreach (var translation in translations)
			{
				var results = Merge(list1[translation.First], list2[translation.Second]);
				// A merge counts only if it produces exactly one node. The first such pair returns
				// its indices as {i, j}; if none does, an empty array and a null node are
				// returned.
				if (results.Count != 1) continue;

				result = results[0];
				return new[] { translation.First, translation.Second };
			}

			result = null;
			return new int[0];
		}

		private static List<SharpNode> DecomposeSets(List<List<ICurve>> input, int[] parents,
			List<BoundingBox> bounds)
		{
			var decomp = new bool[parents.Length];
			var isCounted = false;
			var result = new List<SharpNode>();
			while (!isCounted)
			{
				// Counting the leading true flags gives the first index not yet used, which
				// becomes the next outer path.
				var resultNumber = decomp.TakeWhile(b => b).Count();
				var internalComp = new List<List<ICurve>>();
				decomp[resultNumber] = true;
				// Only later indices whose parent is this outer index become its holes. For
				// parents {-1,0,1}, path 0 gets hole 1, and path 2 becomes its own outer node
				// because index 1 is already used.
				for (var i = resultNumber + 1; i < parents.Length; i++)
				{
					if (parents[i] != resultNumber) continue;
					internalComp.Add(input[i]);
					decomp[i] = true;
				}

				var strx = new SharpNode();
				strx.Outer = input[resultNumber];
				strx.Holes = internalComp;
				strx.Bounds = bounds[resultNumber];
				result.Add(strx);
				isCounted = !decomp.Any(b => !b);
			}

			return result;
		}

		#endregion
	}
}
