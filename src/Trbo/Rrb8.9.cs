/*
 * Combines and intersects shapes that carry an outer curve list (yIOu), hole curve lists (EIOl)
 * and bounds (yIOR), and picks exit directions for an Rrb8 node. Nn8r and jn8j first normalize
 * both curve sets with wcEC and icEt. They then ask NnCv how the raw outlines relate: None keeps
 * both inputs, the two containment cases keep one side, and any other relation goes through VnC0
 * with KrS5 polygons built with 0.5 and the index pairs NnCv returned. Intersection converts frKT
 * lists to ErKC curves and splits them into parts, then hands them to qn8O, which cuts pairs of
 * parts with On82 and uses Xn8g to sort holes into the resulting outlines. Jn87 narrows candidate
 * directions in stages through predicates on a bsw state object.
 */
namespace Trbo
{
    using arSO;
    using Quaratia.Platform.Drawing;
    using DrxM;
    using Kdn;
    using kHp;
    using LrK2;
    using prKE;
    using System;
    using System.Collections.Generic;

    public partial class Rrb8
    {
        /// <summary>
        /// Returns one combined Nrvm when the result forms a single outline, and otherwise both
        /// inputs unchanged. Both arguments must be Nrvm, or the casts throw InvalidCastException.
        /// WIO1 runs on each shape before its yIOu is read.
        /// </summary>
        private static List<Nrvm> Nn8r(object first, object second)
        {
            var firstShape = (Nrvm)first;
            var secondShape = (Nrvm)second;
            firstShape.WIO1();
            secondShape.WIO1();
            var firstCurves = new List<List<ErKC>> { firstShape.yIOu };
            var secondCurves = new List<List<ErKC>> { secondShape.yIOu };
            // wcEC takes the list by ref, so it may replace firstCurves, and icEt then works on
            // whatever list wcEC leaves behind.
            drnJ.trno.wcEC(ref firstCurves);
            drnJ.trno.icEt(firstCurves);
            drnJ.trno.wcEC(ref secondCurves);
            drnJ.trno.icEt(secondCurves);

            List<List<ErKC>> merged;
            // NnCv compares the raw outlines rather than the normalized copies, and its index
            // pairs are used only in the default branch.
            var vectorShapeRelation = NnCv(firstShape.yIOu, secondShape.yIOu, out List<ValueTypes.ValuePair<int, int>> intersections);
            switch (vectorShapeRelation)
            {
                case VectorShapeRelation.None:
                    return new List<Nrvm>
                    {
                        (Nrvm) first,
                        (Nrvm) second
                    };

                // ThisIsInside keeps the second shape's normalized curves and ThisIsOutside keeps
                // the first's; neither case reads the intersection pairs.
                case VectorShapeRelation.ThisIsInside: merged = secondCurves; break;
                case VectorShapeRelation.ThisIsOutside: merged = firstCurves; break;
                default:
                    var firstPoly = new KrS5<ErKC>(firstCurves, 0.5);
                    var secondPoly = new KrS5<ErKC>(secondCurves, 0.5);
                    // The polygons are built from the normalized curves, while B2eT is applied to
                    // the raw outlines; both are passed to VnC0 together with the pairs.
                    merged = FHt.jHD.c2ed(VnC0(FHt.jHD.B2eT<List<ErKC>>(firstShape.yIOu), FHt.jHD.B2eT<List<ErKC>>(secondShape.yIOu), firstPoly, secondPoly, intersections));
                    break;
            }

            var holes = new List<List<ErKC>>();
            // Bounds come from both inputs' yIOR and are worked out before the code knows whether
            // the merge succeeds; they go unused when both originals are returned.
            var bounds = lrVk.hrVA.YnXc(firstShape.yIOR, secondShape.yIOR, true);
            var isSingle = false;
            // Several curves are regrouped by VnCD, and only a single resulting part counts as one
            // shape; its outline and holes then replace merged and holes. With two or more parts
            // isSingle stays false, and an empty merged list also leads to the originals being
            // returned.
            if (merged.Count > 1)
            {
                var parts = VnCD(merged);
                if (parts.Count == 1)
                {
                    merged = new List<List<ErKC>> { parts[0].yIOu };
                    holes = parts[0].EIOl;
                    isSingle = true;
                }
            }
            else if (merged.Count == 1)
            {
                isSingle = true;
            }
            if (isSingle)
            {
                // Each hole of the first shape adds what hn8R returns for it against the second
                // outline; a null result adds nothing.
                foreach (var firstHole in firstShape.EIOl)
                {
                    var remainder = hn8R(firstHole, secondShape.yIOu);
                    if (remainder != null)
                    {
                        holes.AddRange(remainder);
                    }
                }

                // Second-shape holes are tested against the first outline in the same way, and
                // then every pairing with a first-shape hole goes through zn8Y: with 2 second
                // holes and 3 first holes, zn8Y runs 6 times.
                foreach (var secondHole in secondShape.EIOl)
                {
                    var remainder = hn8R(secondHole, firstShape.yIOu);
                    if (remainder != null)
                    {
                        holes.AddRange(remainder);
                    }

                    foreach (var firstHole in firstShape.EIOl)
                    {
                        var common = zn8Y(secondHole, firstHole);
                        if (common != null)
                        {
                            holes.AddRange(common);
                        }
                    }
                }

                return new List<Nrvm>
                {
                    new Nrvm
                    {
                        // Only the first curve list in merged becomes the outline; on the VnCD
                        // path merged was rebuilt with exactly one entry.
                        yIOu = FHt.jHD.First(merged),
                        EIOl = holes,
                        yIOR = bounds
                    }
                };
            }
            return new List<Nrvm>
            {
                (Nrvm) first,
                (Nrvm) second
            };
        }

