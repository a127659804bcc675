/*
 * Builds and tidies paired intersection records between curves, and normalises sets of closed
 * contours. AmjA turns each two-element intersection into two mirrored Jx7X records linked through
 * zmzB. PmjL removes end-to-end touches that do not cross, and vmjp moves crossings that sit at a
 * curve's start or end onto a neighbouring curve. omjj narrows two curve arrays to index pairs
 * whose bounding boxes pass RWMn. xmLt and bmLw rank contours by nesting, choose a parent for each
 * and reverse contours whose orientation matches their parent's; the public outline methods run
 * Wmjf and then Outline<T>, returning the input whenever the result fails PTqx.
 */
using System;

using oP8;
using lxqe;
using YxaO;
using Shared.Numerics;
using gxqi;
using exQj;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using Bxqr;
using Oxq5;
using YgM;
using LxAn;
using qxug;
using CxA6;
using XxAm;
using Quaratia.Platform.Drawing;

namespace rx7U {

	public partial class Jx7X { 

		/// <summary>
		/// Runs two passes over crossings: the first handles crossings at a curve's start and the
		/// second handles those at its end. Edits to segments and crossings are gathered in lists
		/// and applied after each loop, because removing from a List while a foreach walks it would
		/// throw.
		/// </summary>
		static void vmjp(System.Collections.Generic.List<Jx7X> segments, System.Collections.Generic.List<Jx7X> crossings, System.Collections.Generic.List<Jx7X> otherSegments) {
			var consumed = new System.Collections.Generic.List<Jx7X>();
			var removedCrossings = new System.Collections.Generic.List<Jx7X>();
			foreach(var crossing in crossings) {
				var outer = new Jx7X.brk();
				outer.cross1 = crossing;
				// A crossing counts as being at the start when its own parameter is within 1e-5 of
				// 0, or when its point equals the curve's kWTe and the parameter is below 0.1.
				if((global::Shared.Numerics.NumberExtensions.IsZero(crossing.OmzO, 0.00001) || (crossing.ymzP == crossing.Fmzx.kWTe && crossing.OmzO < 0.1))) {
					var inner = new Jx7X.brl();
					inner.nxu = outer;
					// The flag is set on this record and mirrored as Rmz3 on its partner, matching
					// the pairing set up in AmjA.
					crossing.Tmzk = true;
					crossing.zmzB.Rmz3 = true;
					// The previous curve comes from the first matching segment, which is then
					// consumed; when none matches, the first curve in otherSegments that passes
					// nxt is used instead.
					System.Collections.Generic.IEnumerable<Jx7X> matches = Wgh.zgc.bTuF<Jx7X>(segments, new YgM.igb<Jx7X, bool>(inner.nxu.nxs));
					if(Wgh.zgc.PTqx<Jx7X>(matches)) {
						var match = Wgh.zgc.First<Jx7X>(matches);
						inner.prevCurve = match.Umzi;
						consumed.Add(match);
					}
					else {
						var fallback = Wgh.zgc.First<Jx7X>(otherSegments, new YgM.igb<Jx7X, bool>(inner.nxu.nxt));
						inner.prevCurve = fallback.Umzi;
					}
					// Umzi on this record and Jmzg on its partner always hold the same previous
					// curve.
					crossing.Umzi = inner.prevCurve;
					crossing.zmzB.Jmzg = inner.prevCurve;

					// The related crossings are copied into a list first, so the Contains checks
					// and the AddRange calls all see the same items.
					var related = Wgh.zgc.ITqD<Jx7X>(Wgh.zgc.bTuF<Jx7X>(crossings, new YgM.igb<Jx7X, bool>(inner.nxv)));
					// Related crossings are dropped only when the current pair is not among them;
					// each one is removed together with the crossing that the selector maps it to.
					if(related.Contains(crossing) == false && related.Contains(crossing.zmzB) == false) {
						removedCrossings.AddRange(related);
						// The selector delegate is built once and kept in a static field, so later
						// calls reuse it.
						YgM.igb<Jx7X, Jx7X> selector = Jx7X.brn.nxz;
						if(selector == null) {
							selector = new YgM.igb<Jx7X, Jx7X>(Jx7X.brn.nxy.nzf);
							Jx7X.brn.nxz = selector;
						}
						removedCrossings.AddRange(Wgh.zgc.Select<Jx7X, Jx7X>(related, selector));
					}
				}
			}
			foreach(var segment in Wgh.zgc.bTuF<Jx7X>(consumed, new YgM.igb<Jx7X, bool>(segments.Contains))) {
				segments.Remove(segment);
			}
			foreach(var crossing in Wgh.zgc.bTuF<Jx7X>(removedCrossings, new YgM.igb<Jx7X, bool>(crossings.Contains))) {
				crossings.Remove(crossing);
			}
			consumed = new System.Collections.Generic.List<Jx7X>();
			// Second pass: a crossing at the end of its curve (parameter within 1e-5 of 1, or its
			// point equals VWT5 with the parameter above 0.9) moves onto the curve returned by
			// nWTF.
			foreach(var crossing in crossings) {
				if((global::Shared.Numerics.NumberExtensions.IsOne(crossing.OmzO, 0.00001) || (crossing.ymzP == crossing.Fmzx.VWT5 && crossing.OmzO > 0.9))) {
					var closure = new Jx7X.brm();
					closure.nextCurve = crossing.Fmzx.nWTF();
					crossing.ymjX(closure.nextCurve);
					consumed.AddRange(Wgh.zgc.ITqD<Jx7X>(Wgh.zgc.bTuF<Jx7X>(segments, new YgM.igb<Jx7X, bool>(closure.nxx))));
				}
			}
			foreach(var segment in Wgh.zgc.bTuF<Jx7X>(consumed, new YgM.igb<Jx7X, bool>(segments.Contains))) {
				segments.Remove(segment);
			}
		}

