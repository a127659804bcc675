using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;

namespace fAkD {
    /// <summary>
    /// An arm of a polygon.
    /// </summary>
    public partial class HAk7 {
        /// <summary>
        /// Determines whether the arm bears the given orientation towards its link on the first shape.
        /// </summary>
        /// <param name="orientation">The orientation to check.</param>
        /// <returns>True if the link exists and has <paramref name="orientation"/>, false otherwise.</returns>
        private bool HasShape1Orientation(RelativeOrientation orientation) {
            // An arm without a Shape1Higher link counts as having no orientation at all.
            if (this.GAD7.ContainsKey(ExitDirection.Shape1Higher))
                return this.GAD7[ExitDirection.Shape1Higher] == orientation;
            return false;
        }

        /// <summary>
        /// Determines whether the arm bears the given orientation towards its link on the second shape.
        /// </summary>
        /// <param name="orientation">The orientation to check.</param>
        /// <returns>True if the link exists and has <paramref name="orientation"/>, false otherwise.</returns>
        private bool HasShape2Orientation(RelativeOrientation orientation) {
            if (this.GAD7.ContainsKey(ExitDirection.Shape2Higher))
                return this.GAD7[ExitDirection.Shape2Higher] == orientation;
            return false;
        }

        /// <summary>
        /// Splits <paramref name="merge1"/> into runs that each begin with an arm of <paramref name="merge2"/>; the arms before the first such arm are appended to the last run.
        /// </summary>
        /// <param name="merge1">The list of arms to split.</param>
        /// <param name="merge2">The arms that begin a run.</param>
        /// <returns>An enumerator of the runs of arms.</returns>
        private static IEnumerable<List<HAk7>> Merge(
            List<HAk7> merge1, 
            List<HAk7> merge2) {

            var results = new List<List<HAk7>>();

            // With no jADK arm the list is returned whole as one run.
            if (!merge1.Any(x => x.jADK))
                results.Add(merge1);
            else {
                var leaves = new List<HAk7>();
                List<HAk7> buffer = null;
                // Stays true until the first arm of merge2 is seen; arms before it are held in
                // leaves and appended to the last run.
                var returnBuffer = true;

                foreach (var item in merge1) {
                    if (merge2.Contains(item)) {
                        buffer = new List<HAk7> { item };
                        results.Add(buffer);
                        returnBuffer = false;
                    } else if (returnBuffer)
                        leaves.Add(item);
                    else
                        buffer.Add(item);
                }
                // Relies on merge1 holding an arm of merge2 whenever any of its arms has jADK set.
                buffer.AddRange(leaves);
            }

            return results;
        }