        /// <summary>
        /// Same classification as Nn8r, but on bare curve lists without holes or bounds. The
        /// containment cases return the normalized copies, while None returns the two original
        /// lists.
        /// </summary>
        private static IEnumerable<List<ErKC>> jn8j(List<ErKC> first, List<ErKC> second)
        {
            var firstCurves = new List<List<ErKC>> { first };
            var secondCurves = new List<List<ErKC>> { second };
            drnJ.trno.wcEC(ref firstCurves);
            drnJ.trno.icEt(firstCurves);
            drnJ.trno.wcEC(ref secondCurves);
            drnJ.trno.icEt(secondCurves);
            var vectorShapeRelation = NnCv(first, second, out List<ValueTypes.ValuePair<int, int>> intersections);
            switch (vectorShapeRelation)
            {
                case VectorShapeRelation.ThisIsInside: return secondCurves;
                case VectorShapeRelation.ThisIsOutside: return firstCurves;

                case VectorShapeRelation.None:
                    return new List<List<ErKC>>
                    {
                        first,
                        second
                    };
            }

            var poly = new KrS5<ErKC>(firstCurves, 0.5);
            var poly2 = new KrS5<ErKC>(secondCurves, 0.5);

            return VnC0(FHt.jHD.B2eT<List<ErKC>>(first), FHt.jHD.B2eT<List<ErKC>>(second), poly, poly2, intersections);
        }