		/// <summary>
		/// Moves this record onto nextCurve at parameter 0: the current curve becomes the previous
		/// one, and every change is copied to the partner's matching fields so the pair stays in
		/// step.
		/// </summary>
		void ymjX(lxqe.mxqK nextCurve) {
			Umzi = Fmzx;
			zmzB.Jmzg = Fmzx;
			Fmzx = nextCurve;
			zmzB.nmza = nextCurve;
			OmzO = 0d;
			zmzB.zmzR = 0d;
			Tmzk = true;
			zmzB.Rmz3 = true;
		}

		/// <summary>
		/// For each intersection, adds two records to result, one seen from each curve. Each record
		/// keeps its own curve and parameter in Fmzx and OmzO, and the other curve and parameter in
		/// nmza and zmzR. Both records share the point from pair[0].
		/// </summary>
		static void AmjA(System.Collections.Generic.List<Bxqr.AxqI[]> intersections, System.Collections.Generic.List<Jx7X> result) {
			foreach(var pair in intersections) {
				var first = new Jx7X();
				first.ymzP = pair[0].cW0v;
				first.Fmzx = pair[0].aW0T;
				first.nmza = pair[1].aW0T;
				first.OmzO = pair[0].BW00;
				first.zmzR = pair[1].BW00;
				first.Tmzm = true;
				first.Tmzk = false;
				first.Rmz3 = false;
				var second = new Jx7X();
				second.ymzP = pair[0].cW0v;
				second.Fmzx = pair[1].aW0T;
				second.nmza = pair[0].aW0T;
				second.OmzO = pair[1].BW00;
				second.zmzR = pair[0].BW00;
				second.Tmzm = true;
				second.Tmzk = false;
				second.Rmz3 = false;
				// The two records refer to each other, which is what lets ymjX and vmjp update
				// both sides of a crossing.
				first.zmzB = second;
				second.zmzB = first;
				first.SmzW = true;
				second.rmjd();

				result.Add(first);
				result.Add(second);
			}
		}