        /// <summary>
        /// Builds the arms for all pairs of segments that overlap or cross and adds them to <paramref name="arms"/>.
        /// </summary>
        /// <param name="pairs">Pairs of segment indices to be checked.</param>
        /// <param name="thisSegmentArray">The segments of the first shape.</param>
        /// <param name="otherSegmentArray">The segments of the second shape.</param>
        /// <param name="arms">The list of all arms.</param>
        /// <param name="overlaps">Known overlaps of segments.</param>
        /// <param name="para">Divided by five, the radius used for the update.</param>
        /// <param name="overlapPairs">Receives the pairs of points of every overlap used.</param>
        private static void BuildArms<TSegment>(
            IEnumerable<ValueTypes.ValuePair<int, int>> pairs, 
            IList<TSegment> thisSegmentArray, 
            IList<TSegment> otherSegmentArray, 
            List<HAk7> arms, 
            List<PathGeometry.Intersections.SegmentIntersection[]> overlaps, 
            double para, 
            List<List<PathGeometry.Intersections.SegmentIntersection[]>> overlapPairs) where TSegment : iA8Z.nA8X {

            var overlapArms = new List<HAk7>();
            var crossArms = new List<HAk7>();

            foreach (var pair in pairs) {
                var found = overlaps.Where(x => IsOverlapOf(x, thisSegmentArray[pair.First], otherSegmentArray[pair.Second]));
                if (found.Any()) {
                    var quad = found.First();
                    List<PathGeometry.Intersections.SegmentIntersection[]> matched;
                    // Pairs each end of the first segment with the end of the second that
                    // eAZd.PAZt.eAZ5 matches for the two offsets from quad[0], so each arm joins
                    // points of both shapes.
                    if (eAZd.PAZt.eAZ5(quad[0].Point - quad[2].Point, quad[0].Point - quad[3].Point))
                        matched = new List<PathGeometry.Intersections.SegmentIntersection[]> { new[] { quad[0], quad[2] }, new[] { quad[1], quad[3] } };
                    else
                        matched = new List<PathGeometry.Intersections.SegmentIntersection[]> { new[] { quad[0], quad[3] }, new[] { quad[1], quad[2] } };
                    overlapArms.AddRange(matched.Select(x => new HAk7(x)));
                    overlapPairs.Add(matched);
                } else {
                    var crossings = thisSegmentArray[pair.First].bA8S(otherSegmentArray[pair.Second], false, false, false);
                    if (crossings.Any())
                        crossArms.AddRange(crossings.Select(x => new HAk7(x)));
                }
            }

            // Overlap arms with no orientation links yet get them from PAkC before Update reads
            // them through HasShape1Orientation and HasShape2Orientation.
            foreach (var arm in overlapArms.Where(x => x.GAD7.Count == 0))
                arm.PAkC();

            // Overlap arms are updated before crossing arms, so the duplicate check below compares
            // crossings against the already merged overlap arms.
            Update(arms, overlapArms, para);
            Update(arms, crossArms, para);

            var del = new List<HAk7>();
            foreach (var overlapArm in overlapArms) {
                foreach (var crossArm in crossArms) {
                    // A crossing that repeats an overlap arm on the same two locations, within 0.1
                    // on both parameters, is dropped and the overlap arm is kept.
                    if (overlapArm.TADP == crossArm.TADP
                     && overlapArm.lAD5 == crossArm.lAD5
                     && System.Math.Abs(overlapArm.PADR - crossArm.PADR) < 0.1
                     && System.Math.Abs(overlapArm.tAD6 - crossArm.tAD6) < 0.1)
                        del.Add(crossArm);
                }
            }

            // The Contains filter keeps a crossing listed twice in del from being removed twice.
            foreach (var item in del.Where(crossArms.Contains))
                crossArms.Remove(item);

            overlapArms.AddRange(crossArms);

            del = new List<HAk7>();
            // Any later arm with the same two locations and the same point as an earlier one is a
            // duplicate; the earlier arm is kept.
            for (var i = 0; i < overlapArms.Count; i++) {
                for (var j = i + 1; j < overlapArms.Count; j++) {
                    if (overlapArms[i].TADP == overlapArms[j].TADP
                     && overlapArms[i].lAD5 == overlapArms[j].lAD5
                     && overlapArms[i].GADJ == overlapArms[j].GADJ)
                        del.Add(overlapArms[j]);
                }
            }
            // Two arms on the same first location with parameters within 1e-05, both with PAD2
            // set, collapse into one: the one without wADp goes, and if both have it neither goes.
            // The second branch mirrors this for the second location.
            for (var i = 0; i < overlapArms.Count; i++) {
                for (var j = i + 1; j < overlapArms.Count; j++) {
                    if (overlapArms[i].TADP == overlapArms[j].TADP
                     && global::Utilities.Numerics.NumericExtensions.IsNear(overlapArms[i].PADR, overlapArms[j].PADR, 1e-05)
                     && overlapArms[i].PAD2 && overlapArms[j].PAD2) {
                        if (!overlapArms[i].wADp)
                            del.Add(overlapArms[i]);
                        else if (!overlapArms[j].wADp)
                            del.Add(overlapArms[j]);
                    } else if (overlapArms[i].lAD5 == overlapArms[j].lAD5
                            && global::Utilities.Numerics.NumericExtensions.IsNear(overlapArms[i].tAD6, overlapArms[j].tAD6, 1e-05)
                            && overlapArms[i].wADp && overlapArms[j].wADp) {
                        if (!overlapArms[i].PAD2)
                            del.Add(overlapArms[i]);
                        else if (!overlapArms[j].PAD2)
                            del.Add(overlapArms[j]);
                    }
                }
            }

            foreach (var item in del.Where(overlapArms.Contains))
                overlapArms.Remove(item);

            // Both lists are sorted by X so the two-pointer walks below can pair arms in a single
            // pass.
            var first_half_arm_1 = arms.Where(x => x.HasShape1Orientation(RelativeOrientation.Left)).OrderBy(x => x.GADJ.X).ToList();
            var first_half_arm_2 = arms.Where(x => x.HasShape2Orientation(RelativeOrientation.Left)).OrderBy(x => x.GADJ.X).ToList();

            if (first_half_arm_1.Any() && first_half_arm_2.Any()) {
                int used = 0;
                int used2 = 0;
                var results = new List<ValueTypes.ValuePair<HAk7, HAk7>>();

                // When the second list starts further left, first-list arms up to its first X are
                // tried against its first arm before the alternating walk starts.
                if (first_half_arm_1[0].GADJ.X > first_half_arm_2[0].GADJ.X)
                    for (; used < first_half_arm_1.Count && first_half_arm_1[used].GADJ.X <= first_half_arm_2[0].GADJ.X; used++)
                        GetConstraint(results, first_half_arm_1[used], first_half_arm_2[0]);

                // Alternates between the lists, each time advancing whichever side lies at or left
                // of the other's current X, and tries each pair met on the way.
                while (used < first_half_arm_1.Count && used2 < first_half_arm_2.Count) {
                    for (; used2 < first_half_arm_2.Count && first_half_arm_2[used2].GADJ.X <= first_half_arm_1[used].GADJ.X; used2++)
                        GetConstraint(results, first_half_arm_1[used], first_half_arm_2[used2]);

                    // Leaving here keeps first_half_arm_2[used2] from being read past its end.
                    if (used2 >= first_half_arm_2.Count)
                        break;

                    for (; used < first_half_arm_1.Count && first_half_arm_1[used].GADJ.X <= first_half_arm_2[used2].GADJ.X; used++)
                        GetConstraint(results, first_half_arm_1[used], first_half_arm_2[used2]);
                }
                // Pairs the remaining arms while GetConstraint's first check holds; it stops at
                // the first failure.
                while (used < first_half_arm_1.Count && used2 < first_half_arm_2.Count) {
                    if (!GetConstraint(results, first_half_arm_1[used], first_half_arm_2[used2]))
                        break;
                    else
                        used2++;
                }

                foreach (var item in results) {
                    // An arm may already have been merged by an earlier pair, so both must still
                    // be present in arms.
                    if (arms.Contains(item.First) && arms.Contains(item.Second)) {
                        // The merged arm takes the first shape's side from item.First and the
                        // second shape's side from item.Second, with both parameters reset to
                        // zero.
                        var render = new HAk7 {
                            GADJ = item.First.GADJ,
                            TADP = item.First.TADP,
                            lAD5 = item.Second.lAD5,
                            PADR = 0,
                            tAD6 = 0,
                            jADK = true,
                            PAD2 = true,
                            wADp = true,
                            HAD4 = item.First.HAD4,
                            vAD8 = item.Second.vAD8
                        };
                        render.PAkC();
                        var direction = ExitDirection.Null;
                        var watcher = ExitDirection.Null;
                        var satisfied = true;
                        // Walks the exit links from Shape1Higher until it returns there; meeting a
                        // direction with the same RAk4 value as the previous step means the loop
                        // does not close, and the merged arm is dropped.
                        while (watcher != ExitDirection.Shape1Higher) {
                            if (watcher == ExitDirection.Null)
                                watcher = ExitDirection.Shape1Higher;
                            if (RAk4(direction) == RAk4(watcher)) {
                                satisfied = false;
                                break;
                            } else {
                                direction = watcher;
                                watcher = render.WADz[watcher];
                            }
                        }
                        // Only a closed merge replaces the two source arms; otherwise both stay in
                        // arms.
                        if (satisfied) {
                            overlapArms.Add(render);
                            arms.Remove(item.First);
                            arms.Remove(item.Second);
                        }
                    }
                }
            }
            // Every overlap and crossing arm that survived the filtering is added to the shared
            // list.
            arms.AddRange(overlapArms);
        }