        /// <summary>
        /// Picks an exit direction for node given the previous one. When qn8d is false,
        /// lastDecision is kept unless Pn86 is true for it, and in that case Null is returned. The
        /// bsw object carries node, lastDecision and taboo for its odo to odv predicates.
        /// </summary>
        private static ExitDirection Jn87(object node, ExitDirection lastDecision, bool lastOrientation)
        {
            var state = new bsw();
            state.node = (Rrb8)node;
            state.lastDecision = lastDecision;
            state.lastOrientation = lastOrientation;
            if (!state.node.qn8d)
            {
                if (!state.node.Pn86[state.lastDecision])
                {
                    return state.lastDecision;
                }
                state.lastDecision = ExitDirection.Null;
                return state.lastDecision;
            }

            // taboo is set from Mn8w for lastDecision before any predicate delegate is created.
            state.taboo = Mn8w[state.lastDecision];
            // mn8M goes through G2Em with odo to give allowed, and allowed goes through odp to
            // give preferred; a single preferred direction is returned at once.
            var allowed = FHt.jHD.c2ed(FHt.jHD.G2Em(mn8M, new VHP<ExitDirection, bool>(state.odo)));
            var preferred = FHt.jHD.c2ed(FHt.jHD.G2Em(allowed, new VHP<ExitDirection, bool>(state.odp)));
            if (FHt.jHD.Count(preferred) == 1)
            {
                return FHt.jHD.First(preferred);
            }

            // With several preferred directions, odr tries to narrow them: a lone survivor wins,
            // and an empty result leaves preferred unchanged. odt then gives best, whose first
            // entry is returned when it has exactly one entry or when lastDecision is Null.
            if (FHt.jHD.F2en(preferred))
            {
                var narrowed = FHt.jHD.c2ed(FHt.jHD.G2Em(preferred, new VHP<ExitDirection, bool>(state.odr)));
                if (FHt.jHD.Count(narrowed) == 1)
                {
                    return FHt.jHD.First(narrowed);
                }
                if (FHt.jHD.F2en(narrowed))
                {
                    preferred = narrowed;
                }

                var best = FHt.jHD.c2ed(FHt.jHD.G2Em(preferred, new VHP<ExitDirection, bool>(state.odt)));
                if (best.Count == 1 || state.lastDecision == ExitDirection.Null)
                {
                    return best[0];
                }

                // If best is empty the search continues on preferred; odu gets one more chance to
                // single out a direction before the first remaining one is taken.
                var remaining = FHt.jHD.F2en(best) ? best : preferred;
                var chosen = FHt.jHD.c2ed(FHt.jHD.G2Em(remaining, new VHP<ExitDirection, bool>(state.odu)));
                if (FHt.jHD.Count(chosen) == 1)
                {
                    return chosen[0];
                }
                return FHt.jHD.First(remaining);
            }

            // With no preferred direction, the previous direction is kept when Pn86 is false for
            // it and Dn8s marks it Parallel.
            if (state.lastDecision != ExitDirection.Null
                && !state.node.Pn86[state.lastDecision]
                && state.node.Dn8s[state.lastDecision] == RelativeOrientation.Parallel)
            {
                return state.lastDecision;
            }

            // Last resort: the first allowed direction that passes odv, or Null when the filtered
            // list is empty.
            var fallback = FHt.jHD.c2ed(FHt.jHD.G2Em(allowed, new VHP<ExitDirection, bool>(state.odv)));
            if (!FHt.jHD.F2en(fallback))
            {
                return ExitDirection.Null;
            }
            return FHt.jHD.First(fallback);
        }

        /// <summary>
        /// True when the node's Kn84 entry for direction is nonzero; node must be an Rrb8.
        /// </summary>
        private static bool Nn8G(object node, ExitDirection direction)
        {
            return ((Rrb8)node).Kn84[direction] != 0;
        }

        /// <summary>
        /// When F2en is false for shape1, shape1 itself is returned before shape2 is checked.
        /// Otherwise both shapes pass through Kcer, Hn8u and KnCb, are cut by qn8O, and are mapped
        /// back to frKT lists with xceG.
        /// </summary>
        public static List<List<frKT>> Intersection(List<List<frKT>> shape1, List<List<frKT>> shape2)
        {
            if (!FHt.jHD.F2en(shape1))
            {
                return shape1;
            }

            if (!FHt.jHD.F2en(shape2))
            {
                return shape2;
            }

            Hn8u(drnJ.trno.Kcer(shape1), out List<List<ErKC>> curves1);
            Hn8u(drnJ.trno.Kcer(shape2), out List<List<ErKC>> curves2);

            return FHt.jHD.c2ed(FHt.jHD.Select(qn8O(FHt.jHD.c2ed(KnCb(curves1)), FHt.jHD.c2ed(KnCb(curves2))), new VHP<List<ErKC>, List<frKT>>(drnJ.trno.xceG<ErKC>)));
        }