		/// <summary>
		/// Both arguments must be arrays of T; otherwise the casts throw InvalidCastException.
		/// </summary>
		internal static System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<int, int>> omjj<T>(object firstCurves, object secondCurves) where T : lxqe.mxqK {
			System.Collections.Generic.List<ValueTypes.ValuePair<double, int>> firstVerticals;
			var firstSegments = YxaO.Manifold<T>.sweepPoints((T[])firstCurves, false, out firstVerticals);
			System.Collections.Generic.List<ValueTypes.ValuePair<double, int>> secondVerticals;
			var secondSegments = YxaO.Manifold<T>.sweepPoints((T[])secondCurves, true, out secondVerticals);
			// crossPairs gives candidate (first index, second index) pairs; the extra lists
			// returned by sweepPoints are matched separately below.
			var pairs = YxaO.Manifold<T>.crossPairs(firstSegments, secondSegments);
			foreach(var vertical3 in firstVerticals) {
				foreach(var vertical4 in secondVerticals) {
					var closure = new Jx7X.bro<T>();
					closure.vertical3 = vertical3;
					closure.vertical4 = vertical4;
					// Two entries match when their First values are within 1e-5. Their Second
					// indices are added as a pair unless the oao check finds that pair already
					// present, so duplicates are avoided.
					if((global::Shared.Numerics.NumberExtensions.IsNear(vertical3.First, vertical4.First, 0.00001) && Wgh.zgc.WTqi<ValueTypes.ValuePair<int, int>>(pairs, new YgM.igb<ValueTypes.ValuePair<int, int>, bool>(closure.oao)) == false)) {
						pairs.Add(new ValueTypes.ValuePair<int, int>(vertical3.Second, vertical4.Second));
					}
				}
			}
			var result = new System.Collections.Generic.List<ValueTypes.ValuePair<int, int>>();
			// A candidate is kept only when RWMn holds between the two curves' VCxa boxes, so
			// pairs whose boxes fail that test are dropped.
			foreach(var pair in pairs) {
				var firstBox = ((lxqe.mxqK)((T[])firstCurves)[pair.First]).VCxa();
				var secondBox = ((lxqe.mxqK)((T[])secondCurves)[pair.Second]).VCxa();
				if(firstBox.RWMn(secondBox)) {
					result.Add(pair);
				}
			}
			return result;
		}

