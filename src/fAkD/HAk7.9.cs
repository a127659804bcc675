/*
 * Merges, clips and intersects shapes built from aAet paths, where each YqN3 has an outline pqNE,
 * holes XqNw and a bounding pA5n vqNt. LADF and QADs both run UMIg and EMII on single-path lists,
 * then let tADV pick between returning inputs, keeping one side, or tracing the crossing with GADO
 * over 0.5 Polygon instances. Intersection converts PathAdjuster sets through CADm and HAD1 into
 * nADT, which prunes both decompositions and clips every minuend against every subtrahend through
 * RADj and AADb. CADi classifies paths by HAAQ matches before handing crossings to QADY.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using CAed;
using MV8j;
using pA5n = global::Geometry.Rect;
using QMVN;
using UMq8;
using zAia;

namespace fAkD
{
    public partial class HAk7
    {
        /// <summary>
        /// Yields one YqN3 only when the combined outline comes out as exactly one path, directly
        /// or after UADg finds exactly one shape; otherwise both inputs come back unchanged.
        /// </summary>
        static List<YqN3> LADF(object first, object second)
        {
            ((YqN3)first).nqNG();
            ((YqN3)second).nqNG();
            List<List<aAet>> firstPaths = new List<List<aAet>>() { ((YqN3)first).pqNE };
            List<List<aAet>> secondPaths = new List<List<aAet>>() { ((YqN3)second).pqNE };
            // UMIg takes the list by ref, so it may replace it, which is why the normalized lists,
            // not the raw pqNE, feed the Inside and Outside cases.
            oMVg.UMIg(ref firstPaths);
            oMVg.EMII(firstPaths);
            oMVg.UMIg(ref secondPaths);
            oMVg.EMII(secondPaths);
            VectorShapeRelation relation = tADV(((YqN3)first).pqNE, ((YqN3)second).pqNE, out List<ValueTypes.ValuePair<int, int>> intersectingPaths);
            List<List<aAet>> merged;
            switch (relation)
            {
                // With no relation the inputs are returned as they are, with no holes recomputed.
                case VectorShapeRelation.None: return new List<YqN3>() { (YqN3)first, (YqN3)second };
                case VectorShapeRelation.ThisIsInside: merged = secondPaths; break;
                case VectorShapeRelation.ThisIsOutside: merged = firstPaths; break;
                default:
                    {
                        // Only the crossing cases build the 0.5 Polygon instances for GADO, and
                        // GADO gets both the yVDZ-converted outlines and the index pairs tADV
                        // reported.
                        Polygon<aAet> firstMonotonized = new Polygon<aAet>(firstPaths, 0.5);
                        Polygon<aAet> secondMonotonized = new Polygon<aAet>(secondPaths, 0.5);
                        merged = eVaz.mVap.lVD1(GADO(eVaz.mVap.yVDZ(((YqN3)first).pqNE), eVaz.mVap.yVDZ(((YqN3)second).pqNE), firstMonotonized, secondMonotonized, intersectingPaths));
                        break;
                    }
            }
            List<List<aAet>> holes = new List<List<aAet>>();
            // The combined pA5n is worked out from both vqNt values even when the result ends up
            // unmerged and it goes unused.
            pA5n relationPath = eAZd.PAZt.zAZk(((YqN3)first).vqNt, ((YqN3)second).vqNt, true);
            bool isMerged = false;
            if (merged.Count > 1)
            {
                // A multi-path result counts as merged only when UADg reduces it to one shape; its
                // holes then seed the hole list, while a single path starts with none.
                List<YqN3> decomposed = UADg(merged);
                if (decomposed.Count == 1)
                {
                    merged = new List<List<aAet>>() { decomposed[0].pqNE };
                    holes = decomposed[0].XqNw;
                    isMerged = true;
                }
            }
            else if (merged.Count == 1)
            {
                isMerged = true;
            }
            // Each hole of one shape is reduced by AADQ against the other shape's outline, and
            // null results add nothing; for every pair of a second-shape hole and a first-shape
            // hole, XADB adds their common part. With 2 holes on first and 3 on second, that is 5
            // AADQ calls and 6 XADB calls.
            if (isMerged)
            {
                foreach (var hole in ((YqN3)first).XqNw)
                {
                    List<List<aAet>> remaining = AADQ(hole, ((YqN3)second).pqNE);
                    if (remaining != null)
                        holes.AddRange(remaining);
                }
                foreach (var hole in ((YqN3)second).XqNw)
                {
                    List<List<aAet>> remaining = AADQ(hole, ((YqN3)first).pqNE);
                    if (remaining != null)
                        holes.AddRange(remaining);

                    foreach (var otherHole in ((YqN3)first).XqNw)
                    {
                        IEnumerable<List<aAet>> common = XADB(hole, otherHole);
                        if (common != null)
                            holes.AddRange(common);
                    }
                }

                return new List<YqN3>()
                        {
                            new YqN3()
                            {
                                // Only the first merged path becomes the outline.
                                pqNE = eVaz.mVap.First(merged),
                                XqNw = holes,
                                vqNt = relationPath
                            }
                        };
            }
            return new List<YqN3>() { (YqN3)first, (YqN3)second };
        }

        /// <summary>
        /// Path-level counterpart of LADF's first half: Inside and Outside return the normalized
        /// lists, but None returns the original two lists.
        /// </summary>
        static IEnumerable<List<aAet>> QADs(List<aAet> first, List<aAet> second)
        {
            List<List<aAet>> firstPaths = new List<List<aAet>>() { first };
            List<List<aAet>> secondPaths = new List<List<aAet>>() { second };
            oMVg.UMIg(ref firstPaths);
            oMVg.EMII(firstPaths);
            oMVg.UMIg(ref secondPaths);
            oMVg.EMII(secondPaths);
            VectorShapeRelation relation = tADV(first, second, out List<ValueTypes.ValuePair<int, int>> intersectingPaths);
            
            switch (relation)
            {
                case VectorShapeRelation.ThisIsInside: return secondPaths;
                case VectorShapeRelation.ThisIsOutside: return firstPaths;
                case VectorShapeRelation.None: return new List<List<aAet>>() { first, second };
            }
            Polygon<aAet> firstMonotonized = new Polygon<aAet>(firstPaths, 0.5);
            Polygon<aAet> secondMonotonized = new Polygon<aAet>(secondPaths, 0.5);
            return GADO(eVaz.mVap.yVDZ(first), eVaz.mVap.yVDZ(second), firstMonotonized, secondMonotonized, intersectingPaths);
        }

        /// <summary>
        /// True when the HAk7 cast of node holds a nonzero AADu entry for direction.
        /// </summary>
        static bool xADH(object node, ExitDirection direction) => ((HAk7)node).AADu[direction] != 0;

        public static List<List<PathAdjuster>> Intersection(List<List<PathAdjuster>> shape1, List<List<PathAdjuster>> shape2)
        {
            // An input for which yV7Q is false is returned unchanged and the other shape is never
            // converted.
            if (!eVaz.mVap.yV7Q(shape1))
                return shape1;
            if (!eVaz.mVap.yV7Q(shape2))
                return shape2;
            CADm(QMVN.oMVg.vMIO(shape1), out List<List<aAet>> curveSet1);
            CADm(QMVN.oMVg.vMIO(shape2), out List<List<aAet>> curveSet2);
            return eVaz.mVap.lVD1(eVaz.mVap.Select(nADT(eVaz.mVap.lVD1(HAD1(curveSet1)), eVaz.mVap.lVD1(HAD1(curveSet2))), QMVN.oMVg.UMIq));
        }

        static IEnumerable<List<aAet>> nADT(List<List<aAet>> first, List<List<aAet>> second)
        {
            List<YqN3> decompose1 = UADg(first);
            List<YqN3> decompose2 = UADg(second);
            // Drops hole-free shapes of the first set for which kADG against some second-set
            // outline passes yV7Q; the next line does the same for the second set, tested against
            // the already pruned first set, so the order of these two lines matters.
            foreach (var shape in eVaz.mVap.lVD1(eVaz.mVap.CVkx(decompose1, candidate => !candidate.XqNw.Any() && eVaz.mVap.yV7Q(eVaz.mVap.CVkx(decompose2, other => eVaz.mVap.yV7Q(kADG(candidate, other.pqNE))))))) decompose1.Remove(shape);
            foreach (var shape in eVaz.mVap.lVD1(eVaz.mVap.CVkx(decompose2, candidate => !candidate.XqNw.Any() && eVaz.mVap.yV7Q(eVaz.mVap.CVkx(decompose1, other => eVaz.mVap.yV7Q(kADG(candidate, other.pqNE))))))) decompose2.Remove(shape);
            // Subtrahends are visited in uqVT order, each one against every minuend; 2 subtrahends
            // and 3 minuends make 6 RADj calls.
            decompose2.Sort(new YqN3.uqVT());
            List<YqN3> subtraction = new List<YqN3>();
            foreach (YqN3 subtrahend in decompose2)
                foreach (YqN3 minuend in decompose1)
                {
                    minuend.nqNG();
                    subtrahend.nqNG();
                    IEnumerable<YqN3> operand = RADj(minuend, subtrahend.pqNE);
                    // ToList copies each hole, so EMII works on copies rather than on the lists in
                    // subtrahend.XqNw.
                    List<List<aAet>> subtracter = eVaz.mVap.lVD1(eVaz.mVap.Select(subtrahend.XqNw, q => q.ToList()));
                    oMVg.EMII(subtracter);
                    subtraction.AddRange(kADG(eVaz.mVap.lVD1(operand), subtracter));
                }

            return vMITEVEX(subtraction);
        }

        /// <summary>
        /// Takes the XADB common part of the shape's outline and perimeter, normalizes it, then
        /// lets AADb cut the shape's holes back out of it.
        /// </summary>
        static IEnumerable<YqN3> RADj(object shape, List<aAet> perimeter)
        {
            ((YqN3)shape).nqNG();
            List<List<aAet>> intersectingPaths = eVaz.mVap.lVD1(XADB(((YqN3)shape).pqNE, perimeter));
            oMVg.UMIg(ref intersectingPaths);
            oMVg.EMII(intersectingPaths);
            return AADb(intersectingPaths, ((YqN3)shape).XqNw);
        }

        /// <summary>
        /// Runs each intersectee through the current perimeter list in turn and rebuilds that list
        /// before the next intersectee, so later holes see pieces produced by earlier ones.
        /// </summary>
        static List<YqN3> AADb(List<List<aAet>> perimeters, List<List<aAet>> intersectees)
        {
            oMVg.UMIg(ref perimeters);
            oMVg.UMIg(ref intersectees);
            List<pA5n> relationPaths = eVaz.mVap.lVD1(eVaz.mVap.Select(perimeters, jADN<aAet>));
            List<ValueTypes.ValuePair<List<aAet>, pA5n>> inPaths = new List<ValueTypes.ValuePair<List<aAet>, pA5n>>();
            List<YqN3> output;
            foreach (List<aAet> intersectee in intersectees)
            {
                List<aAet>[] parallel = new List<aAet>[perimeters.Count];
                pA5n intersecteeRelationPath = jADN(intersectee);
                List<List<aAet>> newRemaining = new List<List<aAet>>();
                for (int i = 0; i < perimeters.Count; i++)
                {
                    List<aAet> perimeter = perimeters[i];
                    // Outside drops the perimeter; Inside keeps it, records the hole with its jADN
                    // box for later assignment and stops scanning; None keeps it; any crossing
                    // replaces the perimeter with the AADQ pieces.
                    VectorShapeRelation intersectionRelation = tADV(intersectee, perimeter, out List<ValueTypes.ValuePair<int, int>> intersectingPaths);
                    if (intersectionRelation == VectorShapeRelation.ThisIsOutside)
                    {
                        parallel[i] = null;
                    }
                    else if (intersectionRelation == VectorShapeRelation.ThisIsInside)
                    {
                        parallel[i] = perimeter;
                        inPaths.Add(new ValueTypes.ValuePair<List<aAet>, pA5n>(intersectee, intersecteeRelationPath));
                        break;
                    }
                    else if (intersectionRelation == VectorShapeRelation.None)
                    {
                        parallel[i] = perimeter;
                    }
                    else
                    {
                        List<List<aAet>> remaining = AADQ(perimeter, intersectee);
                        parallel[i] = null;

                        newRemaining.AddRange(remaining);
                    }
                }
                // Null slots are the dropped perimeters, and the new pieces are appended after the
                // survivors.
                perimeters = eVaz.mVap.lVD1(eVaz.mVap.CVkx(parallel, q => q != null));
                perimeters.AddRange(newRemaining);
                // The boxes are recomputed here; with no intersectees the boxes from the start are
                // used unchanged.
                relationPaths = eVaz.mVap.lVD1(eVaz.mVap.Select(perimeters, jADN<aAet>));

                oMVg.UMIg(ref perimeters);
                oMVg.EMII(perimeters);
            }

            output = new List<YqN3>();
            for (int i = 0; i < perimeters.Count; i++)
            {
                List<List<aAet>> selected = new List<List<aAet>>();
                foreach (ValueTypes.ValuePair<List<aAet>, pA5n> intersectingIn in inPaths)
                {
                    // WA52 on the perimeter's box against the hole's box decides ownership.
                    if (relationPaths[i].WA52(intersectingIn.Second))
                    {
                        selected.Add(intersectingIn.First);
                    }
                }

                // Assigned holes leave the pool, so a hole goes to the lowest-index perimeter
                // whose box passes WA52 and never to two.
                inPaths.RemoveAll(q => selected.Contains(q.First));

                YqN3 intersector = new YqN3()
                {
                    vqNt = relationPaths[i],
                    pqNE = perimeters[i],
                    XqNw = selected
                };

                output.Add(intersector);
            }
            return output;
        }

        /// <summary>
        /// Both sets are wrapped in 0.5 Polygon instances so jADe can report the crossing paths of
        /// each set plus their index pairs.
        /// </summary>
        static IEnumerable<List<aAet>> CADi(List<List<aAet>> first, List<List<aAet>> second)
        {
            List<List<aAet>> curveSet1 = first;
            List<List<aAet>> curveSet2 = second;

            Polygon<aAet> thisMonotonizedSet;
            Polygon<aAet> otherMonotonizedSet;

            thisMonotonizedSet = new Polygon<aAet>(curveSet1, 0.5);
            otherMonotonizedSet = new Polygon<aAet>(curveSet2, 0.5);

            jADe(thisMonotonizedSet, otherMonotonizedSet, out List<List<aAet>> thisIntersectingPaths, out List<List<aAet>> otherIntersectingPaths, out List<ValueTypes.ValuePair<int, int>> intersectingPaths);
            // Keeps first-set paths with more than one point that no second-set path or crossing
            // path matches under HAAQ; the three out flags are discarded.
            List<List<aAet>> subtraction = curveSet1.Where(q => q.Count > 1 && !curveSet2.Any(r => r.HAAQ(q, out bool t1, out bool t2, out bool t3)) && !thisIntersectingPaths.Concat(otherIntersectingPaths).Any(r => r.HAAQ(q, out bool t1, out bool t2, out bool t3))).ToList();
            // Keeps second-set paths with more than one point that no first-set path matches.
            List<List<aAet>> addendum = curveSet2.Where(q => q.Count > 1 && !curveSet1.Any(r => r.HAAQ(q, out bool t1, out bool t2, out bool t3))).ToList();
            // Drops kept paths whose every point is matched by some path of the other set; the
            // next filter does the same for the second set.
            List<List<aAet>> union = subtraction.Where(q => !q.All(r => curveSet2.Any(s => s.HAAQ(r, out bool t1, out bool t2, out bool t3)))).ToList();
            int unionsLength = union.Count;
            List<List<aAet>> doubles = addendum.Where(q => !q.All(r => curveSet1.Any(s => s.HAAQ(r, out bool t1, out bool t2, out bool t3)))).ToList();
            int doublesCount = doubles.Count;
            union.AddRange(doubles);
            // With nothing kept and no crossings the union is empty, so it returns before QADY and
            // HA7H run.
            if (unionsLength == 0 && doublesCount == 0 && thisIntersectingPaths.Count == 0 && otherIntersectingPaths.Count == 0)
                return union;
            // QADY traces the crossing paths, and its output joins the kept paths before HA7H
            // processes the whole union.
            IEnumerable<List<aAet>> kd = QADY(thisIntersectingPaths, otherIntersectingPaths, thisMonotonizedSet, otherMonotonizedSet, intersectingPaths);

            {
                union.AddRange(kd);
            }
            return HA7H(union);
        }
    }
}