        /// <summary>
        /// bsx holds the part lists for the odw and odx predicates. decompose2Copy is set before
        /// the first filter, and decompose1Copy only after firstParts has been pruned, so odx sees
        /// the pruned first list.
        /// </summary>
        private static IEnumerable<List<ErKC>> qn8O(List<List<ErKC>> first, List<List<ErKC>> second)
        {
            var state = new bsx();
            var firstParts = VnCD(first);
            var secondParts = VnCD(second);
            state.decompose2Copy = secondParts;
            // The loop runs over the c2ed result instead of firstParts, so Remove does not change
            // the sequence being enumerated.
            foreach (var part in FHt.jHD.c2ed(FHt.jHD.G2Em(firstParts, new VHP<Nrvm, bool>(state.odw))))
            {
                firstParts.Remove(part);
            }

            state.decompose1Copy = firstParts;
            foreach (var part in FHt.jHD.c2ed(FHt.jHD.G2Em(secondParts, new VHP<Nrvm, bool>(state.odx))))
            {
                secondParts.Remove(part);
            }

            // Second parts are sorted with the srvd comparer, which sets the order in which
            // results are collected. Every remaining first part is cut against every second part,
            // so 2 first parts and 3 second parts make 6 On82 calls.
            secondParts.Sort(new Nrvm.srvd());
            var results = new List<Nrvm>();
            foreach (var secondPart in secondParts)
            {
                foreach (var firstPart in firstParts)
                {
                    firstPart.WIO1();
                    secondPart.WIO1();
                    var pieces = On82(firstPart, secondPart.yIOu);
                    // The second part's holes are mapped through nyp and normalized with icEt
                    // before Xn8I applies them to the pieces; anC8 processes the full result list
                    // at the end.
                    var holes = FHt.jHD.c2ed(FHt.jHD.Select(secondPart.EIOl, new VHP<List<ErKC>, List<ErKC>>(bro.nwf.nyp)));
                    drnJ.trno.icEt(holes);
                    results.AddRange(Xn8I(FHt.jHD.c2ed(pieces), holes));
                }
            }

            return anC8(results);
        }

        /// <summary>
        /// Cuts the part's outline against outline with zn8Y, normalizes the curves, then lets Xn8g
        /// distribute the part's own holes over them.
        /// </summary>
        private static IEnumerable<Nrvm> On82(object shape, List<ErKC> outline)
        {
            var part = (Nrvm)shape;
            part.WIO1();
            var curves = FHt.jHD.c2ed(zn8Y(part.yIOu, outline));
            drnJ.trno.wcEC(ref curves);
            drnJ.trno.icEt(curves);
            return Xn8g(curves, part.EIOl);
        }