		/// <summary>
		/// Removes intersections where both curves meet end to end, judged by comparing tangents.
		/// Returns true if at least one was removed.
		/// </summary>
		internal static bool PmjL(System.Collections.Generic.List<Bxqr.AxqI[]> intersections, double tolerance) {
			var removed = new System.Collections.Generic.List<Bxqr.AxqI[]>();
			bool anyRemoved = false;
			foreach(var intersection in intersections) {
				// A parameter below 0.1 counts as the start and one above 0.9 as the end; a value
				// such as 0.5 is neither, so the intersection is kept.
				var firstAtStart = intersection[0].BW00 < 0.1;
				var firstAtEnd = intersection[0].BW00 > 0.9;
				var secondAtStart = intersection[1].BW00 < 0.1;
				var secondAtEnd = intersection[1].BW00 > 0.9;

				// The endpoint checked is the start point kWTe when the parameter is near the
				// start, and the end point VWT5 otherwise.
				var firstEndPoint = (((!firstAtStart) ? intersection[0].aW0T.VWT5 : intersection[0].aW0T.kWTe));
				var secondEndPoint = (((!secondAtStart) ? intersection[1].aW0T.VWT5 : intersection[1].aW0T.kWTe));
				
				var endsCoincide = exQj.dxQC.Im6z(firstEndPoint, secondEndPoint, tolerance);

				if(endsCoincide && (firstAtStart || firstAtEnd) && (secondAtStart || secondAtEnd)) {
					var firstTangent = intersection[0].aW0T.wCx2(intersection[0].BW00);
					var firstEndTangent = ((!firstAtStart) ? (intersection[0].aW0T.wCx2(1d)) : (intersection[0].aW0T.wCx2(0d)));

					var secondTangent = intersection[1].aW0T.wCx2(intersection[1].BW00);
					var secondEndTangent = ((!secondAtStart) ? (intersection[1].aW0T.wCx2(1d)) : (intersection[1].aW0T.wCx2(0d)));

					// The ^ product is taken twice: once for the tangents at the intersection
					// parameters and once for the tangents at the chosen endpoints.
					double tangentProduct = firstTangent ^ secondTangent;
					double endTangentProduct = firstEndTangent ^ secondEndTangent;

					// The intersection is removed when both products have the same sign. A zero
					// counts as non-negative for tangentProduct but as non-positive for
					// endTangentProduct, so a zero tangentProduct with a positive
					// endTangentProduct is removed.
					if((tangentProduct >= 0d) ^ (endTangentProduct <= 0d)) {
						removed.Add(intersection);
						anyRemoved = true;
					}else
					{
						// When the signs differ, each squared product is divided by the tangents'
						// squared lengths; for example 0.03 squared over two unit lengths gives
						// 0.0009. If both ratios fall below 0.001, the intersection is still
						// removed.
						var tangentRatio = (tangentProduct * tangentProduct) / (firstTangent.LengthSquared() * secondTangent.LengthSquared());
						var endTangentRatio = (endTangentProduct * endTangentProduct) / (firstEndTangent.LengthSquared() * secondEndTangent.LengthSquared());
						if(tangentRatio < 0.001 && endTangentRatio < 0.001)
						{
							removed.Add(intersection);
							anyRemoved = true;
						}
					}
				}
			}
			
			foreach(var intersection in removed) {
				intersections.Remove(intersection);
			}

			return anyRemoved;
		}

		internal static void Jmjz(System.Collections.Generic.IEnumerable<Jx7X> segments) {
			foreach(var segment in segments) {
				foreach(var direction in segment.qmzq.Keys) {
				}
			}
		}

		/// <summary>
		/// Lists with fewer than two contours are returned as the same instance. Otherwise a new
		/// list is returned in the order produced by xmLt, with some contours reversed.
		/// </summary>
		internal static System.Collections.Generic.List<System.Collections.Generic.List<T>> bmLw<T>(System.Collections.Generic.List<System.Collections.Generic.List<T>> contours) where T : lxqe.mxqK {
			if(contours.Count < 2) {
				return contours;
			}
			int[] parents = Jx7X.xmLt<T>(ref contours, out var boxes);
			var orientation = new bool[contours.Count];
			for(int i = 0; i < orientation.Length; i = i + 1) {
				var contour = contours[i];
				var single = new System.Collections.Generic.List<System.Collections.Generic.List<T>>();
				single.Add(contour);
				int first, second;
				// Orientation is true when sideCoverage reports -1 on either side, false when it
				// reports 1; in every other case it stays false. An empty contour throws at
				// contour[0].
				new YxaO.Manifold<T>(single, 0.5).sideCoverage((lxqe.mxqK)contour[0], 0.5, out first, out second);
				if(System.Math.Min(first, second) == -1) {
					orientation[i] = true;
				}
				else {
					if(System.Math.Max(first, second) == 1) {
						orientation[i] = false;
					}
				}
			}
			System.Collections.Generic.List<System.Collections.Generic.List<T>> result = new System.Collections.Generic.List<System.Collections.Generic.List<T>>();
			var reversed = new bool[contours.Count];
			for(int o = 0; o < parents.Length; o++) {
				reversed[o] = false;
				var parent = parents[o];
				if(parent != o) {
					// xmLt only assigns parents with a lower index, so reversed[parent] is always
					// computed before it is used. Example: a parent with flag true that is not
					// reversed, and a child with flag true, gives true ^ false, so the child is
					// reversed. Contours that are their own parent are never reversed.
					reversed[o] = (orientation[o] == orientation[parent]) ^ reversed[parent];
				}
				result.Add((reversed[o] ? Oxq5.Axqg.TWTr<T>(contours[o]) : contours[o]));
			}
			return result;
		}

