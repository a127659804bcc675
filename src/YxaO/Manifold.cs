/*
 * Works out winding numbers for query points, and the values on the two sides of a path piece, by
 * sweeping the pieces from left to right along X. The constructor indexes the segments by wWTS. In
 * Bezier mode it splits the segments into fragments and records candidate pairs. It then
 * classifies each piece by the direction it runs in X and builds events at piece starts and at X
 * turning points, merging events that lie within 1e-5 of each other. For every slab between
 * consecutive events it stores a signed count per piece. Queries find the slab by binary search
 * and count signed crossings of a vertical line at or below the query Y; a point lying on an event
 * combines the two neighbouring slabs and adds an endpoint correction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Quaratia.Platform.Drawing;
using Bxqr;
using cUz;
using gxqi;
using GxQs;
using Kxq3;
using LxAn;
using lxqe;
using NxqP;
using oP8;
using qxug;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using Shared.Numerics;

namespace YxaO
{
    /// <summary>
    /// TSegment only has to derive from mxqK, but in Bezier mode every segment is also cast to
    /// xxAf, so a segment of another runtime type makes that cast throw InvalidCastException.
    /// </summary>
    public class Manifold<TSegment> where TSegment : mxqK
    {
        /// <summary>
        /// The input segments placed at the index given by their wWTS, with null in slots no id
        /// uses; built by arrangeInDictionary.
        /// </summary>
        internal readonly TSegment[] Segments;
        /// <summary>
        /// For each segment id, the list TmnT returned; it is filled only by arrangeLines, so it
        /// stays null unless UseBezier is set. sideCoverage reads its AmY0 values to choose a
        /// fragment.
        /// </summary>
        private List<jxAz>[] IntersectionsForSegment;
        /// <summary>
        /// For each segment id, its fragments in the order BmnD produced them, or the single
        /// rebuilt piece; sideCoverage indexes it with the position it finds in
        /// IntersectionsForSegment.
        /// </summary>
        private List<mxqK>[] orderedFragmentsForSegment;
        /// <summary>
        /// The pieces the sweep works on, indexed by wWTS: the Bezier fragments in Bezier mode,
        /// otherwise the segments themselves. Every coveragePiles key indexes into this array.
        /// </summary>
        private readonly mxqK[] Movements;

        /// <summary>
        /// A sweep event: the X coordinate of the event and the segment pieces
        /// that start or end there, turn back there, or stand vertically there.
        /// </summary>
        private struct comEvent
        {
            /// <summary>
            /// The shared X of the event; after merging, the X of the group's first event, or the
            /// largest X when it is the last group.
            /// </summary>
            internal double X_crd;
            internal mxqK[] inflowingSections;
            internal mxqK[] outflowingSections;
            /// <summary>
            /// Pieces whose X range reaches past both ends on the left; each adds 2 to its count
            /// from this X onward.
            /// </summary>
            internal mxqK[] openingTurns;
            /// <summary>
            /// Pieces whose X range reaches past both ends on the right; each removes 2 from its
            /// count at this X.
            /// </summary>
            internal mxqK[] closingTurns;
            /// <summary>
            /// Degenerate pieces; they get no count and are only consulted by sideCoverage as
            /// blockers when it searches sideways.
            /// </summary>
            internal mxqK[] verticalSections;
        }

        /// <summary>
        /// Events in ascending X after merging; slab i lies between endEvents[i] and endEvents[i +
        /// 1].
        /// </summary>
        private readonly List<comEvent> endEvents;
        /// <summary>
        /// coveragePiles[i] maps a Movements id to its running count after endEvents[i]. From slab
        /// 1 on, ids whose count falls to zero are removed, so the keys are the pieces live in that
        /// slab.
        /// </summary>
        private readonly Dictionary<int, int>[] coveragePiles;
        /// <summary>
        /// Holds the caller's list itself, not a copy.
        /// </summary>
        internal readonly List<List<TSegment>> SubnetsWithGaps;
        /// <summary>
        /// True when the first non-null segment reports PathDataType.Bezier. It decides whether
        /// fragments are built and which winding routine runs.
        /// </summary>
        private readonly bool UseBezier;
        /// <summary>
        /// Tolerance from the constructor, 0.5 by default. simpleStackIntern passes a fifth of it
        /// to FCxU and uses 0.9 of it as its keep threshold.
        /// </summary>
        internal readonly double Accuracy;
        /// <summary>
        /// Cut results from simpleStackIntern whose measured span is above 0.9 × Accuracy.
        /// </summary>
        internal List<AxqI[]> needsCleanIntersection;
        /// <summary>
        /// Candidate id pairs from findCandidatePairs over Segments; set only in Bezier mode.
        /// </summary>
        internal List<ValueTypes.ValuePair<int, int>> needsCleanEndpoints;

        /// <summary>
        /// One end of a segment's X interval for the sweeps. left marks the Left bound, X holds the
        /// bound, and firstSet tags the input list it came from, for crossPairs.
        /// </summary>
        internal struct vertPack
        {
            internal mxqK v;
            internal bool left;
            internal double X;
            internal bool firstSet;
        }

        private class VertpackXcomparer : IComparer<vertPack>
        {
            /// <summary>
            /// Orders by X. At equal X, left entries come before right ones, so a segment that
            /// starts where another ends is added while the other is still active, and the touching
            /// pair is reported. Equality is exact, with no tolerance.
            /// </summary>
            public int Compare(vertPack a, vertPack b)
            {
                if (a.X == b.X)
                {
                    if (a.left == b.left)
                        return 0;
                    if (!a.left)
                        return 1;
                    return -1;
                }

                if (a.X < b.X)
                    return -1;
                return 1;
            }
        }

        internal static T[] arrangeInDictionary<T>(List<List<T>> a) where T : mxqK
        {
            // The array length is the largest wWTS plus one, so ids index it directly. Example:
            // ids 0, 3 and 4 give length 5 with slots 1 and 2 null. Max throws on an empty outer
            // list or any empty inner list, and a repeated id keeps only the last item.
            var result = new T[a.Max(x => x.Max(y => y.wWTS)) + 1];
            foreach (var subList in a)
            {
                foreach (var t in subList)
                    result[t.wWTS] = t;
            }

            return result;
        }

        /// <summary>
        /// Splits each segment into pieces at the parameters it reports
        /// and returns the pieces grouped by subnet.
        /// </summary>
        private IEnumerable<List<mxqK>> arrangeLines(IEnumerable<List<TSegment>> a) {
            // Both per-segment tables are sized like Segments so that wWTS indexes them; each call
            // replaces them.
            IntersectionsForSegment = new List<jxAz>[Segments.Length];
            orderedFragmentsForSegment = new List<mxqK>[Segments.Length];
            var C = new List<List<mxqK>>();
            foreach (var subnet in a)
            {
                var C_i = new List<mxqK>();
                foreach (var s in subnet)
                {
                    // Casting through object lets the generic TSegment be cast to xxAf at run
                    // time.
                    var thisOne = (xxAf)(object)s;
                    var Q_i = thisOne.TmnT();
                    IntersectionsForSegment[s.wWTS] = Q_i;
                    // A single entry means there are no split points: the segment is rebuilt as
                    // one xxAf from its own four values plus a trailing 0, and it becomes its own
                    // only fragment.
                    if (Q_i.Count == 1)
                    {
                        var rewr = new xxAf(thisOne.kWTe, thisOne.GmnU, thisOne.Imnn, thisOne.VWT5, 0);
                        C_i.Add(rewr);
                        orderedFragmentsForSegment[s.wWTS] = new List<mxqK> {rewr};
                    } else
                    {
                        var oldParams = new List<double>();
                        var oldPoints = new List<vxqL>();
                        // The first entry is skipped. Each later entry supplies a split parameter
                        // AmY0 and a split point NmYh, so n entries give n - 1 split positions,
                        // which go to BmnD with tolerance 0.5.
                        foreach (var P in Q_i.Skip(1))
                        {
                            oldParams.Add(P.AmY0);
                            oldPoints.Add(P.NmYh);
                        }

                        orderedFragmentsForSegment[s.wWTS] =
                            thisOne.BmnD(oldPoints, oldParams, 0.5).ToList<mxqK>();
                        C_i.AddRange(orderedFragmentsForSegment[s.wWTS]);
                    }
                }

                C.Add(C_i);
            }

            // jxuU post-processes the fragment lists only after every subnet has been split; fWqH
            // takes C by ref, so it may replace the list itself.
            jxuU.fWqH(ref C);
            jxuU.BWqV(C);
            return C;
        }

        /// <summary>
        /// TrueArc pieces are never degenerate. Any other piece is degenerate when the X of
        /// xCxM(0.5) divided by its Y is within 1e-5 of zero. Degenerate pieces become
        /// verticalSections and get no count.
        /// </summary>
        internal static bool isDegenerate(mxqK a) {
            if (a.hChM() == PathDataType.TrueArc)
                return false;
            var last = a.xCxM(0.5);
            return NumberExtensions.IsZero(last.X / last.Y, 1e-5);
        }

        /// <summary>
        /// Builds the sweep events from left to right and the coverage of every segment
        /// in each slab between two consecutive events.
        /// </summary>
        public Manifold(List<List<TSegment>> a, double b = 0.5) {
            var processed = default(bool[]);
            this.SubnetsWithGaps = a;
            // Segments has to be indexed first, because its first non-null entry decides the mode.
            Segments = arrangeInDictionary(a);
            Accuracy = b;
            var sampleCurve = Segments.First(x => x != null);//Seriously hacky to get access to an object that is of the right type to fetch the class property.
            UseBezier = sampleCurve.hChM() == PathDataType.Bezier;
            if (UseBezier)
            {
                // The sweep runs on fragments here. Movements is indexed by the fragments' own
                // wWTS values, so a repeated fragment id would leave only the last fragment in its
                // slot.
                var needsTrasplant = arrangeLines(SubnetsWithGaps).ToList();
                Movements = arrangeInDictionary(needsTrasplant);
                // Runs once Movements is set, although it reads only Segments.
                simpleStackIntern();
            }
            else
            {
                // For non-Bezier input the segments are the pieces, null slots included.
                Movements = Segments.Select(x => (mxqK)x).ToArray();
            }

            // Per-piece flags, all indexed by wWTS like Movements.
            var goesRight = new bool[Movements.Length];
            var goesLeft = new bool[Movements.Length];
            processed = new bool[Movements.Length];
            var degenerate = new bool[Movements.Length];
            var needsInclusion = new List<comEvent>();
            // Classifies each non-null piece by its X direction, and queues a turn event for a
            // piece whose bounding box reaches past both of its end X values on one side.
            for (var w = 0; w < Movements.Length; w++)
            {
                if (Movements[w] == null) continue;
                var startX = Movements[w].kWTe.X;
                // low and high are the piece's two end X values in order. leftAtEnd and rightAtEnd
                // test, within 1e-5, whether the bounding box's Left and Right coincide with them,
                // meaning the piece does not reach beyond its ends on that side.
                NumberExtensions.Order(startX, Movements[w].VWT5.X, out var low, out var high);
                var leftAtEnd = NumberExtensions.IsNear(Movements[w].VCxa().Left, low, 1e-5);
                var rightAtEnd = NumberExtensions.IsNear(Movements[w].VCxa().Right, high, 1e-5);
                // Direction is judged against the kWTe.X of the piece returned by nWTF() when
                // there is one, otherwise against this piece's VWT5.X.
                var nextX = Movements[w].nWTF() != null ? Movements[w].nWTF().kWTe.X : Movements[w].VWT5.X;
                degenerate[w] = isDegenerate(Movements[w]);
                // Both box sides lie at the ends: goesRight is true when the start X is below
                // nextX, and goesLeft is its opposite. Example: start 1 and next 4 give goesRight
                // true and goesLeft false.
                if (leftAtEnd & rightAtEnd)
                {
                    goesRight[w] = startX < nextX;
                    goesLeft[w] = !goesRight[w];
                }
                else if (leftAtEnd)
                {
                    var right = Movements[w].VCxa().Right;
                    // The XOR is true when Right lies above exactly one of startX and nextX, so
                    // the simple rule still applies. Example: start 1, VWT5.X 3, Right 3.5, next
                    // 4: right > 1 is true, right > 4 is false, so XOR is true.
                    if (right > startX ^ right > nextX)
                    {
                        goesRight[w] = startX < nextX;
                        goesLeft[w] = !goesRight[w];
                    }
                    else
                    {
                        // Otherwise the piece reaches right past both ends. Both flags are set, so
                        // it enters inflowing (+1) at its own event and again as a neighbour (+1),
                        // and the closing-turn event at Right takes the 2 away.
                        goesRight[w] = true;
                        goesLeft[w] = true;
                        needsInclusion.Add(new comEvent
                        {
                            X_crd = Movements[w].VCxa().Right,
                            inflowingSections = new mxqK[0],
                            outflowingSections = new mxqK[0],
                            openingTurns = new mxqK[0],
                            closingTurns = new mxqK[] {Movements[w]},
                            verticalSections = new mxqK[0]
                        });
                    }
                }
                else if (rightAtEnd)
                {
                    // Mirror of the case above, on the left side of the bounding box.
                    var left = Movements[w].VCxa().Left;
                    if (left > startX ^ left > nextX)
                    {
                        goesRight[w] = startX < nextX;
                        goesLeft[w] = !goesRight[w];
                    }
                    else
                    {
                        // Both flags are false, so the piece enters outflowing (-1) at its own
                        // event and as a neighbour, after the opening-turn event at Left has added
                        // 2. The count is 2 from Left, 1 past the first end and 0 past the second.
                        goesRight[w] = false;
                        goesLeft[w] = false;
                        needsInclusion.Add(new comEvent
                        {
                            X_crd = Movements[w].VCxa().Left,
                            inflowingSections = new mxqK[0],
                            outflowingSections = new mxqK[0],
                            openingTurns = new mxqK[] {Movements[w]},
                            closingTurns = new mxqK[0],
                            verticalSections = new mxqK[0]
                        });
                    }
                }
            }

            // Walks each chain of pieces linked by nWTF(), starting from the first unprocessed
            // non-null piece, until every piece has been visited. Each visited piece yields one
            // event at its kWTe.X.
            while (true)
            {
                var thisCurve = Movements.Where((t, i) => !processed[i] && t != null).FirstOrDefault();
                if (thisCurve == null)
                    break;
                // A chain stops at a piece already processed or at a piece with no nWTF().
                while (!processed[thisCurve.wWTS])
                {
                    var outF = new List<mxqK>();
                    var inF = new List<mxqK>();
                    var vert = new List<mxqK>();
                    // The piece itself is classed by its own flags: vertical if degenerate,
                    // inflowing (+1) if goesRight, otherwise outflowing (-1).
                    if (degenerate[thisCurve.wWTS])
                        vert.Add(thisCurve);
                    else if (goesRight[thisCurve.wWTS])
                        inF.Add(thisCurve);
                    else
                        outF.Add(thisCurve);

                    // The piece returned by LWTd() meets this X as well and is classed by
                    // goesLeft. A piece with goesRight true and goesLeft false is added at its own
                    // event and removed here, so it is counted over the X range between.
                    // Degenerate neighbours are left out.
                    var adjoining = thisCurve.LWTd();
                    if (adjoining != null && !degenerate[adjoining.wWTS])
                    {
                        if (goesLeft[adjoining.wWTS])
                            inF.Add(adjoining);
                        else
                            outF.Add(adjoining);
                    }

                    needsInclusion.Add(new comEvent
                    {
                        X_crd = thisCurve.kWTe.X,
                        outflowingSections = outF.ToArray(),
                        inflowingSections = inF.ToArray(),
                        verticalSections = vert.ToArray(),
                        openingTurns = new mxqK[0],
                        closingTurns = new mxqK[0]
                    });
                    processed[thisCurve.wWTS] = true;
                    if (thisCurve.nWTF() == null)
                        break;
                    thisCurve = thisCurve.nWTF();
                }
            }

            // LINQ OrderBy is stable, so events with equal X keep the order in which they were
            // created. First() throws if no piece produced an event.
            var sortedEvents = needsInclusion.OrderBy(x => x.X_crd).ToList();
            var groupStarts = new List<int>();
            var groupEnds = new List<int>();
            var mergedEvents = new List<comEvent>();
            // doesPlus equals the index in sortedEvents of the event being examined. A break at
            // index i therefore records i - 1 as the previous group's end and i as the new group's
            // start.
            var doesPlus = 1;
            var first = sortedEvents.First();
            var nextEndEvents = new List<comEvent> {first};
            groupStarts.Add(0);
            var val = first.X_crd;
            foreach (var nextEvent in sortedEvents.Skip(1))
            {
                // Each event is compared with the last event of the current group, so a run of
                // neighbours each within 1e-5 of the next can chain into one group wider than
                // 1e-5.
                if (NumberExtensions.IsNear(nextEndEvents.Last().X_crd, nextEvent.X_crd, 1e-5))
                {
                    nextEndEvents.Add(nextEvent);
                }
                else
                {
                    groupEnds.Add(doesPlus - 1);
                    // The merged event takes val, the X of the group's first event.
                    GoMerge(nextEndEvents, mergedEvents, val);
                    nextEndEvents = new List<comEvent> {nextEvent};
                    groupStarts.Add(doesPlus);
                    val = nextEvent.X_crd;
                }

                doesPlus++;
            }
            // After the loop doesPlus equals sortedEvents.Count, so the last group's end is one
            // past the last index. That group's merged X is its largest X.
            groupEnds.Add(doesPlus);
            GoMerge(nextEndEvents, mergedEvents, nextEndEvents.Max(x => x.X_crd));

            endEvents = new List<comEvent>();
            var position = 0;
            // Each group start equals the previous group's end plus one, so endEvents ends up
            // holding one merged event per group, in X order. Example: X values 0, 0 and 2 give
            // starts [0, 2], ends [1, 3] and two events, at X 0 and X 2.
            for (var group = 0; group < groupStarts.Count; group++)
            {
                while (position < groupStarts[group])
                {
                    endEvents.Add(sortedEvents[position]);
                    position++;
                }

                endEvents.Add(mergedEvents[group]);
                position = groupEnds[group] + 1;
            }
            for (; position < sortedEvents.Count; position++)
                endEvents.Add(sortedEvents[position]);

            // A piece listed as both inflowing and outflowing in one merged event would add and
            // remove itself at the same X, so it is dropped from both lists. Intersect yields it
            // once, and every copy of it is filtered out.
            for (var e = 0; e < endEvents.Count; e++)
            {
                var current = endEvents[e];
                var duplicates = current.inflowingSections.Intersect(current.outflowingSections).ToList();
                if (duplicates.Any())
                {
                    var inflowing = current.inflowingSections.Where(x => !duplicates.Contains(x)).ToArray();
                    var outflowing = current.outflowingSections.Where(x => !duplicates.Contains(x)).ToArray();
                    endEvents[e] = new comEvent
                    {
                        X_crd = current.X_crd,
                        outflowingSections = outflowing,
                        inflowingSections = inflowing,
                        openingTurns = current.openingTurns,
                        closingTurns = current.closingTurns,
                        verticalSections = current.verticalSections
                    };
                }
            }

            // Slab 0 is seeded by assignment from the first event: +1 for inflowing, -1 for
            // outflowing, +2 for opening and -2 for closing. A piece that sits in two of these
            // lists keeps the value from the later loop.
            coveragePiles = new Dictionary<int, int>[endEvents.Count];
            coveragePiles[0] = new Dictionary<int, int>();
            var firstEvent = endEvents[0];
            foreach (var seg in firstEvent.inflowingSections)
                coveragePiles[0][seg.wWTS] = 1;
            foreach (var seg in firstEvent.outflowingSections)
                coveragePiles[0][seg.wWTS] = -1;
            foreach (var seg in firstEvent.openingTurns)
                coveragePiles[0][seg.wWTS] = 2;
            foreach (var seg in firstEvent.closingTurns)
                coveragePiles[0][seg.wWTS] = -2;

            // Each later slab copies the previous counts and adds this event's deltas, so the
            // counts are running sums along X. Example: a piece that enters inflowing has 1 until
            // the event where it appears as outflowing, where it drops to 0 and leaves the keys.
            for (var id = 1; id < endEvents.Count; id++)
            {
                coveragePiles[id] = new Dictionary<int, int>();
                foreach (var key in coveragePiles[id - 1].Keys)
                    coveragePiles[id][key] = coveragePiles[id - 1][key];

                var current = endEvents[id];
                foreach (var seg in current.inflowingSections)
                    addCoverage(id, seg.wWTS, 1);
                foreach (var seg in current.outflowingSections)
                    addCoverage(id, seg.wWTS, -1);
                foreach (var seg in current.openingTurns)
                    addCoverage(id, seg.wWTS, 2);
                foreach (var seg in current.closingTurns)
                    addCoverage(id, seg.wWTS, -2);

                // Only zero counts are removed; negative counts stay as keys.
                foreach (var key in coveragePiles[id].Where(x => x.Value == 0).Select(x => x.Key).ToList())
                    coveragePiles[id].Remove(key);
            }
        }

        /// <summary>
        /// Joins the five lists of every event in a into one event at X c and appends it to b.
        /// Pieces repeated across the events are kept; the constructor's later pass deals with a
        /// piece listed as both inflowing and outflowing.
        /// </summary>
        private static void GoMerge(List<comEvent> a, List<comEvent> b, double c) {
            var outflowing = new List<mxqK>();
            var inflowing = new List<mxqK>();
            var opening = new List<mxqK>();
            var closing = new List<mxqK>();
            var vertical = new List<mxqK>();
            foreach (var e in a)
            {
                outflowing.AddRange(e.outflowingSections);
                inflowing.AddRange(e.inflowingSections);
                opening.AddRange(e.openingTurns);
                closing.AddRange(e.closingTurns);
                vertical.AddRange(e.verticalSections);
            }

            b.Add(new comEvent
            {
                X_crd = c,
                outflowingSections = outflowing.ToArray(),
                inflowingSections = inflowing.ToArray(),
                openingTurns = opening.ToArray(),
                closingTurns = closing.ToArray(),
                verticalSections = vertical.ToArray()
            });
        }

        /// <summary>
        /// For each candidate pair of distinct segment ids, FCxU is asked for cuts with tolerance
        /// Accuracy / 5. A result is kept when cuts[0].aW0T.Length() times the gap between the two
        /// BW00 values exceeds 0.9 × Accuracy. Example: Accuracy 0.5, length 10 and parameters 0.2
        /// and 0.25 give 0.5, which is above 0.45, so the result is kept.
        /// </summary>
        internal void simpleStackIntern() {
            needsCleanEndpoints = findCandidatePairs(Segments);
            needsCleanIntersection = new List<AxqI[]>();
            foreach (var pair in needsCleanEndpoints)
            {
                if (pair.First == pair.Second)
                    continue;
                var touches = true;
                var cuts = Segments[pair.First].FCxU(Segments[pair.Second], Accuracy / 5d, ref touches);
                if (!cuts.Any())
                    continue;
                if (cuts[0].aW0T.Length() * (cuts[1].BW00 - cuts[0].BW00) > Accuracy * 0.9)
                    needsCleanIntersection.Add(cuts);
            }
        }

        /// <summary>
        /// Sweeps the bounding-box X intervals of a. When an interval opens, it is paired with
        /// every interval still open, and each pair is stored as (lower id, higher id). Zero-width
        /// intervals are gathered as verticals, and those at the same X within 1e-5 go through
        /// addPair. X-overlapping pairs are kept only when Qxqy.zWM6 accepts their Bottom and Top
        /// values.
        /// </summary>
        internal static List<ValueTypes.ValuePair<int, int>> findCandidatePairs(TSegment[] a) {
            var points = sweepPoints(a, true, out var verticals);
            var pairs = new Dictionary<int, ICollection<int>>();
            var count = 0;
            for (var i = 0; i < verticals.Count; i++)
            {
                for (var j = i + 1; j < verticals.Count; j++)
                {
                    if (NumberExtensions.IsNear(verticals[i].First, verticals[j].First, 1e-5))
                        addPair(pairs, verticals[j].Second, verticals[j].Second, ref count);
                }
            }

            points.Sort(new VertpackXcomparer());
            // Every opening scans the whole active list, so the cost grows with the number of
            // intervals open at once. List.Remove deletes the first equal entry.
            var active = new List<mxqK>();
            foreach (var point in points)
            {
                if (point.left)
                {
                    foreach (var other in active)
                    {
                        NumberExtensions.Order(other.wWTS, point.v.wWTS, out var lower, out var higher);
                        addPair(pairs, lower, higher, ref count);
                    }

                    active.Add(point.v);
                }
                else
                {
                    active.Remove(point.v);
                }
            }

            var result = new List<ValueTypes.ValuePair<int, int>>();
            foreach (var pair in pairsFromDictionary(count, pairs))
            {
                var firstBounds = a[pair.First].VCxa();
                var secondBounds = a[pair.Second].VCxa();
                if (Qxqy.zWM6(firstBounds.Bottom, firstBounds.Top, secondBounds.Bottom, secondBounds.Top))
                    result.Add(pair);
            }

            return result;
        }

        /// <summary>
        /// Flattens the dictionary into (key, value) pairs; a serves only as the list's initial
        /// capacity, and the order comes from zgc.OTqo.
        /// </summary>
        private static List<ValueTypes.ValuePair<int, int>> pairsFromDictionary(int a, Dictionary<int, ICollection<int>> b) {
            var result = new List<ValueTypes.ValuePair<int, int>>(a);
            foreach (var key in zgc.OTqo(b.Keys))
            {
                foreach (var value in zgc.OTqo(b[key]))
                    result.Add(new ValueTypes.ValuePair<int, int>(key, value));
            }

            return result;
        }

        /// <summary>
        /// Adds c under key b unless that pair is already there, and increments d only for a new
        /// pair, so d ends as the number of distinct pairs.
        /// </summary>
        private static void addPair(Dictionary<int, ICollection<int>> a, int b, int c, ref int d) {
            if (!a.ContainsKey(b))
            {
                a[b] = new Collection<int> {c};
                d++;
                return;
            }

            if (!a[b].Contains(c))
            {
                a[b].Add(c);
                d++;
            }
        }

        /// <summary>
        /// Sweeps two sets together and reports only pairs whose X intervals overlap and whose
        /// firstSet tags differ. Each pair is keyed by the id of the entry whose firstSet is false.
        /// a is changed in place: b is appended and the whole list is sorted.
        /// </summary>
        internal static List<ValueTypes.ValuePair<int, int>> crossPairs(List<vertPack> a, IEnumerable<vertPack> b) {
            var comparer = new VertpackXcomparer();
            a.AddRange(b);
            a.Sort(comparer);
            var active = new List<vertPack>();
            var pairs = new Dictionary<int, ICollection<int>>();
            var count = 0;
            foreach (var point in a)
            {
                if (point.left)
                {
                    foreach (var other in active)
                    {
                        if (point.firstSet && !other.firstSet)
                            addPair(pairs, other.v.wWTS, point.v.wWTS, ref count);
                        else if (!point.firstSet && other.firstSet)
                            addPair(pairs, point.v.wWTS, other.v.wWTS, ref count);
                    }

                    active.Add(point);
                }
                else
                {
                    // Finds the first active entry for the same segment, compared by reference,
                    // and removes it; an end with no matching start is ignored.
                    var index = -1;
                    for (var m = 0; m < active.Count; m++)
                    {
                        if (ReferenceEquals(active[m].v, point.v))
                        {
                            index = m;
                            break;
                        }
                    }

                    if (index >= 0)
                        active.RemoveAt(index);
                }
            }

            return pairsFromDictionary(count, pairs);
        }

        /// <summary>
        /// Emits a start and an end vertPack for each non-null segment from its bounding box, all
        /// tagged with b as firstSet. Segments whose Left and Right lie within 1e-5 are also listed
        /// in c as (X, index) pairs.
        /// </summary>
        internal static List<vertPack> sweepPoints(TSegment[] a, bool b, out List<ValueTypes.ValuePair<double, int>> c) {
            c = new List<ValueTypes.ValuePair<double, int>>();
            var result = new List<vertPack>();
            for (var e = 0; e < a.Length; e++)
            {
                var segment = a[e];
                if (segment == null)
                    continue;
                var left = segment.VCxa().Left;
                var right = segment.VCxa().Right;
                if (NumberExtensions.IsNear(left, right, 1e-5))
                    c.Add(new ValueTypes.ValuePair<double, int>(left, e));
                result.Add(new vertPack {v = segment, left = true, X = segment.VCxa().Left, firstSet = b});
                result.Add(new vertPack {v = segment, left = false, X = segment.VCxa().Right, firstSet = b});
            }

            return result;
        }

        /// <summary>
        /// Adds c to piece b's count in slab a, treating a missing entry as 0.
        /// </summary>
        private void addCoverage(int a, int b, int c) {
            coveragePiles[a][b] = c + (coveragePiles[a].ContainsKey(b) ? coveragePiles[a][b] : 0);
        }

        /// <summary>
        /// Collects X positions where the pieces live in slab a meet the horizontal line Y = b. A
        /// piece is skipped unless its Top is at or below b and its Bottom at or above b. For
        /// Bezier pieces the value added is ymnY.Evaluate at the parameter Lmnk finds for b. For
        /// other pieces, line crossings outside the piece's 0 to 1 range or outside the slab's open
        /// X interval are dropped.
        /// </summary>
        private List<double> crossingsInSlab(int a, double b) {
            var result = new List<double>();
            var lowerStop = endEvents[a].X_crd;
            // endEvents[a + 1] must exist, so a has to be below the last event index.
            var higherStop = endEvents[a + 1].X_crd;
            foreach (var key in coveragePiles[a].Keys)
            {
                var segment = Movements[key];
                var bounds = segment.VCxa();
                if (bounds.Top > b || bounds.Bottom < b)
                    continue;
                if (UseBezier)
                {
                    var curve = (xxAf)segment;
                    var t = curve.Lmnk(b, 0.0001, 0d, 1d);
                    result.Add(curve.ymnY.Evaluate(t));
                }
                else
                {
                    var crossings = new txql(new vxqL(0d, b), new vxqL(1d, b)).dWTl(segment, true, true, true);
                    result.AddRange(crossings
                        .Where(x => x[1].BW00 >= 0d && x[1].BW00 <= 1d)
                        .Select(x => x[0].cW0v.X)
                        .Where(x => lowerStop < x && higherStop > x));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns in c and d the values on the two sides of piece a at parameter b, taken at the
        /// point XCxR(b). Degenerate pieces are measured by sampling windingNumber on either side
        /// of the point; all other pieces by counting crossings along a vertical line through it.
        /// </summary>
        internal void sideCoverage(mxqK a, double b, out int c, out int d) {
            var thisCurve = a;
            var point = thisCurve.XCxR(b);
            var slab = findSlab(point.X, out var onEvent);
            // A degenerate piece has no count of its own, so each side is found by searching slab
            // by slab. The search stops at a crossing at point.Y, at a different vertical piece
            // spanning point.Y, or at an event more than 0.1 away. The winding number is then read
            // halfway between that stop and this slab's event X.
            if (isDegenerate(thisCurve))
            {
                int before;
                if (slab == 0)
                {
                    // There is no slab to the left, so the left side is taken as outside, 0.
                    before = 0;
                }
                else
                {
                    var found = false;
                    var k = slab - 1;
                    var stop = point.X;
                    while (!found)
                    {
                        var crossings = crossingsInSlab(k, point.Y);
                        if (crossings.Any())
                        {
                            // The nearest crossing on the left is the largest X in that slab.
                            stop = crossings.Max();
                            found = true;
                        }
                        else
                        {
                            var current = endEvents[k];
                            stop = current.X_crd;
                            if (current.verticalSections.Any(v => !ReferenceEquals(v, thisCurve) && v.VCxa().Top < point.Y && v.VCxa().Bottom > point.Y))
                                found = true;
                            else
                                found = point.X - stop > 0.1;
                        }

                        k--;
                        if (!found && k == -1)
                        {
                            // The search ran past the first event, so stop is placed one unit
                            // before it.
                            stop = endEvents[0].X_crd - 1d;
                            found = true;
                        }
                    }

                    // Example: stop 2 and endEvents[slab].X_crd 4 give a sample at X 3, at the
                    // height of point.Y.
                    var middle = (stop + endEvents[slab].X_crd) / 2d;
                    before = windingNumber(new vxqL(middle, point.Y));
                }

                int after;
                if (slab == endEvents.Count - 1)
                {
                    after = 0;
                }
                else
                {
                    var found = false;
                    var k = slab;
                    var stop = point.X;
                    while (!found)
                    {
                        var crossings = crossingsInSlab(k, point.Y);
                        // k is advanced before the event check, so the event inspected is the
                        // right edge of the slab just searched.
                        k++;
                        if (crossings.Any())
                        {
                            stop = crossings.Min();
                            found = true;
                        }
                        else
                        {
                            var current = endEvents[k];
                            stop = current.X_crd;
                            if (current.verticalSections.Any(v => !ReferenceEquals(v, thisCurve) && v.VCxa().Top < point.Y && v.VCxa().Bottom > point.Y))
                                found = true;
                            else
                                found = stop - point.X > 0.1;
                        }

                        if (!found && k == endEvents.Count - 1)
                        {
                            // The search reached the last event, so stop is placed one unit beyond
                            // it.
                            stop = endEvents[k].X_crd + 1d;
                            found = true;
                        }
                    }

                    var middle = (stop + endEvents[slab].X_crd) / 2d;
                    after = windingNumber(new vxqL(middle, point.Y));
                }

                // When kWTe.Y is below VWT5.Y, d takes the left sample and c the right one;
                // otherwise the other way round.
                if (thisCurve.kWTe.Y < thisCurve.VWT5.Y)
                {
                    d = before;
                    c = after;
                    return;
                }

                c = before;
                d = after;
                return;
            }

            mxqK piece;
            // For Bezier input the query parameter b is mapped to a fragment: v advances while the
            // next entry's AmY0 is below b. Example: AmY0 values 0, 0.3 and 0.7 with b 0.5 give v
            // = 1, the second fragment.
            if (thisCurve.hChM() == PathDataType.Bezier)
            {
                var intersections = IntersectionsForSegment[thisCurve.wWTS];
                var v = 0;
                while (v < intersections.Count - 1 && intersections[v + 1].AmY0 < b)
                    v++;
                piece = orderedFragmentsForSegment[thisCurve.wWTS][v];
            }
            else
            {
                piece = thisCurve;
            }

            // Both sides default to 0, which is also the result when the point lies outside every
            // slab.
            c = 0;
            d = 0;
            if (slab < 0)
                return;
            // Strictly inside a slab, that slab's keys are exactly the pieces to test.
            if (!onEvent)
            {
                coverageAtSegment(piece, ref c, ref d, point, coveragePiles[slab]);
                return;
            }

            // On an event, pieces live on either side are combined, and a piece present in both
            // slabs keeps the larger count.
            var coverage = new Dictionary<int, int>();
            foreach (var key in coveragePiles[slab].Keys)
                coverage[key] = coveragePiles[slab][key];
            if (slab > 0)
            {
                foreach (var key in coveragePiles[slab - 1].Keys)
                {
                    if (coverage.ContainsKey(key))
                        coverage[key] = Math.Max(coveragePiles[slab][key], coveragePiles[slab - 1][key]);
                    else
                        coverage[key] = coveragePiles[slab - 1][key];
                }
            }

            // Pieces that meet the event at the point's X become starting or ending records.
            // Inflowing pieces at kWTe and outflowing pieces at VWT5 start here; the other two
            // ends finish here. Parameter 0 or 1 marks which end met, and such a piece's count
            // drops by one.
            var ending = new List<AxqI>();
            var starting = new List<AxqI>();
            foreach (var seg in endEvents[slab].inflowingSections)
            {
                if (seg.kWTe.XEquals(point))
                {
                    starting.Add(new AxqI(seg, 0d, seg.kWTe));
                    if (coverage.ContainsKey(seg.wWTS))
                        coverage[seg.wWTS]--;
                }

                if (seg.VWT5.XEquals(point))
                {
                    ending.Add(new AxqI(seg, 1d, seg.VWT5));
                    if (coverage.ContainsKey(seg.wWTS))
                        coverage[seg.wWTS]--;
                }
            }
            foreach (var seg in endEvents[slab].outflowingSections)
            {
                if (seg.kWTe.XEquals(point))
                {
                    ending.Add(new AxqI(seg, 0d, seg.kWTe));
                    if (coverage.ContainsKey(seg.wWTS))
                        coverage[seg.wWTS]--;
                }

                if (seg.VWT5.XEquals(point))
                {
                    starting.Add(new AxqI(seg, 1d, seg.VWT5));
                    if (coverage.ContainsKey(seg.wWTS))
                        coverage[seg.wWTS]--;
                }
            }

            // The ends are walked in ascending Y and the walk stops at the first one above
            // point.Y, so only ends at or below the point are counted, split as High (parameter >
            // 0.5) or Low.
            var endingHigh = 0;
            var endingLow = 0;
            foreach (var hit in ending.OrderBy(x => x.cW0v.Y))
            {
                if (hit.cW0v.Y > point.Y)
                    break;
                if (hit.BW00 > 0.5)
                    endingHigh++;
                else
                    endingLow++;
            }

            var startingHigh = 0;
            var startingLow = 0;
            foreach (var hit in starting.OrderBy(x => x.cW0v.Y))
            {
                if (hit.cW0v.Y > point.Y)
                    break;
                if (hit.BW00 > 0.5)
                    startingHigh++;
                else
                    startingLow++;
            }

            // A Low end and a High end pair up: correction is starting pairs minus ending pairs.
            // Example: startingHigh 1, startingLow 2 and endingHigh 0 give 1 - 0 = 1, which is
            // added to both sides.
            var correction = Math.Min(startingHigh, startingLow) - Math.Min(endingHigh, endingLow);
            // Pieces at 0 or below are dropped, but the queried piece is always kept so that
            // coverageAtSegment can find its own hit.
            foreach (var key in coverage.Where(x => x.Value <= 0).Select(x => x.Key).ToList())
                coverage.Remove(key);
            if (!coverage.ContainsKey(piece.wWTS))
                coverage[piece.wWTS] = 1;
            coverageAtSegment(piece, ref c, ref d, point, coverage);
            c += correction;
            d += correction;
        }

        /// <summary>
        /// Gathers hits (Y, parameter, piece) where a vertical line at d.X meets the pieces keyed
        /// in e, then walks them upward in Y with a signed count. On reaching a's own hit it writes
        /// the counts below and above it into b and c.
        /// </summary>
        private void coverageAtSegment(mxqK a, ref int b, ref int c, vxqL d, Dictionary<int, int> e) {
            var point = d;
            var hits = new List<Tuple<double, double, mxqK>>();
            Tuple<double, double, mxqK> own = null;
            var steep = false;
            // Each piece's X polynomial minus d.X is solved by mUm on the slightly widened range
            // -0.0001 to 1.0001. With no root, the nearer end (0 or 1) is used. Only the first
            // root is taken, and the parameter stored in the hit is 0.
            if (a.hChM() == PathDataType.Bezier)
            {
                foreach (var key in e.Keys)
                {
                    var curve = (xxAf)Movements[key];
                    var roots = new mUm(curve.ymnY.Minus(point.X), 1e-05);
                    roots.PTJn(-0.0001, 1.0001);
                    roots.jTus();
                    double t;
                    if (!roots.pTJp().Any())
                    {
                        var fromStart = point.X - curve.kWTe.X;
                        var fromEnd = point.X - curve.VWT5.X;
                        t = Math.Abs(fromStart) < Math.Abs(fromEnd) ? 0d : 1d;
                    }
                    else
                    {
                        t = roots.pTJp().First();
                    }

                    var onCurve = curve.XCxR(t);
                    var hit = new Tuple<double, double, mxqK>(onCurve.Y, 0d, curve);
                    hits.Add(hit);
                    if (key == a.wWTS)
                        own = hit;
                }
            }
            else
            {
                foreach (var key in e.Keys)
                {
                    // The ray runs from Y 0 to Y 1, so its own parameter at a crossing equals the
                    // crossing's Y; addMissedLineCrossing also stores y there.
                    var ray = new txql(new vxqL(point.X, 0d), new vxqL(point.X, 1d));
                    // Top is the smaller Y in these checks, so a piece whose Top is above point.Y
                    // cannot be met at or below the point and is skipped.
                    if (Movements[key].VCxa().Top > point.Y)
                        continue;
                    var crossings = ray.dWTl(Movements[key], true, true, true)
                        .Where(x => x[1].BW00 >= 0d && x[1].BW00 <= 1d).ToList();
                    addMissedLineCrossing(point.X, crossings, key, ray);
                    var found = crossings.Select(x => new Tuple<double, double, mxqK>(x[0].cW0v.Y, x[1].BW00, x[1].aW0T)).ToList();
                    hits.AddRange(found);
                    if (key == a.wWTS)
                    {
                        // For an arc, steep is set when IW07 minus the point has an X to Y ratio
                        // above 10000 in magnitude. Then no own hit is picked, and the arc's sides
                        // are settled in the walk below.
                        if (a.hChM() == PathDataType.TrueArc)
                        {
                            var offset = ((kxqV)a).IW07 - point;
                            steep = Math.Abs(offset.X / offset.Y) > 10000d;
                        }

                        if (crossings.Count == 1)
                        {
                            own = found.First();
                        }
                        else if (!steep)
                        {
                            // With several crossings, the own hit is whichever of the first two
                            // has a ray parameter, that is its Y, closer to point.Y.
                            var distances = crossings.Select(x => Math.Abs(x[0].BW00 - point.Y)).ToList();
                            own = distances[0] < distances[1] ? found.First() : found.Last();
                        }
                    }
                }
            }

            // count is the signed number of crossings met so far, counting up from below.
            var count = 0;
            foreach (var hit in hits.OrderBy(x => x.Item1))
            {
                var segment = hit.Item3;
                if (steep && ReferenceEquals(a, segment))
                    continue;
                var below = count;
                // In steep mode the first other hit above the point ends the walk. The sides
                // become (below, below + 1) or (below - 1, below), chosen by yW09.
                if (steep && point.Y < hit.Item1)
                {
                    if (!((kxqV)a).yW09)
                    {
                        b = below;
                        c = below + 1;
                    }
                    else
                    {
                        b = below - 1;
                        c = below;
                    }

                    steep = false;
                    break;
                }

                // Lines and Beziers count +1 when kWTe.X is below VWT5.X. Arcs use the sign of
                // jW0G at the hit's parameter, flipped by yW09.
                bool rising;
                if (segment.hChM() != PathDataType.TrueArc)
                {
                    rising = segment.kWTe.X < segment.VWT5.X;
                }
                else
                {
                    var arc = (kxqV)hit.Item3;
                    rising = arc.jW0G(hit.Item2) < 0d ^ arc.yW09;
                }

                if (rising)
                    count++;
                else
                    count--;

                // A reference comparison finds the exact own tuple. Example: below 2 with a rising
                // own hit gives b 2 and c 3; a falling one gives b 1 and c 2.
                if (ReferenceEquals(own, hit))
                {
                    if (rising)
                    {
                        b = below;
                        c = count;
                    }
                    else
                    {
                        b = count;
                        c = below;
                    }

                    break;
                }
            }

            // Still steep means no other hit lay above the point, so fixed values, 0 and 1 or -1
            // and 0, are chosen by yW09.
            if (steep)
            {
                if (!((kxqV)a).yW09)
                {
                    b = 0;
                    c = 1;
                    return;
                }

                b = -1;
                c = 0;
            }
        }

        /// <summary>
        /// When the ray found nothing on a Line piece whose X range strictly contains a, a crossing
        /// is interpolated and added in the same two-record form. Example: kWTe (0, 0), VWT5 (4, 2)
        /// and a 1 give t 0.25 and y 0.5.
        /// </summary>
        private void addMissedLineCrossing(double a, List<AxqI[]> b, int c, txql d) {
            if (b.Count < 1)
            {
                var bounds = Movements[c].VCxa();
                var start = Movements[c].kWTe;
                var end = Movements[c].VWT5;
                if (Movements[c].hChM() == PathDataType.Line && a > bounds.Left && a < bounds.Right)
                {
                    var offset = a - start.X;
                    var t = offset / (end.X - start.X);
                    var y = start.Y + t * (end.Y - start.Y);
                    var crossing = new vxqL(a, y);
                    b.Add(new[] {new AxqI(d, y, crossing), new AxqI(Movements[c], t, crossing)});
                }
            }
        }

        /// <summary>
        /// Any non-zero winding counts as inside, whatever its sign.
        /// </summary>
        internal bool isInside(vxqL a) {
            return windingNumber(a) != 0;
        }

        /// <summary>
        /// Outside all slabs the winding is 0. Strictly inside a slab, that slab's keys are
        /// counted. On an event, the same slab combining and end correction as in sideCoverage are
        /// applied before counting.
        /// </summary>
        private int windingNumber(vxqL a) {
            var slab = findSlab(a.X, out var onEvent);
            if (slab < 0)
                return 0;
            if (!onEvent)
                return !UseBezier ? windingForLines(a, coveragePiles[slab]) : windingForBeziers(a, coveragePiles[slab]);

            var coverage = new Dictionary<int, int>();
            foreach (var key in coveragePiles[slab].Keys)
                coverage[key] = coveragePiles[slab][key];
            if (slab > 0)
            {
                foreach (var key in coveragePiles[slab - 1].Keys)
                {
                    if (coverage.ContainsKey(key))
                        coverage[key] = Math.Max(coveragePiles[slab][key], coveragePiles[slab - 1][key]);
                    else
                        coverage[key] = coveragePiles[slab - 1][key];
                }
            }

            var ending = new List<AxqI>();
            var starting = new List<AxqI>();
            foreach (var seg in endEvents[slab].inflowingSections)
            {
                if (seg.kWTe.XEquals(a))
                {
                    starting.Add(new AxqI(seg, 0d, seg.kWTe));
                    coverage[seg.wWTS]--;
                }

                if (seg.VWT5.XEquals(a))
                {
                    ending.Add(new AxqI(seg, 1d, seg.VWT5));
                    coverage[seg.wWTS]--;
                }
            }
            foreach (var seg in endEvents[slab].outflowingSections)
            {
                if (seg.kWTe.XEquals(a))
                {
                    ending.Add(new AxqI(seg, 0d, seg.kWTe));
                    coverage[seg.wWTS]--;
                }

                if (seg.VWT5.XEquals(a))
                {
                    starting.Add(new AxqI(seg, 1d, seg.VWT5));
                    coverage[seg.wWTS]--;
                }
            }

            var endingHigh = 0;
            var endingLow = 0;
            foreach (var hit in ending.OrderBy(x => x.cW0v.Y))
            {
                if (hit.cW0v.Y > a.Y)
                    break;
                if (hit.BW00 > 0.5)
                    endingHigh++;
                else
                    endingLow++;
            }

            var startingHigh = 0;
            var startingLow = 0;
            foreach (var hit in starting.OrderBy(x => x.cW0v.Y))
            {
                if (hit.cW0v.Y > a.Y)
                    break;
                if (hit.BW00 > 0.5)
                    startingHigh++;
                else
                    startingLow++;
            }

            // The same pairing correction as in sideCoverage, added to the count from below.
            var correction = Math.Min(startingHigh, startingLow) - Math.Min(endingHigh, endingLow);
            foreach (var key in coverage.Where(x => x.Value <= 0).Select(x => x.Key).ToList())
                coverage.Remove(key);
            var winding = !UseBezier ? windingForLines(a, coverage) : windingForBeziers(a, coverage);
            return winding + correction;
        }

        /// <summary>
        /// Counts signed crossings of a vertical ray at a.X with every keyed piece, in ascending Y,
        /// and stops at the first crossing above a.Y; crossings exactly at a.Y still count.
        /// </summary>
        private int windingForLines(vxqL a, Dictionary<int, int> b) {
            var count = 0;
            var ray = new txql(new vxqL(a.X, 0d), new vxqL(a.X, 1d));
            var crossings = new List<AxqI[]>();
            foreach (var key in b.Keys)
            {
                var found = ray.dWTl(Movements[key], true, true, true)
                    .Where(x => x[1].BW00 >= 0d && x[1].BW00 <= 1d).ToList();
                addMissedLineCrossing(a.X, found, key, ray);
                crossings.AddRange(found);
            }

            foreach (var crossing in crossings.OrderBy(x => x[0].cW0v.Y))
            {
                if (crossing[0].cW0v.Y > a.Y)
                    return count;
                bool rising;
                if (crossing[1].aW0T.hChM() != PathDataType.TrueArc)
                {
                    rising = crossing[1].aW0T.kWTe.X < crossing[1].aW0T.VWT5.X;
                }
                else
                {
                    var arc = (kxqV)crossing[1].aW0T;
                    rising = arc.jW0G(crossing[1].BW00) < 0d ^ arc.yW09;
                }

                if (rising)
                    count++;
                else
                    count--;
            }

            return count;
        }

        /// <summary>
        /// Finds each keyed piece's height at a.X. It uses the end's Y when an end passes XEquals;
        /// otherwise, provided a.Y is at least Top, it uses emn6.Evaluate at the parameter VmnP
        /// returns, but only when that parameter lies strictly between 0 and 1. Each height at or
        /// below a.Y adds +1 or -1, depending on whether kWTe.X is below VWT5.X.
        /// </summary>
        private int windingForBeziers(vxqL a, Dictionary<int, int> b) {
            var count = 0;
            var heights = new List<ValueTypes.ValuePair<int, double>>();
            foreach (var key in b.Keys)
            {
                var curve = (xxAf)Movements[key];
                if (curve.kWTe.XEquals(a))
                {
                    heights.Add(new ValueTypes.ValuePair<int, double>(key, curve.kWTe.Y));
                }
                else if (curve.VWT5.XEquals(a))
                {
                    heights.Add(new ValueTypes.ValuePair<int, double>(key, curve.VWT5.Y));
                }
                else if (a.Y >= curve.VCxa().Top)
                {
                    var t = curve.VmnP(a.X, 0.0001, 0d, 1d);
                    if (t > 0d && t < 1d)
                        heights.Add(new ValueTypes.ValuePair<int, double>(key, curve.emn6.Evaluate(t)));
                }
            }

            foreach (var height in heights.OrderBy(x => x.Second))
            {
                if (height.Second > a.Y)
                    return count;
                if (Movements[height.First].kWTe.X < Movements[height.First].VWT5.X)
                    count++;
                else
                    count--;
            }

            return count;
        }

        /// <summary>
        /// Binary search over the event X values. It returns i with endEvents[i].X_crd &lt; a &lt;
        /// endEvents[i + 1].X_crd, or the event's index with b set when a lies within 1e-5 of the
        /// first, the last or a probed event. A value before the first event or after the last
        /// gives -1. Example: events at 0, 2, 5, 9 and a = 3 return 1; a = 5 returns 2 with b true.
        /// </summary>
        private int findSlab(double a, out bool b) {
            b = false;
            var first = endEvents[0].X_crd;
            var low = 0;
            var high = endEvents.Count - 1;
            if (NumberExtensions.IsNear(a, first, 1e-05))
            {
                b = true;
                return low;
            }

            if (a < first)
                return -1;

            var last = endEvents.Last().X_crd;
            if (NumberExtensions.IsNear(a, last, 1e-05))
            {
                b = true;
                return high;
            }

            if (a > last)
                return -1;

            // The loop keeps endEvents[low].X_crd < a < endEvents[high].X_crd and ends once low
            // and high are adjacent.
            while (low + 1 != high)
            {
                var middle = (low + high) / 2;
                if (NumberExtensions.IsNear(a, endEvents[middle].X_crd, 1e-05))
                {
                    b = true;
                    return middle;
                }

                if (a < endEvents[middle].X_crd)
                    high = middle;
                else
                    low = middle;
            }

            return low;
        }
    }
}