        /// <summary>
        /// Holes are handled one at a time, and each hole can replace outlines before the next hole
        /// is seen. kept is indexed like outlines, and a null entry marks an outline not carried
        /// over for this hole.
        /// </summary>
        private static List<Nrvm> Xn8g(List<List<ErKC>> outlines, List<List<ErKC>> holes)
        {
            drnJ.trno.wcEC(ref outlines);
            drnJ.trno.wcEC(ref holes);
            var bounds = FHt.jHD.c2ed(FHt.jHD.Select(outlines, new VHP<List<ErKC>, prxs>(rnCp<ErKC>)));
            var containedHoles = new List<ValueTypes.ValuePair<List<ErKC>, prxs>>();
            foreach (var hole in holes)
            {
                var kept = new List<ErKC>[outlines.Count];
                var holeBounds = rnCp<ErKC>(hole);
                var cutOutlines = new List<List<ErKC>>();
                for (var i = 0; i < outlines.Count; i++)
                {
                    var outline = outlines[i];
                    var vectorShapeRelation = NnCv(hole, outline, out _);
                    // ThisIsOutside and the cutting case leave a null entry, and None keeps the
                    // outline. ThisIsInside keeps the outline, records the hole with its bounds
                    // for later assignment, and stops scanning outlines for this hole.
                    if (vectorShapeRelation == VectorShapeRelation.ThisIsOutside)
                    {
                        kept[i] = null;
                    }
                    else if (vectorShapeRelation == VectorShapeRelation.ThisIsInside)
                    {
                        kept[i] = outline;
                        containedHoles.Add(new ValueTypes.ValuePair<List<ErKC>, prxs>(hole, holeBounds));
                        break;
                    }
                    else if (vectorShapeRelation == VectorShapeRelation.None)
                    {
                        kept[i] = outline;
                    }
                    else
                    {
                        // The pieces hn8R returns are appended after the outlines kept from this
                        // pass.
                        var pieces = hn8R(outline, hole);
                        kept[i] = null;
                        cutOutlines.AddRange(pieces);
                    }
                }
                // bounds is recomputed after every hole so that it stays aligned by index with
                // outlines.
                outlines = FHt.jHD.c2ed(FHt.jHD.G2Em(kept, new VHP<List<ErKC>, bool>(bro.nwf.nyr)));
                outlines.AddRange(cutOutlines);
                bounds = FHt.jHD.c2ed(FHt.jHD.Select(outlines, new VHP<List<ErKC>, prxs>(rnCp<ErKC>)));
                drnJ.trno.wcEC(ref outlines);
                drnJ.trno.icEt(outlines);
            }
            var result = new List<Nrvm>();
            // Each outline collects the recorded holes whose bounds pass Tc7I against its own
            // bounds, and RemoveAll with oea runs on the recorded holes before the next outline is
            // checked.
            for (var i = 0; i < outlines.Count; i++)
            {
                var state = new bta();
                state.selected = new List<List<ErKC>>();
                foreach (var entry in containedHoles)
                {
                    var rect = bounds[i];
                    if (rect.Tc7I(entry.Second))
                    {
                        state.selected.Add(entry.First);
                    }
                }
                containedHoles.RemoveAll(new Predicate<ValueTypes.ValuePair<List<ErKC>, prxs>>(state.oea));
                var value = new Nrvm
                {
                    yIOR = bounds[i],
                    yIOu = outlines[i],
                    EIOl = state.selected
                };
                result.Add(value);
            }
            return result;
        }

        /// <summary>
        /// en8F fills the intersecting paths of each set along with index pairs. oeb and oec, then
        /// oed and oee, pick candidate curves, with the first set's curves placed before the
        /// second's. If neither set yields a candidate and neither set has intersecting paths, the
        /// empty list is returned at once. Otherwise the jn8n curves are appended and XnCR
        /// processes the combined list.
        /// </summary>
        private static IEnumerable<List<ErKC>> en8q(List<List<ErKC>> first, List<List<ErKC>> second)
        {
            var state = new btb();
            state.curveSet2 = second;
            state.curveSet1 = first;
            var firstPoly = new KrS5<ErKC>(state.curveSet1, 0.5);
            var secondPoly = new KrS5<ErKC>(state.curveSet2, 0.5);
            en8F<ErKC>(firstPoly, secondPoly, out state.thisIntersectingPaths, out state.otherIntersectingPaths, out List<ValueTypes.ValuePair<int, int>> intersections);
            var firstCandidates = FHt.jHD.c2ed(FHt.jHD.G2Em(state.curveSet1, new VHP<List<ErKC>, bool>(state.oeb)));
            var secondCandidates = FHt.jHD.c2ed(FHt.jHD.G2Em(state.curveSet2, new VHP<List<ErKC>, bool>(state.oec)));
            var result = FHt.jHD.c2ed(FHt.jHD.G2Em(firstCandidates, new VHP<List<ErKC>, bool>(state.oed)));
            var count = result.Count;
            var secondResult = FHt.jHD.c2ed(FHt.jHD.G2Em(secondCandidates, new VHP<List<ErKC>, bool>(state.oee)));
            var count2 = secondResult.Count;
            result.AddRange(secondResult);
            if (count == 0 && count2 == 0 && state.thisIntersectingPaths.Count == 0 && state.otherIntersectingPaths.Count == 0)
            {
                return result;
            }

            var collection = jn8n(state.thisIntersectingPaths, state.otherIntersectingPaths, firstPoly, secondPoly, intersections);
            result.AddRange(collection);
            return XnCR<ErKC>(result);
        }
    }
}
