/*
 * Turns lists of segments, placed by their YAJV index, into a sweep of X positions (ComEvent)
 * where each event adds +1, −1, +2 or −2 to a segment's count, so that windingNumbers[i] holds the
 * nonzero counts of the segments met between event i and event i + 1. When the first non-null
 * segment is a Bezier, the segments are first split into pieces by SetPartitions, and
 * near-coincident pairs of the unsplit segments are gathered by CollectOverlaps through the
 * sweep-and-box test in FindCandidatePairs. Queries locate the event range with
 * ContributedEventLookup, a binary search over event positions, then count signed crossings of a
 * vertical line at the point's X that lie at or below its Y. WindingNumberAt and ContainsPoint
 * give the number at a point, and PredictWindingNumbers gives the numbers on both sides of a curve
 * at a parameter. All queries read state that the constructor builds once, and the constructor
 * needs at least one non-null segment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace UMq8
{
    /// <summary>
    /// The polygon class converts a set of segments to a polygon that can report winding numbers.
    /// </summary>
    public class Polygon<TSegment> where TSegment : iA8Z.nA8X
    {
        /// <summary>
        /// Input segments placed by CombineSegments at their YAJV index; unused indexes stay null,
        /// and partitionedLines and originalPartitions use the same indexing.
        /// </summary>
        internal readonly TSegment[] original;

        /// <summary>
        /// For each original index, the list that xAeZ returned for that segment; only
        /// SetPartitions fills it, so it stays null for non-Bezier input, and PredictWindingNumbers
        /// reads each entry's UAWa to choose a piece.
        /// </summary>
        private List<YAWH.vAW9>[] partitionedLines;

        /// <summary>
        /// For each original index, the pieces SetPartitions split that segment into (one rebuilt
        /// segment when xAeZ returned a single entry); PredictWindingNumbers takes piece i from
        /// here.
        /// </summary>
        private List<iA8Z.nA8X>[] originalPartitions;

        /// <summary>
        /// Segments that the event sweep and every winding query run on, indexed by YAJV: the split
        /// pieces for Bezier input, otherwise the same objects as original.
        /// </summary>
        private readonly iA8Z.nA8X[] segments;

        /// <summary>
        /// Events sorted from smallest X to greatest, each holding the segments that start, end or turn there.
        /// </summary>
        private readonly List<ComEvent> contribEvents;

        /// <summary>
        /// For each event, each segment index is mapped to a winding number.
        /// </summary>
        private readonly Dictionary<int, int>[] windingNumbers;

        /// <summary>
        /// The input lists exactly as passed to the constructor.
        /// </summary>
        internal readonly List<List<TSegment>> inputSegments;

        /// <summary>
        /// Set from the type of the first non-null segment only, and it selects the Bezier path or
        /// the line and arc path in every query.
        /// </summary>
        private readonly bool isBezier;

        /// <summary>
        /// Used by CollectOverlaps: a fifth of it goes to tFNG and 90% of it is the overlap
        /// threshold.
        /// </summary>
        internal readonly double tolerance;

        /// <summary>
        /// One hit array for each candidate pair whose estimated overlap passes the threshold in
        /// CollectOverlaps; it is filled only for Bezier input.
        /// </summary>
        internal List<PathGeometry.Intersections.SegmentIntersection[]> TE_intersections;

        /// <summary>
        /// Index pairs of segments that may intersect.
        /// </summary>
        internal List<ValueTypes.ValuePair<int, int>> IP_Segments;

        /// <summary>
        /// Places every segment at its index.
        /// </summary>
        internal static T[] CombineSegments<T>(List<List<T>> a) where T : iA8Z.nA8X
        {
            // The array length is one more than the largest YAJV in any list, so YAJV values 0, 2
            // and 5 give length 6 with nulls at 1, 3 and 4; Max throws InvalidOperationException
            // when the outer list or any inner list is empty.
            var output = new T[a.Max(list => list.Max(item => item.YAJV)) + 1];

            foreach (var list in a)
            {
                foreach (var segment in list)
                {
                    // A later segment with the same YAJV overwrites an earlier one, and a negative
                    // YAJV throws IndexOutOfRangeException.
                    output[segment.YAJV] = segment;
                }
            }

            return output;
        }

        /// <summary>
        /// Splits each Bezier segment at its data points.
        /// </summary>
        private IEnumerable<List<iA8Z.nA8X>> SetPartitions(IEnumerable<List<TSegment>> a)
        {
            // Both lookup arrays are sized by original, not by the piece count, because they are
            // indexed by the YAJV of the unsplit segment.
            partitionedLines = new List<YAWH.vAW9>[original.Length];
            originalPartitions = new List<iA8Z.nA8X>[original.Length];

            List<List<iA8Z.nA8X>> output = new List<List<iA8Z.nA8X>>();
            foreach (var list in a)
            {
                List<iA8Z.nA8X> parts = new List<iA8Z.nA8X>();
                foreach (var item in list)
                {
                    // The cast goes through object and throws InvalidCastException when an item is
                    // not a CAed.aAet; the constructor calls this only when the first non-null
                    // segment is a Bezier.
                    CAed.aAet segment = (CAed.aAet)(object)item;
                    List<YAWH.vAW9> dataPoints = segment.xAeZ();
                    partitionedLines[item.YAJV] = dataPoints;
                    // A single entry from xAeZ means no split: a new aAet is built from the same
                    // mAJg, WA0E, yA0G and SAJr with a final 0, and it becomes the only piece.
                    if (dataPoints.Count == 1)
                    {
                        var newLine = new CAed.aAet(segment.mAJg, segment.WA0E, segment.yA0G, segment.SAJr, 0);
                        parts.Add((iA8Z.nA8X)newLine);
                        originalPartitions[item.YAJV] = new List<iA8Z.nA8X>() { (iA8Z.nA8X)newLine };
                        continue;
                    }
                    var yDistances = new List<double>();
                    List<global::Quaratia.Geometry.Vector2D> partitionPoints = new List<global::Quaratia.Geometry.Vector2D>();
                    // The first entry is skipped; each later entry adds its UAWa to yDistances and
                    // its dAWS to partitionPoints in matching order, and both lists go to sA0O
                    // with 0.5.
                    foreach (var dataPoint in dataPoints.Skip(1))
                    {
                        yDistances.Add(dataPoint.UAWa);
                        partitionPoints.Add(dataPoint.dAWS);
                    }

                    // The pieces from sA0O are stored for this original index and appended to this
                    // list's output, so each output list keeps the order of its input segments.
                    originalPartitions[item.YAJV] = segment.sA0O(partitionPoints, yDistances, 0.5).ToList<iA8Z.nA8X>();
                    parts.AddRange(originalPartitions[item.YAJV]);
                }
                output.Add(parts);
            }
            // UMIg takes output by reference and so may replace the list; EMII then gets whatever
            // list results, and that list is what the constructor passes to CombineSegments.
            QMVN.oMVg.UMIg<iA8Z.nA8X>(ref output);
            QMVN.oMVg.EMII<iA8Z.nA8X>(output);
            return output;
        }

        /// <summary>
        /// True when the tangent at parameter 0.5 has an X part within 1e-5 of zero relative to its
        /// Y part, so the segment runs vertically at its middle; TrueArc segments never qualify.
        /// The constructor files such segments under Horizontal, where they add nothing to the
        /// counts.
        /// </summary>
        internal static bool IsHorizontalized(iA8Z.nA8X a)
        {
            if (a.OFcH() == Quaratia.Platform.Drawing.PathDataType.TrueArc)
            {
                return false;
            }

            global::Quaratia.Geometry.Vector2D tangent = a.iFNH(0.5);
            return global::Utilities.Numerics.NumericExtensions.IsZero(tangent.X / tangent.Y, 1e-05);
        }

        /// <summary>
        /// Builds the events in five steps: choose or split the segments, compare each segment's
        /// box sides with its end X values, walk every chain of segments to emit one event per
        /// segment, merge events whose positions lie within 1e-5, and accumulate the per-event
        /// counts into windingNumbers.
        /// </summary>
        public Polygon(List<List<TSegment>> input, double tolerance = 0.5)
        {
            inputSegments = input;
            original = CombineSegments(input);
            this.tolerance = tolerance;

            // First throws InvalidOperationException when every entry of original is null, so at
            // least one segment is required.
            TSegment d2 = original.First(item => item != null);
            // Only this one segment decides the path, so mixed input follows the type of whichever
            // non-null segment has the lowest index.
            isBezier = d2.OFcH() == Quaratia.Platform.Drawing.PathDataType.Bezier;

            if (isBezier)
            {
                // The split happens before CollectOverlaps, but CollectOverlaps works on original,
                // not on the pieces.
                var partitions = SetPartitions(input).ToList();
                segments = CombineSegments(partitions);
                CollectOverlaps();
            }
            else
            {
                // Line and arc input is used unsplit, as the same objects that original holds.
                segments = original.Select(item => (iA8Z.nA8X)item).ToArray();
            }

            // Flags indexed like segments: ShouldVertCenterPoint chooses whether a segment counts
            // +1 (Increasing) or −1 (Decreasing) at its own event, shouldBeCrossCenter chooses the
            // same when it is returned by lA84() at another segment's event, and processed marks
            // segments that already have their event.
            bool[] ShouldVertCenterPoint = new bool[segments.Length];
            bool[] shouldBeCrossCenter = new bool[segments.Length];
            bool[] processed = new bool[segments.Length];
            bool[] horizontalized = new bool[segments.Length];

            var tempHor = new List<ComEvent>();

            for (int i = 0; i < segments.Length; i++)
            {
                if (segments[i] != null)
                {
                    var L = segments[i].mAJg.X;

                    global::Utilities.Numerics.NumericExtensions.Order(L, segments[i].SAJr.X, out double MIN, out double MAX);

                    // leftIsEnd and rightIsEnd test whether the box's Left and Right match the
                    // lower and higher end X within 1e-5; when one does not match, a separate
                    // turning event is added at that box side.
                    bool leftIsEnd = global::Utilities.Numerics.NumericExtensions.IsNear(segments[i].IFNm().Left, MIN, 1e-5);

                    bool rightIsEnd = global::Utilities.Numerics.NumericExtensions.IsNear(segments[i].IFNm().Right, MAX, 1e-5);

                    // Oa is the X of the next segment's mAJg, or of SAJr when tA82() is null;
                    // comparing it with L gives the direction the segment runs in X.
                    double Oa;
                    if (segments[i].tA82() != null)
                    {
                        Oa = segments[i].tA82().mAJg.X;
                    }
                    else
                    {
                        Oa = segments[i].SAJr.X;
                    }

                    horizontalized[i] = IsHorizontalized(segments[i]);

                    // Both box sides are ends: a segment running toward greater X counts +1 at its
                    // own event and −1 where it appears as lA84(), and one running the other way
                    // gets the opposite signs. For example, with L 0 and Oa 3, if it is lA84() of
                    // the segment processed at X 3, its count is 1 only on (0, 3).
                    if (leftIsEnd && rightIsEnd)
                    {
                        ShouldVertCenterPoint[i] = L < Oa;
                        shouldBeCrossCenter[i] = !ShouldVertCenterPoint[i];
                    }
                    else if (leftIsEnd)
                    {
                        bool rightOfStart = segments[i].IFNm().Right > L;

                        // Box Right differs from the higher end. When Right is beyond both L and
                        // Oa the XOR is false, and the else branch gives +1 at both ends plus a −2
                        // RightTurns event at Right; for example L 1, Oa 0 and Right 2 give, if
                        // the segment is lA84() at X 0, counts 1 on (0, 1), 2 on (1, 2) and 0
                        // after 2.
                        if (rightOfStart ^ segments[i].IFNm().Right > Oa)
                        {
                            ShouldVertCenterPoint[i] = L < Oa;
                            shouldBeCrossCenter[i] = !ShouldVertCenterPoint[i];
                        }
                        else
                        {
                            ShouldVertCenterPoint[i] = true;
                            shouldBeCrossCenter[i] = true;

                            tempHor.Add(new ComEvent()
                            {
                                Position = segments[i].IFNm().Right,
                                Increasing = new iA8Z.nA8X[0],
                                Decreasing = new iA8Z.nA8X[0],
                                LeftTurns = new iA8Z.nA8X[0],
                                RightTurns = new iA8Z.nA8X[] { segments[i] },
                                Horizontal = new iA8Z.nA8X[0],
                            });
                        }
                    }
                    else if (rightIsEnd)
                    {
                        bool leftOfStart = segments[i].IFNm().Left > L;

                        // The mirror case for box Left: the else branch gives −1 at both ends and
                        // a +2 LeftTurns event at Left, so L 2, Oa 1 and Left 0 give, if the
                        // segment is lA84() at X 1, counts 2 on (0, 1), 1 on (1, 2) and 0 after 2.
                        if (leftOfStart ^ segments[i].IFNm().Left > Oa)
                        {
                            ShouldVertCenterPoint[i] = L < Oa;
                            shouldBeCrossCenter[i] = !ShouldVertCenterPoint[i];
                        }
                        else
                        {
                            ShouldVertCenterPoint[i] = false;
                            shouldBeCrossCenter[i] = false;
                            tempHor.Add(new ComEvent()
                            {
                                Position = segments[i].IFNm().Left,
                                Increasing = new iA8Z.nA8X[0],
                                Decreasing = new iA8Z.nA8X[0],
                                LeftTurns = new iA8Z.nA8X[] { segments[i] },
                                RightTurns = new iA8Z.nA8X[0],
                                Horizontal = new iA8Z.nA8X[0],
                            });
                        }
                    }
                }
            }

            // Takes the first unprocessed non-null segment and walks its tA82() chain, emitting
            // one event per segment at the X of its mAJg, until tA82() returns null or the walk
            // reaches a segment already processed; each pass rescans segments from the start.
            while (true)
            {
                iA8Z.nA8X Py = segments.Where((candidate, idx) => candidate != null && !processed[idx]).FirstOrDefault();

                if (Py == null)
                {
                    break;
                }

                while (!processed[Py.YAJV])
                {
                    var lists = new List<iA8Z.nA8X>();
                    var list2 = new List<iA8Z.nA8X>();
                    var list3 = new List<iA8Z.nA8X>();

                    // A segment flagged by IsHorizontalized goes only into Horizontal; otherwise
                    // ShouldVertCenterPoint picks Increasing (+1) or Decreasing (−1).
                    if (horizontalized[Py.YAJV])
                    {
                        list3.Add(Py);
                    }
                    else if (ShouldVertCenterPoint[Py.YAJV])
                    {
                        list2.Add(Py);
                    }
                    else
                    {
                        lists.Add(Py);
                    }

                    // The segment from lA84() also gets a contribution here unless it is null or
                    // flagged by IsHorizontalized, with its sign chosen by shouldBeCrossCenter;
                    // this is the only way a segment is counted at an X other than its own mAJg
                    // and its turning events.
                    var vZn = Py.lA84();

                    if (vZn != null && !horizontalized[vZn.YAJV])
                    {
                        if (shouldBeCrossCenter[vZn.YAJV])
                        {
                            list2.Add(vZn);
                        }
                        else
                        {
                            lists.Add(vZn);
                        }
                    }

                    tempHor.Add(new ComEvent
                    {
                        Position = Py.mAJg.X,
                        Decreasing = lists.ToArray(),
                        Increasing = list2.ToArray(),
                        Horizontal = list3.ToArray(),
                        LeftTurns = new iA8Z.nA8X[0],
                        RightTurns = new iA8Z.nA8X[0],
                    });
                    // Marking before moving on is what ends the inner loop when the chain comes
                    // back to a segment it has already visited.
                    processed[Py.YAJV] = true;

                    if (Py.tA82() == null)
                    {
                        break;
                    }

                    Py = Py.tA82();
                }
            }

            // OrderBy is stable, so events at equal positions keep the order they were emitted in;
            // every non-null segment emits one event, so ordered is never empty here.
            var ordered = tempHor.OrderBy(item => item.Position).ToList();

            var partOuts = new List<ComEvent>();

            var startStops = new List<int>();
            var stop = new List<int>();

            // Groups consecutive events whose position is within 1e-5 of the last event already in
            // the group, so positions 0, 0.000008 and 0.000016 form one group although its ends
            // differ by more than 1e-5; startStops and stop record each group's first and last
            // index in ordered.
            int index = 1;

            var firstresult = ordered.First();

            var indexpartOuts = new List<ComEvent>() { firstresult };

            startStops.Add(0);

            double lastVal = firstresult.Position;

            foreach (var item in ordered.Skip(1))
            {
                if (global::Utilities.Numerics.NumericExtensions.IsNear(indexpartOuts.Last().Position, item.Position, 1e-5))
                {
                    indexpartOuts.Add(item);
                }
                else
                {
                    stop.Add(index - 1);
                    // Closes the previous group, using the position of its first event (lastVal)
                    // as the merged position.
                    MergeEvents(indexpartOuts, partOuts, lastVal);

                    indexpartOuts = new List<ComEvent>() { item };

                    startStops.Add(index);
                    lastVal = item.Position;
                }

                index++;
            }

            // stop gets ordered.Count here, since index has counted every event after the first.
            stop.Add(index);

            // The last group is merged at its greatest position rather than at the position of its
            // first event.
            MergeEvents(indexpartOuts, partOuts, indexpartOuts.Max(hj => hj.Position));

            contribEvents = new List<ComEvent>();

            int orderedIndex = 0;

            // Rebuilds contribEvents from ordered and the merged groups: each group's span is
            // replaced by its single merged event, and orderedIndex jumps past the span using
            // stop. Since stop[j] is startStops[j + 1] − 1, the merged events come out in sorted
            // order, one per group.
            for (int j = 0; j < startStops.Count; j++)
            {
                for (; orderedIndex < startStops[j]; orderedIndex++)
                {
                    contribEvents.Add(ordered[orderedIndex]);
                }

                contribEvents.Add(partOuts[j]);

                orderedIndex = stop[j] + 1;
            }

            for (; orderedIndex < ordered.Count; orderedIndex++)
            {
                contribEvents.Add(ordered[orderedIndex]);
            }

            // A segment listed as both Increasing and Decreasing in one merged event is dropped
            // from both arrays, so the endpoint scans in WindingNumberAt and PredictWindingNumbers
            // do not see it there; ComEvent is a struct, so the list slot is replaced with a new
            // value.
            for (int i = 0; i < contribEvents.Count; i++)
            {
                var current = contribEvents[i];

                var duplicates = current.Increasing.Intersect(current.Decreasing).ToList();

                if (duplicates.Any())
                {
                    var half = current.Increasing.Where(item => !duplicates.Contains(item)).ToArray();
                    var other = current.Decreasing.Where(item => !duplicates.Contains(item)).ToArray();

                    contribEvents[i] = new ComEvent()
                    {
                        Position = current.Position,
                        Decreasing = other,
                        Increasing = half,
                        LeftTurns = current.LeftTurns,
                        RightTurns = current.RightTurns,
                        Horizontal = current.Horizontal,
                    };
                }
            }

            // The first event's counts are assigned rather than added, so a segment named in more
            // than one of its arrays keeps only the last value set, with RightTurns applied last.
            windingNumbers = new Dictionary<int, int>[contribEvents.Count];
            windingNumbers[0] = new Dictionary<int, int>();
            var previous = contribEvents[0];

            foreach (var item in previous.Increasing)
            {
                windingNumbers[0][item.YAJV] = 1;
            }

            foreach (var item in previous.Decreasing)
            {
                windingNumbers[0][item.YAJV] = -1;
            }

            foreach (var item in previous.LeftTurns)
            {
                windingNumbers[0][item.YAJV] = 2;
            }

            foreach (var item in previous.RightTurns)
            {
                windingNumbers[0][item.YAJV] = -2;
            }

            // Each later event starts from a copy of the previous counts and adds its own
            // contributions, so windingNumbers[i] describes the open range from event i to event i
            // + 1.
            for (int i = 1; i < contribEvents.Count; i++)
            {
                windingNumbers[i] = new Dictionary<int, int>();

                foreach (var segmentIndex in windingNumbers[i - 1].Keys)
                {
                    windingNumbers[i][segmentIndex] = windingNumbers[i - 1][segmentIndex];
                }

                var thisSlice = contribEvents[i];

                foreach (var item in thisSlice.Increasing)
                {
                    AddWindingNumber(i, item.YAJV, 1);
                }

                foreach (var item in thisSlice.Decreasing)
                {
                    AddWindingNumber(i, item.YAJV, -1);
                }

                foreach (var item in thisSlice.LeftTurns)
                {
                    AddWindingNumber(i, item.YAJV, 2);
                }

                foreach (var item in thisSlice.RightTurns)
                {
                    AddWindingNumber(i, item.YAJV, -2);
                }

                // Counts that reach zero are dropped, so every remaining key has a nonzero count;
                // queries use only the keys, except where an on-event query merges the values.
                var removers = from wind in windingNumbers[i] where wind.Value == 0 select wind.Key;
                foreach (var rem in removers.ToList())
                {
                    windingNumbers[i].Remove(rem);
                }
            }
        }

        /// <summary>
        /// Concatenates each array of the group's events into one ComEvent at the given position
        /// and appends it to output; duplicates are kept, so a segment listed by two events of the
        /// group appears twice.
        /// </summary>
        private static void MergeEvents(List<ComEvent> group, List<ComEvent> output, double position)
        {
            var decreasing = new List<iA8Z.nA8X>();
            var increasing = new List<iA8Z.nA8X>();
            var leftTurns = new List<iA8Z.nA8X>();
            var rightTurns = new List<iA8Z.nA8X>();
            var horizontal = new List<iA8Z.nA8X>();

            foreach (var item in group)
            {
                decreasing.AddRange(item.Decreasing);
                increasing.AddRange(item.Increasing);
                leftTurns.AddRange(item.LeftTurns);
                rightTurns.AddRange(item.RightTurns);
                horizontal.AddRange(item.Horizontal);
            }

            output.Add(new ComEvent()
            {
                Position = position,
                Decreasing = decreasing.ToArray(),
                Increasing = increasing.ToArray(),
                LeftTurns = leftTurns.ToArray(),
                RightTurns = rightTurns.ToArray(),
                Horizontal = horizontal.ToArray(),
            });
        }

        /// <summary>
        /// Finds the segment pairs that overlap by more than the tolerance.
        /// </summary>
        internal void CollectOverlaps()
        {
            // Candidate pairs come from the sweep over original, the unsplit segments.
            IP_Segments = FindCandidatePairs(original);
            TE_intersections = new List<PathGeometry.Intersections.SegmentIntersection[]>();

            foreach (var pair in IP_Segments)
            {
                if (pair.First == pair.Second)
                {
                    continue;
                }

                bool flag = true;
                // tFNG runs with a fifth of the tolerance, 0.1 with the default 0.5; flag starts
                // true and is passed by reference.
                PathGeometry.Intersections.SegmentIntersection[] hits = ((iA8Z.nA8X)original[pair.First]).tFNG((iA8Z.nA8X)original[pair.Second], tolerance / 5d, ref flag);

                if (!hits.Any())
                {
                    continue;
                }

                // The first hit's Segment length times the parameter span between the two hits
                // estimates the overlap length. It must exceed 90% of the tolerance, which is 0.45
                // with the default 0.5. At least two hits are needed here.
                if (hits[0].Segment.Length() * (hits[1].Parameter - hits[0].Parameter) > tolerance * 0.9)
                {
                    TE_intersections.Add(hits);
                }
            }
        }

        /// <summary>
        /// Sweeps over X and returns the index pairs of segments whose bounds overlap.
        /// </summary>
        internal static List<ValueTypes.ValuePair<int, int>> FindCandidatePairs(TSegment[] input)
        {
            // Sweep events run from each segment's box Left to its box Right; newVerts lists, with
            // their X, the segments whose Left and Right lie within 1e-5 of each other.
            List<SweepEvent> events = CreateSweepEvents(input, true, out List<ValueTypes.ValuePair<double, int>> newVerts);
            Dictionary<int, ICollection<int>> dupInterstices = new Dictionary<int, ICollection<int>>();
            int count = 0;

            // For each pair of zero-width segments whose X values lie within 1e-5, the later one
            // is recorded paired with itself; CollectOverlaps skips pairs whose two indexes are
            // equal.
            for (int i = 0; i < newVerts.Count; i++)
            {
                for (int j = i + 1; j < newVerts.Count; j++)
                {
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(newVerts[i].First, newVerts[j].First, 1e-5))
                    {
                        RecordPair(dupInterstices, newVerts[j].Second, newVerts[j].Second, ref count);
                    }
                }
            }

            // After sorting, starts precede ends at equal positions, so boxes that only touch in X
            // are still reported as overlapping.
            events.Sort(new SweepEventComparer());

            List<iA8Z.nA8X> edgesStatus = new List<iA8Z.nA8X>();

            // edgesStatus holds the segments whose X span is open at the current position; each
            // new start is paired with all of them, the smaller YAJV as key, and each end removes
            // its segment.
            foreach (var item in events)
            {
                if (item.IsStart)
                {
                    foreach (var edge in edgesStatus)
                    {
                        global::Utilities.Numerics.NumericExtensions.Order(edge.YAJV, item.Segment.YAJV, out int low, out int high);
                        RecordPair(dupInterstices, low, high, ref count);
                    }
                    edgesStatus.Add(item.Segment);
                }
                else
                {
                    edgesStatus.Remove(item.Segment);
                }
            }

            var candidates = new List<ValueTypes.ValuePair<int, int>>();

            // input is indexed by YAJV here, which holds for arrays built by CombineSegments; the
            // extra Y test means only pairs whose boxes overlap in both axes are returned.
            foreach (var pair in FlattenPairs(count, dupInterstices))
            {
                global::Geometry.Rect firstBox = ((iA8Z.nA8X)input[pair.First]).IFNm();
                global::Geometry.Rect secondBox = ((iA8Z.nA8X)input[pair.Second]).IFNm();

                if (global::Geometry.Rect.RangesIntersect(firstBox.Bottom, firstBox.Top, secondBox.Bottom, secondBox.Top))
                {
                    candidates.Add(pair);
                }
            }

            return candidates;
        }

        /// <summary>
        /// Expands the key-to-values map into one pair per value, in the order pVDM yields the keys
        /// and each key's values; count only sets the starting capacity of the list.
        /// </summary>
        private static List<ValueTypes.ValuePair<int, int>> FlattenPairs(int count, Dictionary<int, ICollection<int>> pairs)
        {
            var output = new List<ValueTypes.ValuePair<int, int>>(count);

            foreach (int key in eVaz.mVap.pVDM<int>(pairs.Keys))
            {
                foreach (int value in eVaz.mVap.pVDM<int>(pairs[key]))
                {
                    output.Add(new ValueTypes.ValuePair<int, int>(key, value));
                }
            }

            return output;
        }

        /// <summary>
        /// Adds second under first unless it is already there, raising count once per new pair, so
        /// count ends as the number of distinct pairs; order matters, so (1, 2) and (2, 1) are
        /// different pairs.
        /// </summary>
        private static void RecordPair(Dictionary<int, ICollection<int>> pairs, int first, int second, ref int count)
        {
            if (!pairs.ContainsKey(first))
            {
                pairs[first] = new Collection<int>() { second };
                count++;
                return;
            }

            if (!pairs[first].Contains(second))
            {
                pairs[first].Add(second);
                count++;
            }
        }

        /// <summary>
        /// Sweeps over two sets of events and returns the index pairs of segments from different sets that overlap in X.
        /// </summary>
        internal static List<ValueTypes.ValuePair<int, int>> FindCrossingPairs(List<SweepEvent> events, IEnumerable<SweepEvent> otherEvents)
        {
            // events is changed in place: otherEvents are appended to it and the whole list is
            // sorted.
            var comparer = new SweepEventComparer();
            events.AddRange(otherEvents);
            events.Sort(comparer);

            var edgesStatus = new List<SweepEvent>();
            var dupInterstices = new Dictionary<int, ICollection<int>>();
            int count = 0;

            foreach (var item in events)
            {
                if (item.IsStart)
                {
                    // Only pairs across the two sets are kept, and in both branches the key is the
                    // segment whose IsOwn is false and the value the one whose IsOwn is true.
                    foreach (var edge in edgesStatus)
                    {
                        if (item.IsOwn && !edge.IsOwn)
                        {
                            RecordPair(dupInterstices, edge.Segment.YAJV, item.Segment.YAJV, ref count);
                        }
                        else if (!item.IsOwn && edge.IsOwn)
                        {
                            RecordPair(dupInterstices, item.Segment.YAJV, edge.Segment.YAJV, ref count);
                        }
                    }
                    edgesStatus.Add(item);
                }
                else
                {
                    // An end removes the first active entry that holds the same segment object,
                    // whichever set it came from; an end with no match changes nothing.
                    int indexToEnd = -1;

                    for (int i = 0; i < edgesStatus.Count; i++)
                    {
                        //Reference equality. Mainly want exact match of edge.
                        if ((object)edgesStatus[i].Segment == (object)item.Segment)
                        {
                            indexToEnd = i;
                            break;
                        }
                    }
                    if (indexToEnd >= 0)
                    {
                        edgesStatus.RemoveAt(indexToEnd);
                    }
                }
            }

            return FlattenPairs(count, dupInterstices);
        }

        /// <summary>
        /// Adds one start event at each non-null segment's box Left and one end event at its Right,
        /// all tagged with isOwn; verticals gets the X and array index of segments whose Left and
        /// Right lie within 1e-5.
        /// </summary>
        internal static List<SweepEvent> CreateSweepEvents(TSegment[] input, bool isOwn, out List<ValueTypes.ValuePair<double, int>> verticals)
        {
            verticals = new List<ValueTypes.ValuePair<double, int>>();
            var events = new List<SweepEvent>();

            for (int i = 0; i < input.Length; i++)
            {
                TSegment segment = input[i];
                if (segment != null)
                {
                    double left = segment.IFNm().Left;
                    double right = segment.IFNm().Right;

                    if (global::Utilities.Numerics.NumericExtensions.IsNear(left, right, 1e-05))
                    {
                        verticals.Add(new ValueTypes.ValuePair<double, int>(left, i));
                    }

                    events.Add(new SweepEvent()
                    {
                        Segment = segment,
                        IsStart = true,
                        Position = segment.IFNm().Left,
                        IsOwn = isOwn,
                    });

                    events.Add(new SweepEvent()
                    {
                        Segment = segment,
                        IsStart = false,
                        Position = segment.IFNm().Right,
                        IsOwn = isOwn,
                    });
                }
            }

            return events;
        }

        /// <summary>
        /// Adds value to the segment's count at this event, starting from zero when it has no entry
        /// yet; the constructor copies the previous event's counts in before calling this.
        /// </summary>
        private void AddWindingNumber(int eventInx, int segment, int value)
        {
            if (!windingNumbers[eventInx].ContainsKey(segment))
            {
                windingNumbers[eventInx][segment] = value;
            }
            else
            {
                windingNumbers[eventInx][segment] += value;
            }
        }

        /// <summary>
        /// Returns the X values where the segments of an event range cross the given ordinate.
        /// </summary>
        private List<double> TertiaryIntersect(int curvesIndex, double ordinate)
        {
            // Event curvesIndex + 1 is read, so curvesIndex must be below the last event index.
            var lowerStop = contribEvents[curvesIndex].Position;
            var higherStop = contribEvents[curvesIndex + 1].Position;

            var outp = new List<double>();

            // Only segments counted in this range whose box spans the ordinate, from Top to
            // Bottom, are tried.
            foreach (var index in windingNumbers[curvesIndex].Keys)
            {
                var localCurve = segments[index];
                var box = localCurve.IFNm();

                if (box.Top > ordinate || box.Bottom < ordinate)
                {
                    continue;
                }

                // For Bezier pieces, qAep gives one parameter for the ordinate and LA0w is
                // evaluated there; that value is not limited to the range between the two event
                // positions, as the line path's values are.
                if (isBezier)
                {
                    var bz = (CAed.aAet)(object)localCurve;

                    var isec = bz.qAep(ordinate, 0.0001, 0.0, 1.0);
                    outp.Add(bz.LA0w.Evaluate(isec));
                }
                else
                {
                    // For lines and arcs, a horizontal line through (0, ordinate) and (1,
                    // ordinate) is intersected with the segment; hits outside segment parameter 0
                    // to 1 are dropped, and only X values strictly between the two event positions
                    // are kept.
                    var X = new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0d, ordinate), new global::Quaratia.Geometry.Vector2D(1d, ordinate));
                    var linIntersections = X.bA8S(localCurve, true, true, true).Where(hj => hj[1].Parameter >= 0 && hj[1].Parameter <= 1);
                    var Xdouble = linIntersections.Select(hj => hj[0].Point.X);

                    outp.AddRange(Xdouble.Where(value => lowerStop < value && higherStop > value));
                }
            }

            return outp;
        }

        /// <summary>
        /// Winding numbers on both sides of a curve at the point with the given parameter.
        /// </summary>
        internal void PredictWindingNumbers(iA8Z.nA8X thisCurve, double parameter, out int leftwind, out int rightwind)
        {
            // lowerBound is the event range holding the point's X, or the event itself when
            // exactOnEvent is true; −1 means the X lies outside all events.
            global::Quaratia.Geometry.Vector2D point = thisCurve.hFNj(parameter);
            int lowerBound = ContributedEventLookup(point.X, out bool exactOnEvent);

            // For a curve flagged by IsHorizontalized, the two sides are found by sampling
            // WindingNumberAt at points to its left and right at the same Y, instead of counting
            // crossings through the curve.
            if (IsHorizontalized(thisCurve))
            {
                int leftValue;
                if (lowerBound == 0)
                {
                    leftValue = 0;
                }
                else
                {
                    // Walks event ranges leftward from lowerBound − 1 until one has a segment
                    // crossing point.Y (bound becomes the rightmost such X), an event holds
                    // another Horizontal segment whose box strictly contains point.Y, or the event
                    // lies more than 0.1 left of the point; past the first event the bound is one
                    // unit before it.
                    bool found = false;
                    int eventIndex = lowerBound - 1;
                    double bound = point.X;

                    while (!found)
                    {
                        List<double> hits = TertiaryIntersect(eventIndex, point.Y);
                        if (hits.Any())
                        {
                            bound = hits.Max();
                            found = true;
                        }
                        else
                        {
                            ComEvent current = contribEvents[eventIndex];
                            bound = current.Position;
                            found = current.Horizontal.Any(vertSegment => (object)vertSegment != (object)thisCurve
                                && vertSegment.IFNm().Top < point.Y && vertSegment.IFNm().Bottom > point.Y)
                                || point.X - bound > 0.1;
                        }

                        eventIndex--;
                        if (!found && eventIndex == -1)
                        {
                            bound = contribEvents[0].Position - 1d;
                            found = true;
                        }
                    }

                    // The sample X is halfway between the bound and the event at lowerBound, so a
                    // bound of 2 with that event at 3 samples X 2.5.
                    leftValue = WindingNumberAt(new global::Quaratia.Geometry.Vector2D((bound + contribEvents[lowerBound].Position) / 2d, point.Y));
                }

                int rightValue;
                if (lowerBound == contribEvents.Count - 1)
                {
                    rightValue = 0;
                }
                else
                {
                    // Mirrors the left search but advances eventIndex before reading the event,
                    // takes the leftmost crossing, and falls back to one unit past the last event.
                    bool found = false;
                    int eventIndex = lowerBound;
                    double bound = point.X;

                    while (!found)
                    {
                        List<double> hits = TertiaryIntersect(eventIndex, point.Y);
                        eventIndex++;
                        if (hits.Any())
                        {
                            bound = hits.Min();
                            found = true;
                        }
                        else
                        {
                            ComEvent current = contribEvents[eventIndex];
                            bound = current.Position;
                            found = current.Horizontal.Any(vertSegment => (object)vertSegment != (object)thisCurve
                                && vertSegment.IFNm().Top < point.Y && vertSegment.IFNm().Bottom > point.Y)
                                || bound - point.X > 0.1;
                        }

                        if (!found && eventIndex == contribEvents.Count - 1)
                        {
                            bound = contribEvents[eventIndex].Position + 1d;
                            found = true;
                        }
                    }

                    // The right sample is the midpoint of the bound and the event at lowerBound,
                    // so a bound of 5 with that event at 3 samples X 4.
                    rightValue = WindingNumberAt(new global::Quaratia.Geometry.Vector2D((bound + contribEvents[lowerBound].Position) / 2d, point.Y));
                }

                // When the Y of mAJg is smaller than that of SAJr the two sides are swapped before
                // returning.
                if (thisCurve.mAJg.Y < thisCurve.SAJr.Y)
                {
                    rightwind = leftValue;
                    leftwind = rightValue;
                    return;
                }

                leftwind = leftValue;
                rightwind = rightValue;
                return;
            }

            iA8Z.nA8X curveAtCurrent;

            // For an original Bezier curve the piece holding the parameter is chosen: i advances
            // while the next entry's UAWa is below the parameter, so UAWa values 0, 0.3 and 0.7
            // with parameter 0.5 select piece 1.
            if (thisCurve.OFcH() == Quaratia.Platform.Drawing.PathDataType.Bezier)
            {
                var events = partitionedLines[thisCurve.YAJV];
                int i = 0;
                for (; i < events.Count - 1 && events[i + 1].UAWa < parameter; i++)
                {
                }
                curveAtCurrent = originalPartitions[thisCurve.YAJV][i];
            }
            else
            {
                curveAtCurrent = thisCurve;
            }

            leftwind = 0;
            rightwind = 0;

            // A point outside every event gets 0 on both sides.
            if (lowerBound < 0)
            {
                return;
            }

            // On an event the counts of this event and the previous one are merged, keeping the
            // larger value where both have one, so segments that start or stop here are still
            // tried.
            if (exactOnEvent)
            {
                var localWindingNumbers = new Dictionary<int, int>();
                foreach (var key in windingNumbers[lowerBound].Keys)
                {
                    localWindingNumbers[key] = windingNumbers[lowerBound][key];
                }

                if (lowerBound > 0)
                {
                    foreach (var wn in windingNumbers[lowerBound - 1].Keys)
                    {
                        if (!localWindingNumbers.ContainsKey(wn))
                        {
                            localWindingNumbers[wn] = windingNumbers[lowerBound - 1][wn];
                        }
                        else
                        {
                            localWindingNumbers[wn] = Math.Max(windingNumbers[lowerBound][wn], windingNumbers[lowerBound - 1][wn]);
                        }
                    }
                }

                // Segments with an end at the point are collected: an Increasing segment's mAJg
                // goes to the right side and its SAJr to the left, a Decreasing one the other way
                // round, and each match lowers that segment's count by one.
                var leftside = new List<PathGeometry.Intersections.SegmentIntersection>();
                var rightSide = new List<PathGeometry.Intersections.SegmentIntersection>();

                foreach (var item in contribEvents[lowerBound].Increasing)
                {
                    if (item.mAJg.XEquals(point))
                    {
                        rightSide.Add(new PathGeometry.Intersections.SegmentIntersection(item, 0d, item.mAJg));
                        if (localWindingNumbers.ContainsKey(item.YAJV))
                        {
                            localWindingNumbers[item.YAJV]--;
                        }
                    }

                    if (item.SAJr.XEquals(point))
                    {
                        leftside.Add(new PathGeometry.Intersections.SegmentIntersection(item, 1d, item.SAJr));
                        if (localWindingNumbers.ContainsKey(item.YAJV))
                        {
                            localWindingNumbers[item.YAJV]--;
                        }
                    }
                }

                foreach (var item in contribEvents[lowerBound].Decreasing)
                {
                    if (item.mAJg.XEquals(point))
                    {
                        leftside.Add(new PathGeometry.Intersections.SegmentIntersection(item, 0d, item.mAJg));
                        if (localWindingNumbers.ContainsKey(item.YAJV))
                        {
                            localWindingNumbers[item.YAJV]--;
                        }
                    }

                    if (item.SAJr.XEquals(point))
                    {
                        rightSide.Add(new PathGeometry.Intersections.SegmentIntersection(item, 1d, item.SAJr));
                        if (localWindingNumbers.ContainsKey(item.YAJV))
                        {
                            localWindingNumbers[item.YAJV]--;
                        }
                    }
                }

                // Counts each side's collected ends at or below point.Y, putting parameter 1 (an
                // SAJr) into SmallerThan and parameter 0 (an mAJg) into Bigger.
                int leftSmallerThan = 0;
                int leftBigger = 0;
                foreach (var item4 in leftside.OrderBy(hj => hj.Point.Y))
                {
                    if (item4.Point.Y > point.Y)
                    {
                        break;
                    }

                    if (item4.Parameter > 0.5)
                    {
                        leftSmallerThan++;
                    }
                    else
                    {
                        leftBigger++;
                    }
                }

                int rightSmallerThan = 0;
                int rightBigger = 0;
                foreach (var item4 in rightSide.OrderBy(hj => hj.Point.Y))
                {
                    if (item4.Point.Y > point.Y)
                    {
                        break;
                    }

                    if (item4.Parameter > 0.5)
                    {
                        rightSmallerThan++;
                    }
                    else
                    {
                        rightBigger++;
                    }
                }

                // Right counts 1 and 1 with left counts 0 and 2 give startseg 1 − 0 = 1, which is
                // added to both sides at the end.
                int startseg = Math.Min(rightSmallerThan, rightBigger) - Math.Min(leftSmallerThan, leftBigger);

                // Counts at zero or below are removed, and the curve's own piece is added with 1
                // when missing, so LocalSegmentWindingNumbers always tests it.
                var dictionary = localWindingNumbers.Where(pair => pair.Value <= 0);
                foreach (var value in dictionary.Select(pair => pair.Key).ToList())
                {
                    localWindingNumbers.Remove(value);
                }

                if (localWindingNumbers.ContainsKey(curveAtCurrent.YAJV) == false)
                {
                    localWindingNumbers[curveAtCurrent.YAJV] = 1;
                }

                LocalSegmentWindingNumbers(curveAtCurrent, ref leftwind, ref rightwind, point, localWindingNumbers);
                leftwind += startseg;
                rightwind += startseg;
                return;
            }

            // Between events the range's counts are used as they are.
            LocalSegmentWindingNumbers(curveAtCurrent, ref leftwind, ref rightwind, point, windingNumbers[lowerBound]);
        }

        /// <summary>
        /// Counts the crossings below the point along a vertical ray to find the winding numbers on both sides of the curve.
        /// </summary>
        private void LocalSegmentWindingNumbers(iA8Z.nA8X thisCurve, ref int leftwind, ref int rightwind, global::Quaratia.Geometry.Vector2D point, Dictionary<int, int> windings)
        {
            // Each crossing is (Y, segment parameter, segment); they are walked upward by Y,
            // adding +1 for an increasing segment and −1 otherwise, until the curve's own
            // crossing, whose counts just before and after become the two sides.
            var crossings = new List<Tuple<double, double, iA8Z.nA8X>>();
            Tuple<double, double, iA8Z.nA8X> ownCrossing = null;
            bool wrapTA_Left = false;

            if (thisCurve.OFcH() == Quaratia.Platform.Drawing.PathDataType.Bezier)
            {
                // For Bezier pieces the solver finds parameters where LA0w minus point.X is zero,
                // in a range widened by 0.0001 at each end; with no root the end nearer in X is
                // used, only the first root is taken, and the stored parameter is 0.
                foreach (int index in windings.Keys)
                {
                    var curv = (CAed.aAet)(object)segments[index];
                    var solver = new sVle.qVln(curv.LA0w.Minus(point.X), 1e-05);
                    solver.SetVisibleRange(-0.0001, 1.0001);
                    solver.yVlW();

                    double parameter;
                    if (!solver.VisibleValues().Any())
                    {
                        double toStart = point.X - curv.mAJg.X;
                        double toEnd = point.X - curv.SAJr.X;
                        parameter = Math.Abs(toStart) < Math.Abs(toEnd) ? 0d : 1d;
                    }
                    else
                    {
                        parameter = solver.VisibleValues().First();
                    }

                    global::Quaratia.Geometry.Vector2D hit = curv.hFNj(parameter);
                    var crossing = new Tuple<double, double, iA8Z.nA8X>(hit.Y, 0d, (iA8Z.nA8X)curv);
                    crossings.Add(crossing);

                    if (index == thisCurve.YAJV)
                    {
                        ownCrossing = crossing;
                    }
                }
            }
            else
            {
                // For lines and arcs, segments whose box Top is greater than point.Y are skipped,
                // hits outside segment parameter 0 to 1 are dropped, and AddMissedLineHit supplies
                // a hit for a Line the test missed.
                foreach (int index in windings.Keys)
                {
                    var ray = new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(point.X, 0d), new global::Quaratia.Geometry.Vector2D(point.X, 1d));

                    if (segments[index].IFNm().Top > point.Y)
                    {
                        continue;
                    }

                    var hits = ray.bA8S(segments[index], true, true, true).Where(hj => hj[1].Parameter >= 0 && hj[1].Parameter <= 1).ToList();
                    AddMissedLineHit(point.X, hits, index, ray);
                    var found = hits.Select(hj => new Tuple<double, double, iA8Z.nA8X>(hj[0].Point.Y, hj[1].Parameter, hj[1].Segment)).ToList();
                    crossings.AddRange(found);

                    if (index == thisCurve.YAJV)
                    {
                        if (thisCurve.OFcH() == Quaratia.Platform.Drawing.PathDataType.TrueArc)
                        {
                            //A true arc whose radius at the point is horizontal wraps around the point vertically.
                            var radiusVector = ((oAJZ.dAJX)(object)thisCurve).XA2x - point;
                            // A radius whose X part is more than 10000 times its Y part sets the
                            // wrap case, in which the curve's own crossings are skipped during the
                            // walk.
                            wrapTA_Left = Math.Abs(radiusVector.X / radiusVector.Y) > 10000d;
                        }

                        // With one hit it is the curve's own crossing; with two or more, the first
                        // or last is chosen by comparing the first two hits' ray-side parameters
                        // with point.Y.
                        if (hits.Count == 1)
                        {
                            ownCrossing = found.First();
                        }
                        else if (!wrapTA_Left)
                        {
                            var distances = hits.Select(hj => Math.Abs(hj[0].Parameter - point.Y)).ToList();
                            ownCrossing = distances[0] < distances[1] ? found.First() : found.Last();
                        }
                    }
                }
            }

            // If the own crossing is never reached, leftwind and rightwind keep the values passed
            // in, which PredictWindingNumbers sets to 0.
            int localWind = 0;
            foreach (var crossing in crossings.OrderBy(hj => hj.Item1))
            {
                iA8Z.nA8X curve = crossing.Item3;

                if (wrapTA_Left && (object)thisCurve == (object)curve)
                {
                    continue;
                }

                int before = localWind;

                // In the wrap case the first crossing of another segment above point.Y ends the
                // walk: the sides become before and before + 1, or before − 1 and before when fA2c
                // is true.
                if (wrapTA_Left && point.Y < crossing.Item1)
                {
                    if (!((oAJZ.dAJX)(object)thisCurve).fA2c)
                    {
                        leftwind = before;
                        rightwind = before + 1;
                    }
                    else
                    {
                        leftwind = before - 1;
                        rightwind = before;
                    }

                    wrapTA_Left = false;
                    break;
                }

                // A non-arc segment is increasing when the X of mAJg is less than that of SAJr;
                // for a TrueArc, the sign of TAJP at the crossing's parameter, flipped by fA2c,
                // decides.
                bool increasing;
                if (curve.OFcH() != Quaratia.Platform.Drawing.PathDataType.TrueArc)
                {
                    increasing = curve.mAJg.X < curve.SAJr.X;
                }
                else
                {
                    var arc = (oAJZ.dAJX)(object)crossing.Item3;
                    increasing = (arc.TAJP(crossing.Item2) < 0d) ^ arc.fA2c;
                }

                if (increasing)
                {
                    localWind++;
                }
                else
                {
                    localWind--;
                }

                // Reference comparison finds the exact tuple chosen as ownCrossing; an increasing
                // crossing at Y 1 followed by the own decreasing one at Y 3 gives localWind 1 then
                // 0, so leftwind 0 and rightwind 1.
                if (ReferenceEquals(ownCrossing, crossing))
                {
                    if (increasing)
                    {
                        leftwind = before;
                        rightwind = localWind;
                    }
                    else
                    {
                        leftwind = localWind;
                        rightwind = before;
                    }

                    break;
                }
            }

            // When the wrap case found no crossing above the point, fixed values are used: 0 and
            // 1, or −1 and 0 when fA2c is true.
            if (wrapTA_Left)
            {
                if (!((oAJZ.dAJX)(object)thisCurve).fA2c)
                {
                    leftwind = 0;
                    rightwind = 1;
                    return;
                }

                leftwind = -1;
                rightwind = 0;
            }
        }

        /// <summary>
        /// Adds the crossing of a vertical ray with a line when the hit test found none.
        /// </summary>
        private void AddMissedLineHit(double x, List<PathGeometry.Intersections.SegmentIntersection[]> hits, int index, hAJm.XAJd ray)
        {
            // Acts only when the hit test returned nothing, the segment is a Line and x lies
            // strictly inside its box; from (0, 0) to (4, 2) with x 1 it gives t 0.25 and y 0.5,
            // stored as the segment-side and ray-side parameters.
            if (hits.Count < 1)
            {
                global::Geometry.Rect box = segments[index].IFNm();
                global::Quaratia.Geometry.Vector2D start = segments[index].mAJg;
                global::Quaratia.Geometry.Vector2D end = segments[index].SAJr;

                if (segments[index].OFcH() == Quaratia.Platform.Drawing.PathDataType.Line && x > box.Left && x < box.Right)
                {
                    double offset = x - start.X;
                    double t = offset / (end.X - start.X);
                    double y = start.Y + t * (end.Y - start.Y);
                    var hitPoint = new global::Quaratia.Geometry.Vector2D(offset, y);

                    hits.Add(new PathGeometry.Intersections.SegmentIntersection[] { new PathGeometry.Intersections.SegmentIntersection((iA8Z.nA8X)ray, y, hitPoint), new PathGeometry.Intersections.SegmentIntersection(segments[index], t, hitPoint) });
                }
            }
        }

        /// <summary>
        /// A point is inside when its winding number is not zero, the nonzero rule; X values
        /// outside all events give 0.
        /// </summary>
        internal bool ContainsPoint(global::Quaratia.Geometry.Vector2D Q3)
        {
            return WindingNumberAt(Q3) != 0;
        }

        /// <summary>
        /// Winding number of the polygon at a point. 0 is a miss.
        /// </summary>
        private int WindingNumberAt(global::Quaratia.Geometry.Vector2D point)
        {
            // Uses the same lookup and on-event merge as PredictWindingNumbers, but adds no curve
            // of its own and decrements without a ContainsKey check.
            int lowerBound = ContributedEventLookup(point.X, out bool exactOnEvent);

            if (lowerBound < 0)
            {
                return 0;
            }

            if (exactOnEvent)
            {
                var localWindingNumbers = new Dictionary<int, int>();
                foreach (var key in windingNumbers[lowerBound].Keys)
                {
                    localWindingNumbers[key] = windingNumbers[lowerBound][key];
                }

                if (lowerBound > 0)
                {
                    foreach (var wn in windingNumbers[lowerBound - 1].Keys)
                    {
                        if (localWindingNumbers.ContainsKey(wn))
                        {
                            localWindingNumbers[wn] = Math.Max(windingNumbers[lowerBound][wn], windingNumbers[lowerBound - 1][wn]);
                        }
                        else
                        {
                            localWindingNumbers[wn] = windingNumbers[lowerBound - 1][wn];
                        }
                    }
                }

                var leftside = new List<PathGeometry.Intersections.SegmentIntersection>();
                var rightSide = new List<PathGeometry.Intersections.SegmentIntersection>();

                foreach (var item in contribEvents[lowerBound].Increasing)
                {
                    if (item.mAJg.XEquals(point))
                    {
                        rightSide.Add(new PathGeometry.Intersections.SegmentIntersection(item, 0d, item.mAJg));
                        localWindingNumbers[item.YAJV]--;
                    }

                    if (item.SAJr.XEquals(point))
                    {
                        leftside.Add(new PathGeometry.Intersections.SegmentIntersection(item, 1d, item.SAJr));
                        localWindingNumbers[item.YAJV]--;
                    }
                }

                foreach (var item in contribEvents[lowerBound].Decreasing)
                {
                    if (item.mAJg.XEquals(point))
                    {
                        leftside.Add(new PathGeometry.Intersections.SegmentIntersection(item, 0d, item.mAJg));
                        localWindingNumbers[item.YAJV]--;
                    }

                    if (item.SAJr.XEquals(point))
                    {
                        rightSide.Add(new PathGeometry.Intersections.SegmentIntersection(item, 1d, item.SAJr));
                        localWindingNumbers[item.YAJV]--;
                    }
                }

                int leftSmallerThan = 0;
                int leftBigger = 0;
                foreach (var item4 in leftside.OrderBy(hj => hj.Point.Y))
                {
                    if (item4.Point.Y > point.Y)
                    {
                        break;
                    }

                    if (item4.Parameter > 0.5)
                    {
                        leftSmallerThan++;
                    }
                    else
                    {
                        leftBigger++;
                    }
                }

                int rightSmallerThan = 0;
                int rightBigger = 0;
                foreach (var item4 in rightSide.OrderBy(hj => hj.Point.Y))
                {
                    if (item4.Point.Y > point.Y)
                    {
                        break;
                    }

                    if (item4.Parameter > 0.5)
                    {
                        rightSmallerThan++;
                    }
                    else
                    {
                        rightBigger++;
                    }
                }

                int startseg = Math.Min(rightSmallerThan, rightBigger) - Math.Min(leftSmallerThan, leftBigger);

                var removalSet = from value in localWindingNumbers where value.Value <= 0 select value;
                foreach (var value in removalSet.Select(pair => pair.Key).ToList())
                {
                    localWindingNumbers.Remove(value);
                }

                int result;
                // Bezier input is counted by LocalWindingNumbers, the rest by LineWinds, and
                // startseg is added to either result.
                if (isBezier)
                {
                    result = LocalWindingNumbers(point, localWindingNumbers);
                }
                else
                {
                    result = LineWinds(point, localWindingNumbers);
                }

                return result + startseg;
            }

            if (!isBezier)
            {
                return LineWinds(point, windingNumbers[lowerBound]);
            }

            return LocalWindingNumbers(point, windingNumbers[lowerBound]);
        }

        /// <summary>
        /// Winding number at a point from the line and arc crossings below it.
        /// </summary>
        private int LineWinds(global::Quaratia.Geometry.Vector2D point, Dictionary<int, int> dict)
        {
            int localWind = 0;

            //Use ray algorithm to see if we're in the polygon
            var rayCompare = new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(point.X, 0d), new global::Quaratia.Geometry.Vector2D(point.X, 1d));
            // Collects every hit of the vertical line with each counted segment, then walks them
            // upward by Y, stopping at the first hit above the point; increasing hits at Y 1 and 5
            // with a decreasing one at Y 2 give 0 for a point at Y 3 and 1 at Y 1.5.
            var comparisonList = new List<PathGeometry.Intersections.SegmentIntersection[]>();

            foreach (var a in dict.Keys)
            {
                var hits = rayCompare.bA8S(segments[a], true, true, true).Where(hj => hj[1].Parameter >= 0 && hj[1].Parameter <= 1).ToList();
                AddMissedLineHit(point.X, hits, a, rayCompare);
                comparisonList.AddRange(hits);
            }

            foreach (var children in comparisonList.OrderBy(hj => hj[0].Point.Y))
            {
                if (children[0].Point.Y > point.Y)
                {
                    return localWind;
                }

                // The direction rules match those in LocalSegmentWindingNumbers.
                bool increasing;
                if (children[1].Segment.OFcH() != Quaratia.Platform.Drawing.PathDataType.TrueArc)
                {
                    increasing = children[1].Segment.mAJg.X < children[1].Segment.SAJr.X;
                }
                else
                {
                    var arc = (oAJZ.dAJX)(object)children[1].Segment;
                    increasing = (arc.TAJP(children[1].Parameter) < 0d) ^ arc.fA2c;
                }

                if (increasing)
                {
                    localWind++;
                }
                else
                {
                    localWind--;
                }
            }

            return localWind;
        }

        /// <summary>
        /// Winding number at a point from the Bezier crossings below it.
        /// </summary>
        private int LocalWindingNumbers(global::Quaratia.Geometry.Vector2D fpt, Dictionary<int, int> dict)
        {
            int localWind = 0;
            var orderingList = new List<ValueTypes.ValuePair<int, double>>();

            foreach (var a in dict.Keys)
            {
                var curv = (CAed.aAet)(object)segments[a];

                // A piece with an end matching fpt under XEquals is placed at that end's Y;
                // otherwise, when fpt.Y is at least the box Top, nAe2 gives the parameter at
                // fpt.X, and only parameters strictly between 0 and 1 add the Y from WA0t.
                if (curv.mAJg.XEquals(fpt))
                {
                    orderingList.Add(new ValueTypes.ValuePair<int, double>(a, curv.mAJg.Y));
                }
                else if (curv.SAJr.XEquals(fpt))
                {
                    orderingList.Add(new ValueTypes.ValuePair<int, double>(a, curv.SAJr.Y));
                }
                else if (fpt.Y >= curv.IFNm().Top)
                {
                    var isec = curv.nAe2(fpt.X, 0.0001, 0d, 1d);

                    if (isec > 0d && isec < 1d)
                    {
                        orderingList.Add(new ValueTypes.ValuePair<int, double>(a, curv.WA0t.Evaluate(isec)));
                    }
                }
            }

            // Sorted by Y and counted upward until the first Y above fpt.Y; a piece counts +1 when
            // the X of mAJg is less than that of SAJr and −1 otherwise.
            foreach (var value in orderingList.OrderBy(pair => pair.Second))
            {
                if (value.Second > fpt.Y)
                {
                    return localWind;
                }

                if (segments[value.First].mAJg.X < segments[value.First].SAJr.X)
                {
                    localWind++;
                }
                else
                {
                    localWind--;
                }
            }

            return localWind;
        }

        /// <summary>
        /// Finds the event range that holds the value. Returns -1 outside of all events.
        /// </summary>
        private int ContributedEventLookup(double option, out bool exactOnEvent)
        {
            exactOnEvent = false;

            int start = 0;
            // With a single event both end tests use it, so the loop below is never entered.
            int stop = contribEvents.Count - 1;
            double firstValue = contribEvents[0].Position;

            // A value within 1e-5 of an event sets exactOnEvent and returns that event's index.
            if (global::Utilities.Numerics.NumericExtensions.IsNear(option, firstValue, 1e-05))
            {
                exactOnEvent = true;
                return start;
            }

            if (option < firstValue)
            {
                return -1;
            }

            double lastValue = contribEvents.Last().Position;

            if (global::Utilities.Numerics.NumericExtensions.IsNear(option, lastValue, 1e-05))
            {
                exactOnEvent = true;
                return stop;
            }

            if (option > lastValue)
            {
                return -1;
            }

            // The loop keeps Position[start] < option < Position[stop] and returns start once they
            // are adjacent; for positions 0, 2, 5 and 9 and value 3, middle 1 moves start to 1,
            // middle 2 moves stop to 2, and 1 is returned.
            while (true)
            {
                if (start + 1 == stop)
                {
                    return start;
                }

                int middle = (start + stop) / 2;
                double stopValue = contribEvents[middle].Position;

                if (global::Utilities.Numerics.NumericExtensions.IsNear(option, stopValue, 1e-05))
                {
                    exactOnEvent = true;
                    return middle;
                }

                if (option < stopValue)
                {
                    stop = middle;
                }
                else
                {
                    start = middle;
                }
            }
        }

        /// <summary>
        /// Orders by Position and, at equal positions, puts starts before ends; events of the same
        /// kind at the same position compare equal, and List.Sort does not keep their order.
        /// </summary>
        private class SweepEventComparer : IComparer<SweepEvent>
        {
            public int Compare(SweepEvent a, SweepEvent b)
            {
                if (a.Position == b.Position)
                {
                    if (a.IsStart == b.IsStart)
                    {
                        return 0;
                    }

                    if (!a.IsStart)
                    {
                        return 1;
                    }

                    return -1;
                }

                return a.Position < b.Position ? -1 : 1;
            }
        }

        /// <summary>
        /// One end of a segment's X span for the sweep; IsOwn tells which of the two sets in
        /// FindCrossingPairs it came from.
        /// </summary>
        internal struct SweepEvent
        {
            internal iA8Z.nA8X Segment;
            internal bool IsStart;
            internal double Position;
            internal bool IsOwn;
        }

        /// <summary>
        /// All contributions at one X: Increasing adds 1, Decreasing −1, LeftTurns 2 and RightTurns
        /// −2 to a segment's count, while Horizontal segments add nothing but can stop the side
        /// searches in PredictWindingNumbers.
        /// </summary>
        private struct ComEvent
        {
            internal double Position;
            internal iA8Z.nA8X[] Increasing;
            internal iA8Z.nA8X[] Decreasing;
            internal iA8Z.nA8X[] LeftTurns;
            internal iA8Z.nA8X[] RightTurns;
            internal iA8Z.nA8X[] Horizontal;
        }
    }
}
