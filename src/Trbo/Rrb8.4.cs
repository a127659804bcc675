/*
 * Builds, adjusts and prunes crossing records between curves, and orders contours into a nesting
 * hierarchy before outlining. gnCe turns each intersection pair into two linked Rrb8 records, one
 * seen from each curve. jnCI then moves records lying at a curve's start or end onto the
 * neighbouring curve and drops the duplicates this creates. vnCu discards pairs whose hits sit at
 * coinciding curve ends and pass a tangent test. anCi sorts contours and gives each a parent
 * index, which XnCR uses to decide which contours to reverse.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace Trbo
{
    public partial class Rrb8 {
        /// <summary>
        /// Two passes over crossings. The first pass handles records near parameter 0 of their
        /// curve (Vn8m within 1e-05 of zero, or at ucO7 with Vn8m below 0.1). It links each such
        /// record to a previous curve, taken from a matching candidate or else from allCrossings.
        /// The second pass handles records near parameter 1 and moves them onto the following
        /// curve. Used candidates and duplicate crossings are removed only after each loop, because
        /// a List cannot be changed while foreach walks it.
        /// </summary>
        private static void jnCI(List<Rrb8> candidates, List<Rrb8> crossings, List<Rrb8> allCrossings) {
            List<Rrb8> usedCandidates = new List<Rrb8>();
            List<Rrb8> duplicates = new List<Rrb8>();
            foreach (Rrb8 crossing in crossings) {
                Rrb8.brl outer = new Rrb8.brl();
                outer.cross1 = crossing;
                if (global::MathUtilities.MathExtensions.IsZero(crossing.Vn8m, 1e-05) || crossing.ln8K == crossing.mn8Q.ucO7 && crossing.Vn8m < 0.1) {
                    Rrb8.brm scope = new Rrb8.brm();
                    scope.nwc = outer;
                    crossing.zn8f = true;
                    crossing.Ln8A.Qn8T = true;
                    // If a candidate passes nwa, its Un8h becomes the previous curve and the
                    // candidate is consumed. Otherwise the first record in allCrossings passing
                    // nwb supplies it.
                    IEnumerable<Rrb8> matches = FHt.jHD.G2Em<Rrb8>(candidates, new kHp.VHP<Rrb8, bool>(scope.nwc.nwa));
                    if (FHt.jHD.F2en<Rrb8>(matches)) {
                        Rrb8 match = FHt.jHD.First<Rrb8>(matches);
                        scope.prevCurve = match.Un8h;
                        usedCandidates.Add(match);
                    } else {
                        Rrb8 source = FHt.jHD.First<Rrb8>((IEnumerable<Rrb8>)allCrossings, new kHp.VHP<Rrb8, bool>(scope.nwc.nwb));
                        scope.prevCurve = source.Un8h;
                    }
                    // The partner's bn8o is kept equal to this record's Un8h, the same mirroring
                    // RnCE keeps.
                    crossing.Un8h = scope.prevCurve;
                    crossing.Ln8A.bn8o = scope.prevCurve;
                    // same collects every crossing that passes nwd. When it contains neither this
                    // record nor its partner, all of those records are queued for removal,
                    // together with the records nxq maps them to.
                    List<Rrb8> same = FHt.jHD.c2ed<Rrb8>(FHt.jHD.G2Em<Rrb8>(crossings, new kHp.VHP<Rrb8, bool>(scope.nwd)));
                    if (!same.Contains(crossing) && !same.Contains(crossing.Ln8A)) {
                        duplicates.AddRange(same);
                        duplicates.AddRange(FHt.jHD.Select<Rrb8, Rrb8>((IEnumerable<Rrb8>)same, new kHp.VHP<Rrb8, Rrb8>(Rrb8.bro.nwf.nxq)));
                    }
                }
            }
            foreach (Rrb8 used in FHt.jHD.G2Em<Rrb8>(usedCandidates, new kHp.VHP<Rrb8, bool>(candidates.Contains))) {
                candidates.Remove(used);
            }
            foreach (Rrb8 duplicate in FHt.jHD.G2Em<Rrb8>(duplicates, new kHp.VHP<Rrb8, bool>(crossings.Contains))) {
                crossings.Remove(duplicate);
            }
            usedCandidates = new List<Rrb8>();
            foreach (Rrb8 crossing in crossings) {
                // Mirror of the first pass for the curve end. Example: Vn8m = 0.95 with ln8K equal
                // to mn8Q.UcOj qualifies even though it is not within 1e-05 of one.
                if (global::MathUtilities.MathExtensions.IsOne(crossing.Vn8m, 1e-05) || crossing.ln8K == crossing.mn8Q.UcOj && crossing.Vn8m > 0.9) {
                    Rrb8.brn scope = new Rrb8.brn();
                    scope.nextCurve = crossing.mn8Q.UcG8();
                    crossing.RnCE(scope.nextCurve);
                    // Candidates passing nwe are consumed, because this crossing now starts the
                    // next curve.
                    usedCandidates.AddRange(FHt.jHD.c2ed<Rrb8>(FHt.jHD.G2Em<Rrb8>(candidates, new kHp.VHP<Rrb8, bool>(scope.nwe))));
                }
            }
            foreach (Rrb8 used in FHt.jHD.G2Em<Rrb8>(usedCandidates, new kHp.VHP<Rrb8, bool>(candidates.Contains))) {
                candidates.Remove(used);
            }
        }
        /// <summary>
        /// Moves the record from its current curve to nextCurve at parameter 0, and records the old
        /// curve as Un8h. Each change is copied onto the partner Ln8A's mirror fields (bn8o, vn8L,
        /// xn8U, Qn8T), so that both views keep describing the same point.
        /// </summary>
        private void RnCE(vrx0.CrxQ nextCurve) {
            Un8h = mn8Q;
            Ln8A.bn8o = mn8Q;
            mn8Q = nextCurve;
            Ln8A.vn8L = nextCurve;
            Vn8m = 0d;
            Ln8A.xn8U = 0d;
            zn8f = true;
            Ln8A.Qn8T = true;
        }
        /// <summary>
        /// Each intersection pair yields two records. In each record mn8Q/Vn8m are its own curve
        /// and parameter, and vn8L/xn8U are the other curve's. Both records take ln8K from pair[0].
        /// They point at each other through Ln8A. Only the first record gets pn8k set; the second
        /// goes through En0N instead.
        /// </summary>
        private static void gnCe(List<Trxu.xrx6[]> intersections, List<Rrb8> crossings) {
            foreach (Trxu.xrx6[] pair in intersections) {
                Rrb8 first = new Rrb8();
                first.ln8K = pair[0].pcOJ;
                first.mn8Q = pair[0].FcO5;
                first.vn8L = pair[1].FcO5;
                first.Vn8m = pair[0].YcOy;
                first.xn8U = pair[1].YcOy;
                first.qn8d = true;
                first.zn8f = false;
                first.Qn8T = false;
                Rrb8 second = new Rrb8();
                second.ln8K = pair[0].pcOJ;
                second.mn8Q = pair[1].FcO5;
                second.vn8L = pair[0].FcO5;
                second.Vn8m = pair[1].YcOy;
                second.xn8U = pair[0].YcOy;
                second.qn8d = true;
                second.zn8f = false;
                second.Qn8T = false;
                first.Ln8A = second;
                second.Ln8A = first;
                first.pn8k = true;
                second.En0N();
                crossings.Add(first);
                crossings.Add(second);
            }
        }
        /// <summary>
        /// first and second must be prbq arrays, because the returned index pairs are used to index
        /// them: First indexes first, Second indexes second. Candidate pairs come from rc3T over
        /// the segment lists and from verticals whose First values agree within 1e-05. Only pairs
        /// whose XFQV bounds pass bc7g are returned.
        /// </summary>
        internal static IEnumerable<ValueTypes.ValuePair<int, int>> InC1<prbq>(object first, object second) where prbq : vrx0.CrxQ {
            List<ValueTypes.ValuePair<double, int>> firstVerticals;
            List<arSO.KrS5<prbq>.HrvH> firstSegments = arSO.KrS5<prbq>.lc3Z(first, false, out firstVerticals);
            List<ValueTypes.ValuePair<double, int>> secondVerticals;
            List<arSO.KrS5<prbq>.HrvH> secondSegments = arSO.KrS5<prbq>.lc3Z(second, true, out secondVerticals);
            List<ValueTypes.ValuePair<int, int>> pairs = arSO.KrS5<prbq>.rc3T(firstSegments, secondSegments);
            foreach (ValueTypes.ValuePair<double, int> vertical3 in firstVerticals) {
                foreach (ValueTypes.ValuePair<double, int> vertical4 in secondVerticals) {
                    Rrb8.brp<prbq> scope = new Rrb8.brp<prbq>();
                    scope.vertical3 = vertical3;
                    scope.vertical4 = vertical4;
                    // A vertical match is added unless an existing pair already passes nyw, which
                    // sees both verticals. This keeps the same index pair from being listed twice.
                    if (global::MathUtilities.MathExtensions.IsClose(vertical3.First, vertical4.First, 1e-05) && !FHt.jHD.b2eI<ValueTypes.ValuePair<int, int>>(pairs, new kHp.VHP<ValueTypes.ValuePair<int, int>, bool>(scope.nyw))) {
                        pairs.Add(new ValueTypes.ValuePair<int, int>(vertical3.Second, vertical4.Second));
                    }
                }
            }
            List<ValueTypes.ValuePair<int, int>> overlapping = new List<ValueTypes.ValuePair<int, int>>();
            foreach (ValueTypes.ValuePair<int, int> pair in pairs) {
                DrxM.prxs firstBounds = ((vrx0.CrxQ)((prbq[])first)[pair.First]).XFQV();
                DrxM.prxs secondBounds = ((vrx0.CrxQ)((prbq[])second)[pair.Second]).XFQV();
                if (firstBounds.bc7g(secondBounds)) {
                    overlapping.Add(pair);
                }
            }
            return overlapping;
        }
        /// <summary>
        /// Looks at pairs whose two hits both lie within 0.1 of a curve end (parameter below 0.1 or
        /// above 0.9) and whose chosen endpoints are within tolerance by pnXl. Matching pairs are
        /// removed. Pairs with a hit between 0.1 and 0.9 are never touched. Returns true if
        /// anything was removed.
        /// </summary>
        internal static bool vnCu(List<Trxu.xrx6[]> intersections, double tolerance) {
            List<Trxu.xrx6[]> touching = new List<Trxu.xrx6[]>();
            bool removed = false;
            foreach (Trxu.xrx6[] pair in intersections) {
                bool firstAtStart = pair[0].YcOy < 0.1;
                bool firstAtEnd = pair[0].YcOy > 0.9;
                bool secondAtStart = pair[1].YcOy < 0.1;
                bool secondAtEnd = pair[1].YcOy > 0.9;
                irxv.srxh firstPoint = firstAtStart ? pair[0].FcO5.ucO7 : pair[0].FcO5.UcOj;
                irxv.srxh secondPoint = secondAtStart ? pair[1].FcO5.ucO7 : pair[1].FcO5.UcOj;
                if (lrVk.hrVA.pnXl(firstPoint, secondPoint, tolerance) && (firstAtStart | firstAtEnd) && (secondAtStart | secondAtEnd)) {
                    irxv.srxh firstTangent = pair[0].FcO5.lFQ6(pair[0].YcOy);
                    irxv.srxh firstEndTangent = pair[0].FcO5.lFQ6(firstAtStart ? 0d : 1d);
                    irxv.srxh secondTangent = pair[1].FcO5.lFQ6(pair[1].YcOy);
                    irxv.srxh secondEndTangent = pair[1].FcO5.lFQ6(secondAtStart ? 0d : 1d);
                    // The ^ product is taken once with tangents at the hit parameters and once
                    // with tangents at the exact ends (0 or 1).
                    double cross = firstTangent ^ secondTangent;
                    double endCross = firstEndTangent ^ secondEndTangent;
                    // This is true when the two products agree in sign. Example: cross = 0.5 and
                    // endCross = 0.2 gives true ^ false, so the pair is removed. With endCross =
                    // -0.2 it gives true ^ true = false, and the ratio test below decides.
                    if ((cross >= 0d) ^ (endCross <= 0d)) {
                        touching.Add(pair);
                        removed = true;
                    } else {
                        // The squared product is divided by the product of the two Vcji values.
                        // The pair is also removed when both ratios, at the hit and at the ends,
                        // fall below 0.001.
                        double sine = cross * cross / (firstTangent.Vcji() * secondTangent.Vcji());
                        double endSine = endCross * endCross / (firstEndTangent.Vcji() * secondEndTangent.Vcji());
                        if (sine < 0.001 && endSine < 0.001) {
                            touching.Add(pair);
                            removed = true;
                        }
                    }
                }
            }
            foreach (Trxu.xrx6[] pair in touching) {
                intersections.Remove(pair);
            }
            return removed;
        }
        internal static void HnCl(IEnumerable<Rrb8> crossings) {
            foreach (Rrb8 crossing in crossings) {
                foreach (ExitDirection direction in crossing.cn8x.Keys) {
                }
            }
        }
        /// <summary>
        /// With fewer than two contours nothing can nest, so the input is returned unchanged. Note
        /// that anCi replaces contours with its sorted order, so the result follows that order, not
        /// the caller's.
        /// </summary>
        internal static List<List<FrbG>> XnCR<FrbG>(List<List<FrbG>> contours) where FrbG : vrx0.CrxQ {
            if (contours.Count < 2) {
                return contours;
            }
            List<DrxM.prxs> bounds;
            int[] parents = anCi<FrbG>(ref contours, out bounds);
            bool[] clockwise = new bool[contours.Count];
            for (int index = 0; index < clockwise.Length; index++) {
                List<FrbG> contour = contours[index];
                List<List<FrbG>> single = new List<List<FrbG>>();
                single.Add(contour);
                int left, right;
                // The probe is the contour's first segment at parameter 0.5, tested against a KrS5
                // built from that contour alone. A minimum of -1 marks it clockwise. Otherwise a
                // maximum of 1 marks it not clockwise. Any other result leaves the default false.
                new arSO.KrS5<FrbG>(single, 0.5).sc3w(contour[0], 0.5, out left, out right);
                if (Math.Min(left, right) == -1) {
                    clockwise[index] = true;
                } else if (Math.Max(left, right) == 1) {
                    clockwise[index] = false;
                }
            }
            List<List<FrbG>> result = new List<List<FrbG>>();
            bool[] reversed = new bool[contours.Count];
            for (int index = 0; index < parents.Length; index++) {
                reversed[index] = false;
                int parent = parents[index];
                if (parent != index) {
                    // parents[index] is always an earlier index or the index itself, so
                    // reversed[parent] is already set. Roots are never reversed. Example: a
                    // clockwise root with a clockwise child gives true ^ false, so the child is
                    // reversed. A clockwise grandchild under that reversed child gives true ^
                    // true, so it is kept.
                    reversed[index] = (clockwise[index] == clockwise[parent]) ^ reversed[parent];
                }
                result.Add(reversed[index] ? GrxU.urxJ.EcOc<FrbG>(contours[index]) : contours[index]);
            }
            return result;
        }
        /// <summary>
        /// Reorders contours in place through ref and returns the matching bounds through out. The
        /// returned array gives each contour's parent index in the new order.
        /// </summary>
        public static int[] anCi<Vrb3>(ref List<List<Vrb3>> contours, out List<DrxM.prxs> bounds) where Vrb3 : vrx0.CrxQ {
            List<DrxM.prxs> contourBounds = FHt.jHD.c2ed<DrxM.prxs>(FHt.jHD.Select<List<Vrb3>, DrxM.prxs>((IEnumerable<List<Vrb3>>)contours, new kHp.VHP<List<Vrb3>, DrxM.prxs>(rnCp<Vrb3>)));
            int[] depth = new int[contourBounds.Count];
            // For every pair in which one contour's bounds pass Tc7I against the other's, the two
            // depth counters move by one in opposite directions. These counters feed the sort key
            // nzd.
            for (int inner = 1; inner < contourBounds.Count; inner++) {
                for (int outer = 0; outer < inner; outer++) {
                    if (contourBounds[inner].Tc7I(contourBounds[outer])) {
                        depth[inner]--;
                        depth[outer]++;
                    } else if (contourBounds[outer].Tc7I(contourBounds[inner])) {
                        depth[inner]++;
                        depth[outer]--;
                    }
                }
            }
            List<Tuple<List<Vrb3>, DrxM.prxs, int>> entries = new List<Tuple<List<Vrb3>, DrxM.prxs, int>>();
            for (int index = 0; index < contourBounds.Count; index++) {
                entries.Add(new Tuple<List<Vrb3>, DrxM.prxs, int>(contours[index], contourBounds[index], depth[index]));
            }
            entries = FHt.jHD.c2ed<Tuple<List<Vrb3>, DrxM.prxs, int>>(FHt.jHD.u2Et<Tuple<List<Vrb3>, DrxM.prxs, int>, int>(entries, new kHp.VHP<Tuple<List<Vrb3>, DrxM.prxs, int>, int>(Rrb8.brq<Vrb3>.nyx.nzd)));
            bounds = FHt.jHD.c2ed<DrxM.prxs>(FHt.jHD.Select<Tuple<List<Vrb3>, DrxM.prxs, int>, DrxM.prxs>((IEnumerable<Tuple<List<Vrb3>, DrxM.prxs, int>>)entries, new kHp.VHP<Tuple<List<Vrb3>, DrxM.prxs, int>, DrxM.prxs>(Rrb8.brq<Vrb3>.nyx.nze)));
            contours = FHt.jHD.c2ed<List<Vrb3>>(FHt.jHD.Select<Tuple<List<Vrb3>, DrxM.prxs, int>, List<Vrb3>>((IEnumerable<Tuple<List<Vrb3>, DrxM.prxs, int>>)entries, new kHp.VHP<Tuple<List<Vrb3>, DrxM.prxs, int>, List<Vrb3>>(Rrb8.brq<Vrb3>.nyx.nzf)));
            drnJ.trno.wcEC<Vrb3>(ref contours);
            arSO.KrS5<Vrb3> allContours = new arSO.KrS5<Vrb3>(contours, 0.5);
            int[] windings = new int[contours.Count];
            for (int index = 0; index < contours.Count; index++) {
                List<Vrb3> contour = contours[index];
                List<List<Vrb3>> single = new List<List<Vrb3>>();
                single.Add(contour);
                arSO.KrS5<Vrb3> ownContour = new arSO.KrS5<Vrb3>(single, 0.5);
                // The probe is the first segment passing nzg, or else the first segment. The
                // contour must therefore be non-empty.
                IEnumerable<Vrb3> candidates = FHt.jHD.G2Em<Vrb3>(contour, new kHp.VHP<Vrb3, bool>(Rrb8.brq<Vrb3>.nyx.nzg));
                Vrb3 probe = FHt.jHD.F2en<Vrb3>(candidates) ? FHt.jHD.First<Vrb3>(candidates) : FHt.jHD.First<Vrb3>((IEnumerable<Vrb3>)contour);
                int allLeft, allRight, ownLeft, ownRight;
                allContours.sc3w(probe, 0.5, out allLeft, out allRight);
                ownContour.sc3w(probe, 0.5, out ownLeft, out ownRight);
                // Subtracting the contour's own left count leaves only what the other contours
                // contribute at the probe.
                windings[index] = allLeft - ownLeft;
            }
            int[] parents = new int[contours.Count];
            for (int index = 0; index < parents.Length; index++) {
                parents[index] = index;
                // The parent is the nearest earlier contour whose bounds pass Tc7I against this
                // one and whose winding differs. Example: windings [0, 1, 1] with nested bounds
                // give contour 2 parent 0, because contour 1 has the same winding and is skipped.
                // If no earlier contour qualifies, the contour is its own parent.
                for (int previous = index - 1; previous >= 0; previous--) {
                    if (bounds[previous].Tc7I(bounds[index]) && windings[index] != windings[previous]) {
                        parents[index] = previous;
                        break;
                    }
                }
            }
            return parents;
        }
        /// <summary>
        /// Only the start point (ucO7) of the contour's first segment is tested against shapes, so
        /// the result is either ThisIsInside or None.
        /// </summary>
        private static VectorShapeRelation HnC3<Qrbd>(IEnumerable<Qrbd> contour, List<List<Qrbd>> shapes) where Qrbd : vrx0.CrxQ {
            if (!vrSc.FrSL.zc3J<Qrbd>(FHt.jHD.First<Qrbd>(contour).ucO7, shapes)) {
                return VectorShapeRelation.None;
            }
            return VectorShapeRelation.ThisIsInside;
        }
        /// <summary>
        /// Marks the exit direction as used and returns the neighbour in that direction. Unless
        /// oneWay is set, the neighbour's matching direction Mn8w[direction] is also marked,
        /// provided the neighbour has that key. This keeps the same link from being walked back.
        /// </summary>
        internal Rrb8 XnCF(ExitDirection direction, bool oneWay) {
            Pn86[direction] = true;
            Rrb8 next = cn8x[direction];
            if (!oneWay && FHt.jHD.D21i<ExitDirection>(next.cn8x.Keys, Mn8w[direction])) {
                next.Pn86[Mn8w[direction]] = true;
            }
            return next;
        }
        /// <summary>
        /// When F2en is false for the input, or for the computed outline, the original contours are
        /// returned. This way an empty outline never replaces the input.
        /// </summary>
        public static List<List<trbf>> hnCS<trbf>(List<List<trbf>> contours, bool merge) where trbf : LrK2.ErKC {
            if (!FHt.jHD.F2en<List<trbf>>(contours)) {
                return contours;
            }
            List<List<trbf>> outline = Outline<trbf>(dnCr<trbf>(contours, double.NaN), merge);
            if (!FHt.jHD.F2en<List<trbf>>(outline)) {
                return contours;
            }
            return outline;
        }
        public static List<List<GrxU.urxJ>> anC5(List<List<GrxU.urxJ>> contours) {
            if (!FHt.jHD.F2en<List<GrxU.urxJ>>(contours)) {
                return contours;
            }
            List<List<GrxU.urxJ>> outline = Outline<GrxU.urxJ>(dnCr<GrxU.urxJ>(contours, double.NaN), false);
            if (!FHt.jHD.F2en<List<GrxU.urxJ>>(outline)) {
                return contours;
            }
            return outline;
        }
        public static List<List<prKE.frKT>> HnCy(List<List<LrK2.ErKC>> shape) {
            List<List<LrK2.ErKC>> outline = Outline(shape);
            return FHt.jHD.c2ed<List<prKE.frKT>>(FHt.jHD.Select<List<LrK2.ErKC>, List<prKE.frKT>>((IEnumerable<List<LrK2.ErKC>>)outline, new kHp.VHP<List<LrK2.ErKC>, List<prKE.frKT>>(Rrb8.bro.nwf.nxr)));
        }
        /// <summary>
        /// Contours for which YcE1 holds skip processing and are appended unchanged after the
        /// outlined result.
        /// </summary>
        public static List<List<LrK2.ErKC>> Outline(List<List<LrK2.ErKC>> shape) {
            List<List<LrK2.ErKC>> skipped = new List<List<LrK2.ErKC>>();
            List<List<LrK2.ErKC>> contours = new List<List<LrK2.ErKC>>();
            foreach (List<LrK2.ErKC> contour in shape) {
                if (drnJ.trno.YcE1<LrK2.ErKC>(contour)) {
                    skipped.Add(contour);
                } else {
                    contours.Add(contour);
                }
            }
            foreach (List<LrK2.ErKC> contour in contours) {
                // These segment fields are set on the caller's own segment objects. QnDq and AnDg
                // take a copy of the current endpoints before conversion.
                foreach (LrK2.ErKC segment in FHt.jHD.G2Em<LrK2.ErKC>(contour, new kHp.VHP<LrK2.ErKC, bool>(Rrb8.bro.nwf.nxs))) {
                    segment.KnDi = true;
                    segment.QnDq = segment.ucO7;
                    segment.AnDg = segment.UcOj;
                    segment.FcOg = true;
                }
            }
            List<List<QrKw.vrKW>> converted = knC9(contours);
            drnJ.trno.wcEC<QrKw.vrKW>(ref converted);
            drnJ.trno.icEt<QrKw.vrKW>(converted);
            // The converted contours pass through wcEC and icEt, and the generic Outline is then
            // called with merge set to true.
            List<List<LrK2.ErKC>> result = Outline<LrK2.ErKC>(dnCr<QrKw.vrKW>(converted, double.NaN), true);
            result.AddRange(skipped);
            return result;
        }
    }
}