		/// <summary>
		/// Reorders contours in place by a nesting score and returns, for each contour, the index
		/// of its parent, or its own index when it has none. boxes stays aligned with the reordered
		/// contours.
		/// </summary>
		public static int[] xmLt<T>(ref System.Collections.Generic.List<System.Collections.Generic.List<T>> contours, out System.Collections.Generic.List<gxqi.Qxqy> boxes) where T : lxqe.mxqK {
			System.Collections.Generic.List<gxqi.Qxqy> allBoxes = Wgh.zgc.ITqD<gxqi.Qxqy>(Wgh.zgc.Select<System.Collections.Generic.List<T>, gxqi.Qxqy>(contours, new YgM.igb<System.Collections.Generic.List<T>, gxqi.Qxqy>(KmLb<T>)));
			int[] nesting = new int[allBoxes.Count];
			// For each pair: if box i qWMp box j, i loses a point and j gains one; if instead box
			// j qWMp box i, the reverse happens. Example: with two boxes where box 0 qWMp box 1,
			// the scores are [-1, 1].
			for(int i = 1; i < allBoxes.Count; i = i + 1) {
				for(int j = 0; j < i; j = j + 1) {
					gxqi.Qxqy box = allBoxes[i];
					if(box.qWMp(allBoxes[j])) {
						nesting[i]--;
						nesting[j]++;
					}
					else {
						box = allBoxes[j];
						if(box.qWMp(allBoxes[i])) {
							nesting[i]++;
							nesting[j]--;
						}
					}
				}
			}
			System.Collections.Generic.List<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>> entries = new System.Collections.Generic.List<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>>();
			for(int k = 0; k < allBoxes.Count; k = k + 1) {
				entries.Add(new System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>(contours[k], allBoxes[k], nesting[k]));
			}
			YgM.igb<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, int> byNesting = Jx7X.brp<T>.oaq;
			if(byNesting == null) {
				byNesting = new YgM.igb<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, int>(Jx7X.brp<T>.oap.oau);
				Jx7X.brp<T>.oaq = byNesting;
			}
			// The entries are reordered with the byNesting key; boxes and contours are then read
			// back from those same entries, so their indices match.
			entries = Wgh.zgc.ITqD<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>>(Wgh.zgc.XTqv<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, int>(entries, byNesting));
			YgM.igb<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, gxqi.Qxqy> toBox = Jx7X.brp<T>.oar;
			if(toBox == null) {
				toBox = new YgM.igb<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, gxqi.Qxqy>(Jx7X.brp<T>.oap.oav);
				Jx7X.brp<T>.oar = toBox;
			}
			boxes = Wgh.zgc.ITqD<gxqi.Qxqy>(Wgh.zgc.Select<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, gxqi.Qxqy>(entries, toBox));
			YgM.igb<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, System.Collections.Generic.List<T>> toContour = Jx7X.brp<T>.oas;
			if(toContour == null) {
				toContour = new YgM.igb<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, System.Collections.Generic.List<T>>(Jx7X.brp<T>.oap.oaw);
				Jx7X.brp<T>.oas = toContour;
			}
			contours = Wgh.zgc.ITqD<System.Collections.Generic.List<T>>(Wgh.zgc.Select<System.Tuple<System.Collections.Generic.List<T>, gxqi.Qxqy, int>, System.Collections.Generic.List<T>>(entries, toContour));
			qxug.jxuU.fWqH<T>(ref contours);
			YxaO.Manifold<T> allContours = new YxaO.Manifold<T>(contours, 0.5);
			int[] windings = new int[contours.Count];
			for(int l = 0; l < contours.Count; l = l + 1) {
				System.Collections.Generic.List<T> contour = contours[l];
				System.Collections.Generic.List<System.Collections.Generic.List<T>> single = new System.Collections.Generic.List<System.Collections.Generic.List<T>>();
				single.Add(contour);
				YxaO.Manifold<T> singleContour = new YxaO.Manifold<T>(single, 0.5);
				// The sample curve is the first one that passes the cached filter, or the
				// contour's first curve if none passes.
				YgM.igb<T, bool> filter = Jx7X.brp<T>.oat;
				if(filter == null) {
					filter = new YgM.igb<T, bool>(Jx7X.brp<T>.oap.oax);
					Jx7X.brp<T>.oat = filter;
				}
				var candidates = Wgh.zgc.bTuF<T>(contour, filter);
				T sample;
				if(Wgh.zgc.PTqx<T>(candidates)) {
					sample = Wgh.zgc.First<T>(candidates);
				}
				else {
					sample = Wgh.zgc.First<T>(contour);
				}
				int allFirst; int allSecond; int singleFirst; int singleSecond;
				allContours.sideCoverage((lxqe.mxqK)sample, 0.5, out allFirst, out allSecond);
				singleContour.sideCoverage((lxqe.mxqK)sample, 0.5, out singleFirst, out singleSecond);
				// The winding is the coverage on the first side with all contours minus the
				// coverage with this contour alone, which leaves only what the other contours
				// contribute.
				windings[l] = allFirst - singleFirst;
			}
			int[] parents = new int[contours.Count];
			// The parent is the nearest earlier contour whose box qWMp this contour's box and
			// whose winding differs. Example: boxes[0] qWMp boxes[1] with windings 0 and 1 gives
			// parents [0, 0].
			for(int x = 0; x < parents.Length; x = x + 1) {
				parents[x] = x;
				for(int y = x - 1; y >= 0; y = y - 1) {
					gxqi.Qxqy box = boxes[y];
					if(box.qWMp(boxes[x]) && windings[x] != windings[y]) {
						parents[x] = y;
						break;
					}
				}
			}
			return parents;
		}