        /// <summary>
        /// Accepts two arms and adds them as a pair to the pair list when both checks on their locations hold.
        /// </summary>
        /// <param name="a">The pairs.</param>
        /// <param name="b">The first arm.</param>
        /// <param name="c">The second arm.</param>
        /// <returns>The result of the first check.</returns>
        private static bool GetConstraint(List<ValueTypes.ValuePair<HAk7, HAk7>> a, HAk7 b, HAk7 c) {
            // The pair is stored only when both location checks hold, but the caller's loop stops
            // only on the first check.
            var result = b.GADJ.XEquals(c.GADJ);
            if (result)
                if (b.GADJ.YEquals(c.GADJ))
                    a.Add(new ValueTypes.ValuePair<HAk7, HAk7>(b, c));
            return result;
        }

        /// <summary>
        /// Merges short arms of <paramref name="arms2"/> that lie on the same segment and removes the merged ones from <paramref name="arms1"/>. 
        /// </summary>
        /// <param name="arms1">The list of all arms.</param>
        /// <param name="arms2">The list of arms to be updated.</param>
        /// <param name="para">Divided by five, the radius under which an arm counts as short.</param>
        private static void Update(ICollection<HAk7> arms1, List<HAk7> arms2, double para) {
            // For example a para of 2.5 makes 0.5 the cutoff for a short arm.
            var radius = para / 5;

            // Short arms on the first shape are taken out of arms2 and added back later, with
            // their changes applied, as the keys of first_half_1.
            var first_half_arm_1 = arms2.Where(x => x.PADR < radius && x.HasShape1Orientation(RelativeOrientation.Left)).ToList();
            var first_half_arm_2 = arms2.Where(x => x.PADR < radius && x.HasShape1Orientation(RelativeOrientation.Right)).ToList();

            foreach (var item in first_half_arm_1.Where(arms2.Contains))
                arms2.Remove(item);

            foreach (var item in first_half_arm_2.Where(arms2.Contains))
                arms2.Remove(item);

            var first_half_1 = new Dictionary<HAk7, HAk7>();

            foreach (var arm in first_half_arm_1) {
                var location = arm.TADP;
                arm.PAD2 = true;
                arm.HAD4 = location.lA84();
                first_half_1[arm] = null;
            }

            foreach (var arm in first_half_arm_2) {
                // A right arm on the same second location as a left arm is recorded as that left
                // arm's partner and itself not re-added, so it is merged away.
                var d = first_half_arm_1.Where(x => x.lAD5 == arm.lAD5).ToList();
                if (d.Any()) {
                    first_half_1[d.First()] = arm;
                } else {
                    // An unpaired right arm moves its first location on to tA82() and keeps the
                    // old one in HAD4, with its parameter reset to zero.
                    arm.HAD4 = arm.TADP;
                    arm.TADP = arm.TADP.tA82();
                    arm.PADR = 0;
                    arm.PAD2 = true;
                    first_half_1[arm] = null;
                }
            }

            // Partners are also removed from the shared list, so a merged arm does not stay there
            // twice.
            var blacklist = arms1.Where(x => first_half_1.ContainsValue(x)).ToList();
            arms2.AddRange(first_half_1.Keys);

            foreach (var item in blacklist.Where(arms1.Contains))
                arms1.Remove(item);

            // The same merge is repeated for the second shape, using tAD6 and the second location.
            var second_half_arm_1 = arms2.Where(x => x.tAD6 < radius && x.HasShape2Orientation(RelativeOrientation.Left)).ToList();
            var second_half_arm_2 = arms2.Where(x => x.tAD6 < radius && x.HasShape2Orientation(RelativeOrientation.Right)).ToList();

            foreach (var item in second_half_arm_1.Where(arms2.Contains))
                arms2.Remove(item);
            foreach (var item in second_half_arm_2.Where(arms2.Contains))
                arms2.Remove(item);

            var second_half_1 = new Dictionary<HAk7, HAk7>();

            foreach (var arm in second_half_arm_1) {
                var location = arm.lAD5;
                arm.wADp = true;
                arm.vAD8 = location.lA84();
                second_half_1[arm] = null;
            }

            foreach (var arm in second_half_arm_2) {
                var temp = second_half_arm_1.Where(x => x.TADP == arm.TADP).ToList();
                if (temp.Any())
                    second_half_1[temp.First()] = arm;
                else {
                    // Reads tA82() before lAD5 is overwritten, as the old value is kept in vAD8.
                    var oldEnd = arm.lAD5.tA82();
                    arm.vAD8 = arm.lAD5;
                    arm.lAD5 = oldEnd;
                    arm.tAD6 = 0;
                    arm.wADp = true;
                    second_half_1[arm] = null;
                }
            }

            var blacklist2 = arms1.Where(x => second_half_1.ContainsValue(x)).ToList();

            arms2.AddRange(second_half_1.Keys);

            foreach (var item in blacklist2.Where(arms1.Contains))
                arms1.Remove(item);
        }

