/*
 * CreateSegments edits an orthogonal connector's segment list in place: when exactly one of the
 * start and end comparisons passes, it rebuilds the segments at that end between the end point and
 * its pivot, then calls Fit, moves the opposite pivot on short routes and finishes with
 * HandleDesendants. It returns false without edits when both comparisons pass, when R0Tc() is null
 * or when the blackout checks report a block, and returns true without edits when neither passes.
 * It throws GVWp.xVW2 carrying GetPathFinderParams' dictionary when eVaz.mVap.owv rejects the list
 * up front or when Fit leaves it empty. InitializeSegments picks the update by connector type,
 * while BatchInitializeSegments and ReflowAll hand connectors to RerouteConnectors one M0TD()
 * group at a time.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Connector : RichTextObject
    {
        private bool CreateSegments(bool updateIntersections)
        {
            // This guard runs before any segment is indexed below, and the exception carries the
            // current end points, pivots and Cya8 note.
            if (eVaz.mVap.owv(segments))
                throw new GVWp.xVW2(new Exception(lLQ0.ELQe.ULf1(333134)), GetPathFinderParams());

            // Each flag holds when exQj.dxQC.xmrq, comparing an end point with the matching end of
            // the segment list, returns more than 0.9.
            var startMatches = exQj.dxQC.xmrq(StartPoint, GetFirstSegmentStart()) > 0.9;
            var endMatches = exQj.dxQC.xmrq(EndPoint, GetLastSegmentEnd()) > 0.9;

            // The order of these checks sets the result: both flags set returns false even when
            // R0Tc() is null, and both clear returns true while leaving the segments untouched.
            if (startMatches && endMatches)
                return false;

            if (R0Tc() == null)
                return false;

            if (!startMatches && !endMatches)
                return true;

            var corner = global::Geometry.Vector2D.NaN;
            global::Geometry.Vector2D first;
            global::Geometry.Vector2D second;
            bool isVertical;
            Quaratia.Platform.Direction direction;
            bool blocked;

            // In both branches first precedes second along the connector (StartPoint then
            // StartPivot, or EndPivot then EndPoint). Because of the short-circuit,
            // ConstructBlackoutPoint runs only when BlackoutDestination, checked against the
            // object at the other end, returns false.
            if (startMatches)
            {
                first = StartPoint;
                second = StartPivot;
                isVertical = G2e.a2K.Vertical(StartPivotOrientation);
                direction = segments[0].Direction;
                blocked = FindPathGrid.BlackoutDestination(EndObj, second, first, !isVertical)
                          || FindPathGrid.ConstructBlackoutPoint(StartObj, second, first, direction, AssignedStartPointDirection, ref corner);

                // With no corner produced, the corner falls back to the end point itself (first
                // here, second in the end branch), which the alignment tests further down treat as
                // a straight run.
                if (corner.HasNaN())
                    corner = first;
            }
            else
            {
                first = EndPivot;
                second = EndPoint;
                isVertical = G2e.a2K.Vertical(EndPivotOrientation);
                direction = eVaz.mVap.Last<ConnectorSegment>(segments).Direction;
                blocked = FindPathGrid.BlackoutDestination(StartObj, first, second, !isVertical)
                          || FindPathGrid.ConstructBlackoutPoint(EndObj, first, second, direction, AssignedEndPointDirection, ref corner);

                if (corner.HasNaN())
                    corner = second;
            }

            // Returning here happens before DetachFromOthers, so a blocked path leaves both the
            // segments and the crossing marks as they were.
            if (blocked)
                return false;

            // DetachFromOthers runs before the segments change and Calculate after, so crossing marks are taken
            // down and rebuilt around the edit.
            if (updateIntersections)
                Intersections.DetachFromOthers();

            if (startMatches)
            {
                var anchor = GetFirstSegmentStart();
                var firstEnd = segments[0].ToPoint;

                // The old head is dropped when its start lines up with StartPivot on neither axis,
                // or when it has zero length and other segments remain.
                if ((!anchor.XEquals(StartPivot) && !anchor.YEquals(StartPivot)) || (anchor == firstEnd && SegmentCount > 1))
                    segments.RemoveAt(0);

                // After this step the head either starts at StartPivot or, if it ended there, is
                // gone, so everything inserted below joins at the pivot.
                if (segments[0].ToPoint == StartPivot)
                    segments.RemoveAt(0);
                else
                    segments[0].FromPoint = StartPivot;

                // StartPoint and StartPivot sharing an axis needs one straight piece: the head is
                // stretched back to StartPoint when it lines up with it, otherwise a
                // StartPoint-to-StartPivot segment is inserted.
                if (first.XEquals(second) || first.YEquals(second))
                {
                    if (SegmentCount != 0 && (first.XEquals(segments[0].ToPoint) || first.YEquals(segments[0].ToPoint)))
                        segments[0].FromPoint = first;
                    else
                        segments.Insert(0, new ConnectorSegment(Vmsi(), first, StartPivot));
                }
                else
                {
                    var isEmpty = SegmentCount == 0;
                    var head = isEmpty ? null : segments[0];
                    // With the list empty, the L-shape aims at EndPoint instead of the head's
                    // start.
                    global::Geometry.Vector2D target = isEmpty ? EndPoint : (global::Geometry.Vector2D)head.FromPoint;
                    global::Geometry.Vector2D bend;

                    if (isVertical)
                    {
                        // The bend takes the target's X and first's Y; for first (0,0), target
                        // (10,5) and a vertical pivot the bend is (10,0). A head that is already
                        // vertical is reused by moving its start to the bend, which avoids two
                        // collinear segments.
                        bend = new global::Geometry.Vector2D(target.X, first.Y);
                        if (!isEmpty && G2e.a2K.Vertical(head.Orientation))
                            head.FromPoint = bend;
                        else
                            segments.Insert(0, new ConnectorSegment(Vmsi(), bend, target));
                    }
                    else
                    {
                        bend = new global::Geometry.Vector2D(first.X, target.Y);
                        if (!isEmpty && G2e.a2K.Horizontal(head.Orientation))
                            head.FromPoint = bend;
                        else
                            segments.Insert(0, new ConnectorSegment(Vmsi(), bend, target));
                    }

                    // The corner from ConstructBlackoutPoint is only used when it lies off the first-to-bend line;
                    // if it equals the start or is already aligned, one segment suffices.
                    if (corner == first || (isVertical ^ corner.XEquals(first)))
                    {
                        segments.Insert(0, new ConnectorSegment(Vmsi(), first, bend));
                    }
                    else
                    {
                        segments.InsertRange(0, new List<ConnectorSegment>
                        {
                            new ConnectorSegment(Vmsi(), first, corner),
                            new ConnectorSegment(Vmsi(), corner, bend)
                        });
                    }
                }
            }
            else
            {
                var anchor = GetLastSegmentEnd();
                // The tail mirrors the head: the same tests and rebuild steps, appending at the
                // end of the list instead of inserting at index 0.
                var lastStart = segments[SegmentCount - 1].FromPoint;

                if ((!anchor.XEquals(EndPivot) && !anchor.YEquals(EndPivot)) || (anchor == lastStart && SegmentCount > 1))
                    segments.RemoveAt(SegmentCount - 1);

                if (segments[SegmentCount - 1].FromPoint == EndPivot)
                    segments.RemoveAt(SegmentCount - 1);
                else
                    segments[SegmentCount - 1].ToPoint = EndPivot;

                if (first.XEquals(second) || first.YEquals(second))
                {
                    var last = SegmentCount != 0 ? segments[SegmentCount - 1] : null;
                    if (last != null && (second.XEquals(last.FromPoint) || second.YEquals(last.FromPoint)))
                        last.ToPoint = second;
                    else
                        segments.Add(new ConnectorSegment(Vmsi(), EndPivot, second));
                }
                else
                {
                    var isEmpty = SegmentCount == 0;
                    var tail = isEmpty ? null : segments[SegmentCount - 1];
                    // With the list empty, the path runs from StartPoint instead of the tail's
                    // end.
                    global::Geometry.Vector2D origin = isEmpty ? StartPoint : (global::Geometry.Vector2D)tail.ToPoint;
                    global::Geometry.Vector2D bend;

                    if (isVertical)
                    {
                        // The bend here takes its Y (or X) from the corner, which was reset to
                        // EndPoint when ConstructBlackoutPoint gave none.
                        bend = new global::Geometry.Vector2D(origin.X, corner.Y);
                        if (!isEmpty && G2e.a2K.Vertical(tail.Orientation))
                            tail.ToPoint = bend;
                        else
                            segments.Add(new ConnectorSegment(Vmsi(), origin, bend));
                    }
                    else
                    {
                        bend = new global::Geometry.Vector2D(corner.X, origin.Y);
                        if (!isEmpty && G2e.a2K.Horizontal(tail.Orientation))
                            tail.ToPoint = bend;
                        else
                            segments.Add(new ConnectorSegment(Vmsi(), origin, bend));
                    }

                    if (corner == second || (isVertical ^ corner.XEquals(second)))
                    {
                        segments.Add(new ConnectorSegment(Vmsi(), bend, second));
                    }
                    else
                    {
                        segments.Add(new ConnectorSegment(Vmsi(), bend, corner));
                        segments.Add(new ConnectorSegment(Vmsi(), corner, second));
                    }
                }
            }

            // Cya8 records whether the list was already empty before Fit or was emptied by it;
            // the note is passed on through GetPathFinderParams.
            var noSegments = SegmentCount == 0;
            if (noSegments)
                Cya8 = lLQ0.ELQe.ULf1(333214);

            Fit();

            if (!noSegments && SegmentCount == 0)
                Cya8 = lLQ0.ELQe.ULf1(333298);

            // The three extra entries record both flags and isVertical XOR startMatches alongside
            // the coordinates before throwing.
            if (SegmentCount == 0)
            {
                var pathFindParams = GetPathFinderParams();
                pathFindParams[lLQ0.ELQe.ULf1(333376)] = startMatches.ToString();
                pathFindParams[lLQ0.ELQe.ULf1(333398)] = endMatches.ToString();
                pathFindParams[lLQ0.ELQe.ULf1(333416)] = (isVertical ^ startMatches).ToString();
                throw new GVWp.xVW2(new Exception(lLQ0.ELQe.ULf1(333438)), pathFindParams);
            }

            // On short routes the pivot at the unchanged end is moved: equal pivot orientations
            // with at most three segments align EndPivot with StartPoint on one axis, and
            // different orientations with at most two segments and distinct pivots move EndPivot
            // onto StartPoint.
            if (startMatches)
            {
                if (HasEqualPivotOrientations())
                {
                    if (isVertical)
                    {
                        // Vertical pivots are compared with XEquals, horizontal ones with IsNear
                        // at a 1e-05 tolerance; for StartPivot (4,2), EndPivot (4,9) and
                        // StartPoint (4,0) the new EndPivot is (4,0).
                        if (StartPivot.XEquals(EndPivot) && SegmentCount <= 3)
                            EndPivot = new global::Geometry.Vector2D(EndPivot.X, StartPoint.Y);
                    }
                    else if (global::Utilities.Numerics.NumericExtensions.IsNear(StartPivot.Y, EndPivot.Y, 1e-05) && SegmentCount <= 3)
                    {
                        EndPivot = new global::Geometry.Vector2D(StartPoint.X, EndPivot.Y);
                    }
                }
                else if (StartPivot != EndPivot && SegmentCount <= 2)
                {
                    EndPivot = StartPoint;
                }
            }
            else
            {
                // Mirror of the start case: StartPivot is moved toward EndPoint under the same
                // orientation and segment-count limits.
                if (HasEqualPivotOrientations())
                {
                    if (isVertical)
                    {
                        if (StartPivot.XEquals(EndPivot) && SegmentCount <= 3)
                        {
                            var pivot = StartPivot;
                            pivot.Y = EndPoint.Y;
                            StartPivot = pivot;
                        }
                    }
                    else if (global::Utilities.Numerics.NumericExtensions.IsNear(StartPivot.Y, EndPivot.Y, 1e-05) && SegmentCount <= 3)
                    {
                        var pivot = StartPivot;
                        pivot.X = EndPoint.X;
                        StartPivot = pivot;
                    }
                }
                else if (StartPivot != EndPivot && SegmentCount <= 2)
                {
                    StartPivot = EndPoint;
                }
            }

            // Calculate runs only after Fit and the pivot moves, so the crossing marks are built
            // on the final geometry.
            if (updateIntersections)
                Intersections.Calculate();

            HandleDesendants();
            return true;
        }

        /// <summary>
        /// Builds a new dictionary on each call, so the caller that adds its own keys before
        /// throwing does not share entries with other calls.
        /// </summary>
        Dictionary<string, string> GetPathFinderParams()
        {
            var param = new Dictionary<string, string>();

            param[lLQ0.ELQe.ULf1(333542)] = StartPoint.X.ToString();
            param[lLQ0.ELQe.ULf1(333560)] = StartPoint.Y.ToString();
            param[lLQ0.ELQe.ULf1(333578)] = StartPivot.X.ToString();
            param[lLQ0.ELQe.ULf1(333602)] = StartPivot.Y.ToString();

            param[lLQ0.ELQe.ULf1(333626)] = EndPoint.X.ToString();
            param[lLQ0.ELQe.ULf1(333640)] = EndPoint.Y.ToString();
            param[lLQ0.ELQe.ULf1(333654)] = EndPivot.X.ToString();
            param[lLQ0.ELQe.ULf1(333674)] = EndPivot.Y.ToString();

            param[lLQ0.ELQe.ULf1(333694)] = Cya8;
            return param;
        }

        /// <summary>
        /// RoundedTurn and SharpTurn share one path, Line only runs HandleDesendants, SimpleCurve
        /// sets up its middle point, and any other type returns with no change.
        /// </summary>
        public void InitializeSegments()
        {
            switch (ConnType)
            {
                case ConnectorType.RoundedTurn:
                case ConnectorType.SharpTurn:
                    // Orthogonal styles first try the incremental rebuild; when that reports
                    // false, they fall back to routing this connector on the grid.
                    if (!TryWithoutReflow(true))
                        RouteOrthogonalConnectors(true, eVaz.mVap.yVDZ<Connector>(this));
                    break;
                case ConnectorType.Line:
                    HandleDesendants();
                    break;
                case ConnectorType.SimpleCurve:
                    InitiateMiddlePoint();
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// With redoIntersections set, a crossing refresh is requested along with the update.
        /// Connectors on several diagrams are rerouted one diagram at a time.
        /// </summary>
        public static void BatchInitializeSegments(IEnumerable<Connector> connectors, bool redoIntersections = false)
        {
            // GroupBy runs lazily and yields groups in the order their M0TD() keys first appear;
            // an empty sequence makes no RerouteConnectors call.
            foreach (var group in System.Linq.Enumerable.GroupBy(connectors, connector => connector.M0TD()))
            {
                // Each group gets its own RerouteConnectors call with the same redoIntersections
                // flag, so every group is routed apart from the others.
                RerouteConnectors(group, redoIntersections);
            }
        }

        /// <summary>The reflow command's pass over the connectors it routes: the same as BatchInitializeSegments.</summary>
        public static void ReflowAll(IEnumerable<Connector> connectors, bool redoIntersections = false)
        {
            BatchInitializeSegments(connectors, redoIntersections);
        }
    }
}