		/// <summary>
		/// Only the start point of the contour's first curve is tested against the shape; if XWgv
		/// accepts it, the result is ThisIsInside, otherwise None.
		/// </summary>
		private static Quaratia.Platform.Drawing.VectorShapeRelation GmLh<T>(System.Collections.Generic.IEnumerable<T> contour, System.Collections.Generic.List<System.Collections.Generic.List<T>> shape) where T : lxqe.mxqK {
			if(Gxa9.TxaE.XWgv<T>(Wgh.zgc.First<T>(contour).kWTe, shape) == false) {
				return Quaratia.Platform.Drawing.VectorShapeRelation.None;
			}

			return Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside;
		}

		/// <summary>
		/// Marks the given direction as used and returns the neighbour in that direction. Unless
		/// keepNeighbor is set, the neighbour's BmzG[direction] entry is also marked, provided zT4Q
		/// finds that key among the neighbour's keys.
		/// </summary>
		internal Jx7X HmLM(Quaratia.Platform.Drawing.ExitDirection direction, bool keepNeighbor) {
			HmzJ[direction] = true;
			Jx7X result = qmzq[direction];
			if(keepNeighbor == false) {
				if(Wgh.zgc.zT4Q<Quaratia.Platform.Drawing.ExitDirection>(result.qmzq.Keys, BmzG[direction])) {
					result.HmzJ[BmzG[direction]] = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Both the input check and the result check use PTqx, and the original shape is returned
		/// if either fails.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<T>> UmLy<T>(System.Collections.Generic.List<System.Collections.Generic.List<T>> shape, bool flag) where T : LxAn.xxAf {
			if(Wgh.zgc.PTqx<System.Collections.Generic.List<T>>(shape) == false) {
				return shape;
			}
			var result = Jx7X.Outline<T>(Jx7X.Wmjf<T>(shape, double.NaN), flag);
			if(Wgh.zgc.PTqx<System.Collections.Generic.List<T>>(result) == false) {
				return shape;
			}
			return result;
		}

		/// <summary>
		/// Same fallback pattern as UmLy, for Axqg contours with the flag fixed to false.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<Oxq5.Axqg>> omLT(System.Collections.Generic.List<System.Collections.Generic.List<Oxq5.Axqg>> shape) {
			if(Wgh.zgc.PTqx<System.Collections.Generic.List<Oxq5.Axqg>>(shape) == false) {
				return shape;
			}
			var result = Jx7X.Outline<Oxq5.Axqg>(Jx7X.Wmjf<Oxq5.Axqg>(shape, double.NaN), false);
			if(Wgh.zgc.PTqx<System.Collections.Generic.List<Oxq5.Axqg>>(result) == false) {
				return shape;
			}
			return result;
		}

		public static System.Collections.Generic.List<System.Collections.Generic.List<CxA6.lxAZ>> GmL0(System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>> shape) {
			// Each outlined contour is converted with a delegate cached in a static field on first
			// use.
			var outline = Outline(shape);
			YgM.igb<System.Collections.Generic.List<LxAn.xxAf>, System.Collections.Generic.List<CxA6.lxAZ>> converter = Jx7X.brn.nya;
			if(converter == null) {
				converter = new YgM.igb<System.Collections.Generic.List<LxAn.xxAf>, System.Collections.Generic.List<CxA6.lxAZ>>(Jx7X.brn.nxy.nzg);
				Jx7X.brn.nya = converter;
			}
			return Wgh.zgc.ITqD<System.Collections.Generic.List<CxA6.lxAZ>>(Wgh.zgc.Select<System.Collections.Generic.List<LxAn.xxAf>, System.Collections.Generic.List<CxA6.lxAZ>>(outline, converter));
		}

		/// <summary>
		/// Contours accepted by hWuj skip outlining and are appended unchanged after the outlined
		/// ones.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>> Outline(System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>> shape) {
			var kept = new System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>>();
			var toOutline = new System.Collections.Generic.List<System.Collections.Generic.List<LxAn.xxAf>>();
			foreach(var contour in shape) {
				if(qxug.jxuU.hWuj<LxAn.xxAf>(contour)) {
					kept.Add(contour);
				}
				else {
					toOutline.Add(contour);
				}
			}
			foreach(var contour in toOutline) {
				YgM.igb<LxAn.xxAf, bool> filter = Jx7X.brn.nyb;
				if(filter == null) {
					filter = new YgM.igb<LxAn.xxAf, bool>(Jx7X.brn.nxy.nzh);
					Jx7X.brn.nyb = filter;
				}
				// The curve objects are updated in place, so the caller's contours see these
				// changes. GmnU and Imnn record the current start and end points before wmL4
				// builds the offset curves.
				foreach(var curve in Wgh.zgc.bTuF<LxAn.xxAf>(contour, filter)) {
					curve.LmUt = true;
					curve.GmnU = curve.kWTe;
					curve.Imnn = curve.VWT5;
					curve.kWTn = true;
				}
			}
			System.Collections.Generic.List<System.Collections.Generic.List<XxAm.OffsetCurve>> outlines = Jx7X.wmL4(toOutline);
			// The offset contours pass through fWqH and BWqV, in that order, before Wmjf and
			// Outline<T> combine them.
			qxug.jxuU.fWqH<XxAm.OffsetCurve>(ref outlines);
			qxug.jxuU.BWqV<XxAm.OffsetCurve>(outlines);
			var result = Jx7X.Outline<LxAn.xxAf>(Jx7X.Wmjf<XxAm.OffsetCurve>(outlines, double.NaN), true);
			result.AddRange(kept);
			return result;
		}
	}
}