        /// <summary>
        /// Links two arms along the first shape and clears their marks.
        /// </summary>
        /// <typeparam name="TSegment">The type of the divider.</typeparam>
        /// <param name="a">One oriented arm.</param>
        /// <param name="b">Another.</param>
        /// <param name="vA7H">Divider of these two arms.</param>
        private static void TrackUnman<TSegment>(HAk7 a, HAk7 b, TSegment vA7H) where TSegment : iA8Z.nA8X {
            // Links are set in both directions, so the walk can go from a to b and back; the b
            // side takes the divider returned by SFNb().
            a.zADD[ExitDirection.Shape1Higher] = b;
            b.zADD[ExitDirection.Shape1Lower] = a;
            a.tADk[ExitDirection.Shape1Higher] = false;
            b.tADk[ExitDirection.Shape1Lower] = false;
            a.DADC[ExitDirection.Shape1Higher] = vA7H;
            b.DADC[ExitDirection.Shape1Lower] = vA7H.SFNb();
        }

        /// <summary>
        /// Links two arms along the second shape and clears their marks.
        /// </summary>
        /// <typeparam name="TSegment">The type of the divider.</typeparam>
        /// <param name="a">One oriented arm.</param>
        /// <param name="b">Another.</param>
        /// <param name="vA7H">Divider of these two arms.</param>
        private static void TrackUnwoman<TSegment>(HAk7 a, HAk7 b, TSegment vA7H) where TSegment : iA8Z.nA8X {
            // Same as TrackUnman but on the second shape's directions.
            a.zADD[ExitDirection.Shape2Higher] = b;
            b.zADD[ExitDirection.Shape2Lower] = a;
            a.tADk[ExitDirection.Shape2Higher] = false;
            b.tADk[ExitDirection.Shape2Lower] = false;
            a.DADC[ExitDirection.Shape2Higher] = vA7H;
            b.DADC[ExitDirection.Shape2Lower] = vA7H.SFNb();
        }

