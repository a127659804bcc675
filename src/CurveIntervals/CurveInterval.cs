/*
 * Represents a parameter span [Start, End] of one curve between two EdgeOverlap nodes, linked to
 * neighbouring spans through Next and Previous. The detachment checks compare a span with a
 * neighbour by curve reference and by parameter closeness within 1E-05. GetExtendedCurve widens
 * the span by a distance margin converted to parameter units, and BuildOffsetSegments offsets that
 * widened piece as a BA0W and returns its segments.
 */
using System.Collections.Generic;

namespace CurveIntervals {
    internal class CurveInterval {
        internal CAed.aAet Curve;
        internal double Start;
        internal double End;
        internal EdgeOverlaps.EdgeOverlap StartNode;
        internal EdgeOverlaps.EdgeOverlap EndNode;
        internal bool IsForward;
        internal Quaratia.Platform.Drawing.CurveIntervalStatus Status;
        internal bool IsJoined;
        internal CurveInterval Next;
        internal CurveInterval Previous;
        internal nA0X.BA0W OffsetEdge;

        internal CurveInterval() {
            Status = Quaratia.Platform.Drawing.CurveIntervalStatus.WhatIsThis;
        }

        /// <summary>
        /// The node with the smaller Parameter becomes StartNode, and first wins a tie. IsForward
        /// always comes from first, even after a swap: first at 0.7 and second at 0.2 give Start
        /// 0.2, End 0.7 and first's direction.
        /// </summary>
        internal CurveInterval(EdgeOverlaps.EdgeOverlap first, EdgeOverlaps.EdgeOverlap second) {
            var curve = first.Curve;
            EdgeOverlaps.EdgeOverlap startNode;
            if (first.Parameter <= second.Parameter) {
                startNode = first;
                EndNode = second;
            } else {
                startNode = second;
                EndNode = first;
            }

            StartNode = startNode;
            Start = startNode.Parameter;
            End = EndNode.Parameter;
            Curve = curve;
            IsForward = first.IsForward;
            Status = Quaratia.Platform.Drawing.CurveIntervalStatus.WhatIsThis;
        }

        internal static void CheckContinuity(List<CurveInterval> intervals) {
            foreach (var interval in intervals) {
                var nanobEdgeOverlap = interval.StartNode;
                interval.IsDetachedFromPrevious();
            }
        }

        internal static void InspectNodes(List<CurveInterval> intervals, List<EdgeOverlaps.EdgeOverlap> overlaps) {
            foreach (var interval in intervals) {
                if (interval.StartNode == null) {
                    _ = interval.Curve.mAJg;
                } else {
                    overlaps.IndexOf(interval.StartNode);
                    _ = interval.StartNode.Point;
                }


                if (interval.EndNode == null) {
                    _ = interval.Curve.mAJg;
                } else {
                    overlaps.IndexOf(interval.EndNode);
                    _ = interval.EndNode.Point;
                }
            }
        }

        /// <summary>
        /// A span with no StartNode, or whose previous span is on another curve, counts as
        /// detached. Otherwise only the IsNear test of Start against Previous.End decides. Previous
        /// must be set whenever StartNode is non-null.
        /// </summary>
        internal bool IsDetachedFromPrevious() {
            if (StartNode != null) {
                if (Curve != Previous.Curve) {
                    return true;
                }
            } else {
                return true;
            }

            return !global::Utilities.Numerics.NumericExtensions.IsNear(Start, Previous.End, 1E-05);
        }

        /// <summary>
        /// Next must be set whenever EndNode is non-null, because Next.Curve is read.
        /// </summary>
        internal bool IsDetachedFromNext() {
            if (EndNode != null) {
                if (Curve != Next.Curve) {
                    return true;
                }
            } else {
                return true;
            }

            return !global::Utilities.Numerics.NumericExtensions.IsNear(End, Next.Start, 1E-05);
        }

        /// <summary>
        /// Ends already at 0 or 1 (within 1E-05) stay put, and a zero margin changes nothing.
        /// Otherwise margin divided by the ManhattanLength of iFNH at that end gives the parameter
        /// shift, clamped to [0, 1]: margin 2, length 40 and Start 0.5 give 0.45.
        /// </summary>
        internal CAed.aAet GetExtendedCurve(double margin) {
            var startFixed = global::Utilities.Numerics.NumericExtensions.IsZero(Start, 1E-05);
            var endFixed = global::Utilities.Numerics.NumericExtensions.IsOne(End, 1E-05);
            var start = Start;
            var end = End;

            if (!global::Utilities.Numerics.NumericExtensions.IsZero(margin, 1E-05)) {
                if (!startFixed) {
                    start = System.Math.Max(0.0, start - (margin / Curve.iFNH(start).ManhattanLength()));
                }

                if (!endFixed) {
                    end = System.Math.Min(1.0, end + (margin / Curve.iFNH(end).ManhattanLength()));
                }
            }

            return Curve.SA0A(start, end);
        }

        /// <summary>
        /// OffsetEdge is set before the yFNE check, so it still holds the extended edge when an
        /// empty list is returned. Curve must be a BA0W for the cast, and its side equal to 1 sets
        /// the flag passed to eAR0.
        /// </summary>
        internal List<global::PathGeometry.PathSegment> BuildOffsetSegments(double offset, double margin) {
            OffsetEdge = new nA0X.BA0W(GetExtendedCurve(margin));
            if (OffsetEdge.yFNE(0.0001)) {
                return new List<global::PathGeometry.PathSegment>();
            }

            OffsetEdge.BuildSegmentRows(OffsetEdge, 1);
            nA0X.BA0W edgeCurve = (nA0X.BA0W)Curve;
            CARt.FARw.eAR0(OffsetEdge, offset, 0, edgeCurve.side == 1);
            return OffsetEdge.CollectSegments(false, 0);
        }

        /// <summary>
        /// True for a backward span without Materialize status, or for a forward span with it.
        /// </summary>
        internal bool IsFlipped() {
            return !IsForward ^ (Status == Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize);
        }
    }
}