        /// <summary>
        /// Combines the outlines of two shapes and traces the resulting outlines.
        /// </summary>
        /// <param name="multi1">The outlines of the first shape.</param>
        /// <param name="multi2">The outlines of the second shape.</param>
        /// <param name="starts">Starting points with their directions; used entries are removed.</param>
        /// <returns>The traced outlines.</returns>
        internal static List<List<global::PathGeometry.PathSegment>> Trace(
            List<List<global::PathGeometry.PathSegment>> multi1, 
            List<List<global::PathGeometry.PathSegment>> multi2, 
            List<ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>> starts) {

            // Requires multi2 to hold at least two outlines, each non-empty.
            multi2[1][0].YAJV = 1;
            var polygon1 = new UMq8.Polygon<global::PathGeometry.PathSegment>(multi1, 0.5);
            var polygon2 = new UMq8.Polygon<global::PathGeometry.PathSegment>(multi2, 0.5);

            List<List<global::PathGeometry.PathSegment>> first_half_arm_1, first_half_arm_2;
            List<ValueTypes.ValuePair<int, int>> pairs;
            jADe<global::PathGeometry.PathSegment>(polygon1, polygon2, out first_half_arm_1, out first_half_arm_2, out pairs);

            var arms = hA7K<global::PathGeometry.PathSegment>(first_half_arm_1, first_half_arm_2, polygon1, polygon2, pairs);
            var results = new List<List<global::PathGeometry.PathSegment>>();

            // Only arms with a divider on the first shape can start a trace; each starting point
            // is used at most once because it is removed from starts.
            foreach (var arm in arms.Where(x => x.DADC.ContainsKey(ExitDirection.Shape1Higher))) {
                var matches = starts.Where(x => x.First == arm.GADJ).ToList();
                if (matches.Any()) {
                    var start = matches.First();
                    starts.Remove(start);
                    // The sign of the product of the divider's value at 0 and the start's
                    // direction picks which way the trace leaves the arm.
                    var direction = arm.DADC[ExitDirection.Shape1Higher].iFNH(0d) * start.Second > 0d
                        ? ExitDirection.Shape1Lower
                        : ExitDirection.Shape1Higher;
                    arm.tADk[direction] = true;
                }
            }

            while (true) {
                var path = new List<global::PathGeometry.PathSegment>();
                // Marked arms are collected again on every pass; the walk is expected to clear
                // tADk marks, since the loop ends only when a pass yields an empty path.
                var marked = arms.Where(x => x.tADk.ContainsValue(true)).ToList();
                var count = marked.Count;
                if (count > 0) {
                    var current = marked.First();
                    var origin = current;
                    var direction = ExitDirection.Null;
                    while (true) {
                        var next = FADr(current, direction);
                        // With no exit and an empty path, the next marked arm is tried; the last
                        // marked arm ends the pass.
                        if (next == ExitDirection.Null) {
                            if (path.Any())
                                break;
                            var index = marked.IndexOf(current);
                            if (index < 0 || index >= count - 1)
                                break;
                            current = marked.ElementAt(index + 1);
                            origin = current;
                        } else {
                            // A link without a divider adds no segment to the path but the walk
                            // still follows it.
                            if (current.DADC[next] != null)
                                path.Add((global::PathGeometry.PathSegment)current.DADC[next]);
                            current = current.mA7Y(next, false);
                            direction = next;
                            // Reaching the arm the trace began from closes the outline.
                            if (current == origin)
                                break;
                        }
                    }
                }
                if (!path.Any())
                    break;
                results.Add(path);
            }
            return results;
        }
    }
}
