/*
 * Keeps an ordered list of tool windows and handles dragging and border resizing for them, with
 * edge snapping and attached windows that follow along. A move (gde) or a resize (edk) first
 * builds a proposed rectangle. It then snaps that rectangle to edges that lie within 8 units,
 * taken from the other registered windows and from the rectangle of Client.KLnS(). Finally it
 * writes the result back and, when Od6 is true, shifts the windows the caller passed in as
 * attached by the same change. xdl and Lda find such attached windows by following borders that
 * touch exactly, spreading right and downward. The virtual RL0v flag, false in this class, swaps
 * which physical edge counts as top or bottom, and much of the Y arithmetic branches on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.Interface;

namespace Nd3
{
    public class FdY
    {
        /// <summary>
        /// Index 0 holds the window most recently inserted or raised, because zdG always inserts at
        /// the front. ld8 hands out this same instance.
        /// </summary>
        private readonly List<TdB.Ddi> windows;
        /// <summary>
        /// Set to true in the constructor and never changed in this class. Only Od6 reads it, to
        /// decide whether attached windows follow a move or resize.
        /// </summary>
        private readonly bool moveAttachedWindows;
        /// <summary>
        /// gde and edk both call KLnS on this, so it must be assigned before either runs, or they
        /// throw a NullReferenceException.
        /// </summary>
        private rVnT.aVnH client;

        public rVnT.aVnH Client
        {
            get => this.client;
            set => this.client = value;
        }

        public FdY()
        {
            this.windows = new List<TdB.Ddi>();
            this.moveAttachedWindows = true;
        }

        public void zdG(TdB.Ddi window)
        {
            // There is no duplicate check. Adding a window twice leaves two entries, and udE's
            // List.Remove takes out only the first of them.
            this.windows.Insert(0, window);
        }

        public void udE(TdB.Ddi window)
        {
            this.windows.Remove(window);
        }

        public void Qdw()
        {
            // ToList makes a snapshot, so the loop is not broken if CloseWindow removes the window
            // from this list while the loop runs.
            this.windows.ToList().ForEach(win => win.CloseWindow());
        }

        /// <summary>
        /// Brings a window to the front of the order. If the window was not registered, Remove does
        /// nothing and the window is simply added.
        /// </summary>
        public void idt(TdB.Ddi window)
        {
            this.udE(window);
            this.zdG(window);
        }

        public IEnumerable<TdB.Ddi> ld8()
        {
            // Returns the live list rather than a copy, so callers see any later zdG, udE and idt
            // changes.
            return this.windows;
        }

        private IEnumerable<FdY.Edge> GetEdges(global::Geometry.Rect rect)
        {
            this.BuildEdges(rect, out var left, out var right, out var top, out var bottom);
            // Yields exactly four edges, always in the order left, right, top, bottom.
            return new[] { left, right, top, bottom };
        }

        /// <summary>
        /// For a rect with non-negative size, every edge runs from its lower coordinate (Start) to
        /// its higher one (End). The range tests in FindClosestEdge depend on Start &lt;= End.
        /// </summary>
        private void BuildEdges(
          global::Geometry.Rect rect,
          out FdY.Edge left,
          out FdY.Edge right,
          out FdY.Edge top,
          out FdY.Edge bottom)
        {
            left = new FdY.Edge
            {
                Border = Quaratia.Client.Interface.ToolWindowBorders.Left,
                Start = new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Top),
                End = new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Bottom)
            };
            right = new FdY.Edge
            {
                Border = Quaratia.Client.Interface.ToolWindowBorders.Right,
                Start = new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Top),
                End = new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Bottom)
            };
            top = new FdY.Edge
            {
                Border = Quaratia.Client.Interface.ToolWindowBorders.Top,
                Start = new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Top),
                End = new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Top)
            };
            bottom = new FdY.Edge
            {
                Border = Quaratia.Client.Interface.ToolWindowBorders.Bottom,
                Start = new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Bottom),
                End = new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Bottom)
            };
            // Only the variables are swapped, not the Border labels. With RL0v true, the top out
            // parameter holds the edge at rect.Bottom, still labelled Bottom. FindClosestEdge uses
            // the label only to tell vertical from horizontal, so matching is unaffected.
            if (!this.RL0v())
                return;
            FdY.Edge swap = top;
            top = bottom;
            bottom = swap;
        }

        /// <summary>
        /// False here, so the top out parameter is the edge at rect.Top. Overriding this to true
        /// swaps top and bottom handling in BuildEdges, GetBorderLine, the snap, move and resize
        /// methods, Bdh, KdD, HdC and edR.
        /// </summary>
        public virtual bool RL0v() => false;

        public bool Od6() => moveAttachedWindows;

        /// <summary>
        /// With RL0v false this is just window.Location. With RL0v true the window height is added
        /// to Y; for example, location (10,20) with height 30 gives (10,50).
        /// </summary>
        public global::Quaratia.Geometry.Vector2D Bdh(TdB.Ddi window)
        {
            global::Quaratia.Geometry.Vector2D location = window.Location;
            global::Quaratia.Geometry.Vector2D offset;
            if (this.RL0v())
            {
                global::Geometry.Size2D size = window.Size;
                offset = new global::Quaratia.Geometry.Vector2D(0.0, size.Height);
            }
            else
                offset = global::Quaratia.Geometry.Vector2D.Zero;
            return location + offset;
        }

        /// <summary>
        /// Flattens the rects into their edges, four per rect, in rect order.
        /// </summary>
        private IEnumerable<FdY.Edge> GetAllEdges(IEnumerable<global::Geometry.Rect> rects)
        {
            return from rect in rects from edge in this.GetEdges(rect) select edge;
        }

        /// <summary>
        /// Returns the nearest edge of the same orientation as toCheck, whose position differs by
        /// less than 8 and whose span overlaps toCheck's span, together with that distance. It
        /// returns null when there is none. Left and Right candidates are treated alike, so a left
        /// edge can match another window's left edge as well as its right edge.
        /// </summary>
        private ValueTypes.ValuePair<FdY.Edge, double>? FindClosestEdge(FdY.Edge toCheck, IEnumerable<FdY.Edge> edges)
        {
            if (toCheck.Border == Quaratia.Client.Interface.ToolWindowBorders.Left || toCheck.Border == Quaratia.Client.Interface.ToolWindowBorders.Right)
            {
                // Distance is the X gap between the two vertical lines. For example, toCheck at
                // x=100 spanning y 0..50 and a candidate at x=105 spanning y 40..200 give distance
                // 5 < 8. The candidate's start (40) falls within 0..50, so the candidate is kept.
                var vertical = from edge in edges
                    where edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Right ||
                          edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Left
                    select new bj<FdY.Edge, double>(edge, Math.Abs(toCheck.Start.X - edge.Start.X)) into candidate
                    where candidate.distance < 8.0 && (toCheck.Start.Y <= candidate.edge.Start.Y && toCheck.End.Y >= candidate.edge.End.Y ||
                                                       (candidate.edge.Start.Y <= toCheck.Start.Y &&
                                                        candidate.edge.End.Y >= toCheck.End.Y) ||
                                                       toCheck.Start.Y <= candidate.edge.Start.Y &&
                                                       toCheck.End.Y >= candidate.edge.Start.Y ||
                                                       toCheck.Start.Y <= candidate.edge.End.Y && toCheck.End.Y >= candidate.edge.End.Y)
                    orderby candidate.distance
                    select new ValueTypes.ValuePair<FdY.Edge, double>?(new ValueTypes.ValuePair<FdY.Edge, double>(candidate.edge, candidate.distance));
                // The element type is nullable, so an empty query gives null. On equal distances,
                // the stable OrderBy keeps whichever edge came first in the input.
                return vertical.FirstOrDefault();
            }
            // Same test for horizontal edges: the distance is the Y gap, and the spans are
            // compared on X.
            var horizontal = from edge in edges
                where edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Top ||
                      edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Bottom
                select new bj<FdY.Edge, double>(edge, Math.Abs(toCheck.Start.Y - edge.Start.Y)) into candidate
                where candidate.distance < 8.0 && (toCheck.Start.X <= candidate.edge.Start.X && toCheck.End.X >= candidate.edge.End.X ||
                                                   (candidate.edge.Start.X <= toCheck.Start.X && candidate.edge.End.X >= toCheck.End.X) ||
                                                   toCheck.Start.X <= candidate.edge.Start.X && toCheck.End.X >= candidate.edge.Start.X ||
                                                   toCheck.Start.X <= candidate.edge.End.X && toCheck.End.X >= candidate.edge.End.X)
                orderby candidate.distance
                select new ValueTypes.ValuePair<FdY.Edge, double>?(new ValueTypes.ValuePair<FdY.Edge, double>(candidate.edge, candidate.distance));

            return horizontal.FirstOrDefault();
        }

        /// <summary>
        /// Checks the left and/or right sides of rect, as selected by borders, against all edges of
        /// others. It returns the closer matching edge and reports which side matched through
        /// snappedBorder.
        /// </summary>
        private FdY.Edge FindHorizontalSnap(
          global::Geometry.Rect rect,
          IEnumerable<global::Geometry.Rect> others,
          Quaratia.Client.Interface.ToolWindowBorders borders,
          out double distance,
          out Quaratia.Client.Interface.ToolWindowBorders snappedBorder)
        {
            // Grows rect by 8 on every side. Together with the < 8 threshold, a left match must
            // therefore sit strictly between rect.X-16 and rect.X. For example, with rect.X=100 an
            // edge at x=95 is 3 from the expanded left edge at 92 and matches, while one at x=102
            // is 10 away and does not.
            global::Geometry.Rect expanded = new global::Geometry.Rect(rect.X - 8.0, rect.Y - 8.0, rect.Width + 16.0, rect.Height + 16.0);
            this.BuildEdges(expanded, out var left, out var right, out _, out _);
            List<FdY.Edge> otherEdges = this.GetAllEdges(others).ToList();

            // When borders does not include Left, the left side is never tested.
            var leftMatch = (borders & Quaratia.Client.Interface.ToolWindowBorders.Left) > Quaratia.Client.Interface.ToolWindowBorders.None
                ? this.FindClosestEdge(left, otherEdges)
                : null;
            bj<FdY.Edge, double> leftSnap = leftMatch.HasValue
                ? new bj<FdY.Edge, double>(leftMatch.Value.First, leftMatch.Value.Second)
                : null;

            var rightMatch = (borders & Quaratia.Client.Interface.ToolWindowBorders.Right) > Quaratia.Client.Interface.ToolWindowBorders.None
                ? this.FindClosestEdge(right, otherEdges)
                : null;
            bj<FdY.Edge, double> rightSnap = rightMatch.HasValue
                ? new bj<FdY.Edge, double>(rightMatch.Value.First, rightMatch.Value.Second)
                : null;

            // No match on either side: the edge is null, the distance is int.MinValue as a double,
            // and the border is None. Callers in this class discard the distance.
            if (leftSnap == null && rightSnap == null)
            {
                distance = -2147483648.0;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.None;
                return null;
            }

            if (leftSnap == null)
            {
                distance = rightSnap.distance;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Right;
                return rightSnap.edge;
            }

            // The left side wins only when its distance is strictly smaller, so equal distances go
            // to the right side.
            if (rightSnap == null || leftSnap.distance < rightSnap.distance)
            {
                distance = leftSnap.distance;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Left;
                return leftSnap.edge;
            }

            distance = rightSnap.distance;
            snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Right;
            return rightSnap.edge;
        }

        /// <summary>
        /// Vertical counterpart of FindHorizontalSnap. Because BuildEdges swaps the top and bottom
        /// variables when RL0v is true, the side reported as Top is then the one at the expanded
        /// rect's Bottom.
        /// </summary>
        private FdY.Edge FindVerticalSnap(
          global::Geometry.Rect rect,
          IEnumerable<global::Geometry.Rect> others,
          Quaratia.Client.Interface.ToolWindowBorders borders,
          out double distance,
          out Quaratia.Client.Interface.ToolWindowBorders snappedBorder)
        {
            global::Geometry.Rect expanded = new global::Geometry.Rect(rect.X - 8.0, rect.Y - 8.0, rect.Width + 16.0, rect.Height + 16.0);
            this.BuildEdges(expanded, out _, out _, out var top, out var bottom);
            List<FdY.Edge> otherEdges = this.GetAllEdges(others).ToList();

            var topMatch = (borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None
                ? this.FindClosestEdge(top, otherEdges)
                : null;
            bj<FdY.Edge, double> topSnap = topMatch.HasValue
                ? new bj<FdY.Edge, double>(topMatch.Value.First, topMatch.Value.Second)
                : null;

            var bottomMatch = (borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None
                ? this.FindClosestEdge(bottom, otherEdges)
                : null;
            bj<FdY.Edge, double> bottomSnap = bottomMatch.HasValue
                ? new bj<FdY.Edge, double>(bottomMatch.Value.First, bottomMatch.Value.Second)
                : null;

            if (topSnap == null && bottomSnap == null)
            {
                distance = -2147483648.0;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.None;
                return null;
            }

            if (topSnap == null)
            {
                distance = bottomSnap.distance;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Bottom;
                return bottomSnap.edge;
            }

            if (bottomSnap == null || topSnap.distance < bottomSnap.distance)
            {
                distance = topSnap.distance;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Top;
                return topSnap.edge;
            }

            distance = bottomSnap.distance;
            snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Bottom;
            return bottomSnap.edge;
        }

        /// <summary>
        /// Snaps a moved rect without changing its size. It tries all four sides and shifts X
        /// and/or Y so that the matched side lands exactly on the found edge.
        /// </summary>
        private global::Geometry.Rect SnapMove(global::Geometry.Rect rect, IEnumerable<global::Geometry.Rect> others)
        {
            FdY.Edge horizontalEdge = this.FindHorizontalSnap(rect, others, Quaratia.Client.Interface.ToolWindowBorders.All, out _, out var horizontalBorder);
            FdY.Edge verticalEdge = this.FindVerticalSnap(rect, others, Quaratia.Client.Interface.ToolWindowBorders.All, out _, out var verticalBorder);
            global::Geometry.Rect result = rect;
            if (horizontalEdge != null)
            {
                if (horizontalBorder == Quaratia.Client.Interface.ToolWindowBorders.Left)
                {
                    result.X = horizontalEdge.Start.X;
                }
                else
                {
                    // Shifts the rect so its right side equals the edge. For example, X=10, width
                    // 100 (right 110) and an edge at 115 give X = 10 + 115 - 110 = 15.
                    result.X = result.X + horizontalEdge.Start.X - rect.Right;
                }
            }

            if (verticalEdge != null)
            {
                // When RL0v is true, a Top match refers to the edge near rect.Bottom (see
                // BuildEdges). The Top and Bottom formulas therefore swap in the else branch.
                if (!RL0v())
                {
                    if (verticalBorder == Quaratia.Client.Interface.ToolWindowBorders.Top)
                    {
                        result.Y = verticalEdge.Start.Y;
                    }
                    else
                    {
                        result.Y = result.Y + verticalEdge.Start.Y - rect.Bottom;
                    }
                }
                else if (verticalBorder == Quaratia.Client.Interface.ToolWindowBorders.Top)
                {
                    result.Y = result.Y + verticalEdge.Start.Y - rect.Bottom;
                }
                else
                {
                    result.Y = verticalEdge.Start.Y;
                }
            }

            return result;
        }

        /// <summary>
        /// Extension hook, called after snapping with the drag start and origin. This class returns
        /// the snapped rect unchanged.
        /// </summary>
        protected virtual global::Geometry.Rect yL0n(
          TdB.Ddi window,
          global::Quaratia.Geometry.Vector2D dragStart,
          global::Quaratia.Geometry.Vector2D origin,
          global::Geometry.Rect rect)
        {
            return rect;
        }

        /// <summary>
        /// Moves window to origin + offset, snapped to nearby edges, and then shifts the attached
        /// windows by the same amount. The attached windows are kept out of the snap targets so the
        /// group does not snap to its own members.
        /// </summary>
        public void gde(
          TdB.Ddi window,
          global::Quaratia.Geometry.Vector2D dragStart,
          global::Quaratia.Geometry.Vector2D origin,
          global::Quaratia.Geometry.Vector2D offset,
          IEnumerable<TdB.Ddi> attached)
        {
            var attachedWindows = new zVPW.PVPe<TdB.Ddi>(attached);
            // The snap targets are every registered window other than the dragged one, leaving out
            // windows with CanDropAndSnap false and attached windows, plus the rectangle of
            // Client.KLnS(). The Where and Select run lazily, once inside each of the two snap
            // calls.
            var otherRects = this.windows
                .Where(win => win != window && win.CanDropAndSnap && !attachedWindows.Contains(win))
                .Select(win => win.Rect)
                .Concat(new[] { ((AppUI.IAppWindow) this.Client.KLnS()).Rect });

            // The proposed rect keeps the window's current size. Only its location comes from
            // origin + offset.
            var snapped = this.SnapMove(new global::Geometry.Rect(origin + offset, window.Size), otherRects);
            snapped = this.yL0n(window, dragStart, origin, snapped);

            // The delta must be taken before window.Location is assigned, or it would be zero.
            // With RL0v true its height is negated here and negated again in MoveWindows, so
            // attached windows move by the same raw Y as the window.
            global::Geometry.Size2D delta = (snapped.Location - window.Location).ToSize();
            if (this.RL0v())
                delta.Height = -delta.Height;
            window.Location = snapped.Location;

            // With Od6 false, only the dragged window moves.
            if (!this.Od6())
                return;

            this.MoveWindows(attachedWindows, delta);
        }

        /// <summary>
        /// Snaps a resized rect, testing only the sides in borders. A snapped left or top side
        /// moves while the opposite side stays fixed; a snapped right or bottom side just changes
        /// the size.
        /// </summary>
        private global::Geometry.Rect SnapResize(
          global::Geometry.Rect rect,
          IEnumerable<global::Geometry.Rect> others,
          Quaratia.Client.Interface.ToolWindowBorders borders)
        {
            FdY.Edge horizontalEdge = this.FindHorizontalSnap(rect, others, borders, out _, out var horizontalBorder);
            FdY.Edge verticalEdge = this.FindVerticalSnap(rect, others, borders, out _, out var verticalBorder);
            global::Geometry.Rect result = rect;
            if (horizontalEdge != null)
            {
                if (horizontalBorder == Quaratia.Client.Interface.ToolWindowBorders.Left)
                {
                    // For example, X=10, width 100 and an edge at 6 give change -4, X=6 and width
                    // 104, so the right side stays at 110.
                    var change = horizontalEdge.Start.X - rect.X;

                    result.X += change;
                    result.Width -= change;
                }
                else
                {
                    // The right side lands on the edge. For example, X=10 with an edge at 115
                    // gives width 105.
                    result.Width = horizontalEdge.Start.X - rect.X;
                }
            }

            if (verticalEdge != null)
            {
                if (!this.RL0v())
                {
                    if (verticalBorder == Quaratia.Client.Interface.ToolWindowBorders.Top)
                    {
                        var change = verticalEdge.Start.Y - rect.Y;

                        result.Y += change;
                        result.Height -= change;
                    }
                    else
                    {
                        result.Height = verticalEdge.Start.Y - rect.Y;
                    }
                }
                else
                {
                    // With RL0v true, a Top match is the side at rect.Y + Height, so only the
                    // height changes. A Bottom match moves Y and shrinks the height, as Top does
                    // in the other branch.
                    if (verticalBorder == Quaratia.Client.Interface.ToolWindowBorders.Top)
                    {
                        result.Height = verticalEdge.Start.Y - rect.Y;
                    }
                    else
                    {
                        var change = verticalEdge.Start.Y - rect.Y;

                        result.Y += change;
                        result.Height -= change;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Splits a flag combination into single borders, always in the order Bottom, Top, Left,
        /// Right. Unset flags are skipped.
        /// </summary>
        private IEnumerable<Quaratia.Client.Interface.ToolWindowBorders> GetBorders(Quaratia.Client.Interface.ToolWindowBorders borders)
        {
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None)
                yield return Quaratia.Client.Interface.ToolWindowBorders.Bottom;
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None)
                yield return Quaratia.Client.Interface.ToolWindowBorders.Top;
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Left) > Quaratia.Client.Interface.ToolWindowBorders.None)
                yield return Quaratia.Client.Interface.ToolWindowBorders.Left;
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Right) > Quaratia.Client.Interface.ToolWindowBorders.None)
                yield return Quaratia.Client.Interface.ToolWindowBorders.Right;
        }

        /// <summary>
        /// Accepts only a single border flag. None, All or any combination throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private Quaratia.Client.Interface.ToolWindowBorders GetOpposite(Quaratia.Client.Interface.ToolWindowBorders border)
        {
            switch (border)
            {
                case Quaratia.Client.Interface.ToolWindowBorders.Left:
                    return Quaratia.Client.Interface.ToolWindowBorders.Right;
                case Quaratia.Client.Interface.ToolWindowBorders.Right:
                    return Quaratia.Client.Interface.ToolWindowBorders.Left;
                case Quaratia.Client.Interface.ToolWindowBorders.Top:
                    return Quaratia.Client.Interface.ToolWindowBorders.Bottom;
                case Quaratia.Client.Interface.ToolWindowBorders.Bottom:
                    return Quaratia.Client.Interface.ToolWindowBorders.Top;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the two ends of one side of rect. With RL0v true, Top gives the line at
        /// rect.Bottom and Bottom the line at rect.Top, matching BuildEdges.
        /// </summary>
        private ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D> GetBorderLine(
          global::Geometry.Rect rect,
          Quaratia.Client.Interface.ToolWindowBorders border)
        {
            switch (border)
            {
                case Quaratia.Client.Interface.ToolWindowBorders.Right:
                    return new ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Top),
                        new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Bottom));
                case Quaratia.Client.Interface.ToolWindowBorders.Left:
                    return new ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Top),
                        new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Bottom));
                case Quaratia.Client.Interface.ToolWindowBorders.Bottom:
                    if (!RL0v())
                        return new ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Bottom),
                            new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Bottom));
                    return new ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Top),
                        new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Top));
                case Quaratia.Client.Interface.ToolWindowBorders.Top:
                    if (!RL0v())
                        return new ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Top),
                            new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Top));
                    return new ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(new global::Quaratia.Geometry.Vector2D(rect.Left, rect.Bottom),
                        new global::Quaratia.Geometry.Vector2D(rect.Right, rect.Bottom));
            }

            // Reached for None or for any combination of flags.
            throw new Exception("Unknown border: " + border);
        }

        /// <summary>
        /// Intersects the bounding boxes of two segments and returns the overlap length along X.
        /// When that is exactly 0, as for two vertical lines at the same X, it returns the overlap
        /// along Y instead. The result is negative when the spans are disjoint.
        /// </summary>
        private double GetOverlap(
          ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D> first,
          ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D> second)
        {
            var firstMin = new global::Quaratia.Geometry.Vector2D(Math.Min(first.First.X, first.Second.X), Math.Min(first.First.Y, first.Second.Y));
            var firstMax = new global::Quaratia.Geometry.Vector2D(Math.Max(first.First.X, first.Second.X), Math.Max(first.First.Y, first.Second.Y));
            var secondMin = new global::Quaratia.Geometry.Vector2D(Math.Min(second.First.X, second.Second.X), Math.Min(second.First.Y, second.Second.Y));
            var secondMax = new global::Quaratia.Geometry.Vector2D(Math.Max(second.First.X, second.Second.X), Math.Max(second.First.Y, second.Second.Y));
            var overlapStart = new global::Quaratia.Geometry.Vector2D(Math.Max(firstMin.X, secondMin.X), Math.Max(firstMin.Y, secondMin.Y));
            var overlapEnd = new global::Quaratia.Geometry.Vector2D(Math.Min(firstMax.X, secondMax.X), Math.Min(firstMax.Y, secondMax.Y));
            double width = overlapEnd.X - overlapStart.X;
            var height = overlapEnd.Y - overlapStart.Y;
            // For example, horizontal lines x 0..100 and 50..200 at y=10 give overlap
            // (50,10)..(100,10): width 50, returned. Lines that meet only at an end point give 0.
            return width == 0.0 ? height : width;
        }

        /// <summary>
        /// True when window's opposite side lies exactly on rect's given side and the two overlap
        /// by more than zero. For example, with border Right, window.Left must equal rect.Right,
        /// and their Y spans must share some length.
        /// </summary>
        private bool IsAttached(
          TdB.Ddi window,
          global::Geometry.Rect rect,
          Quaratia.Client.Interface.ToolWindowBorders border)
        {
            ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D> windowLine = this.GetBorderLine(window.Rect, this.GetOpposite(border));
            ValueTypes.ValuePair<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D> rectLine = this.GetBorderLine(rect, border);
            if (border == Quaratia.Client.Interface.ToolWindowBorders.Top || border == Quaratia.Client.Interface.ToolWindowBorders.Bottom)
            {
                // The coordinates must be exactly equal as doubles. A gap of any size, however
                // small, means not attached.
                if (windowLine.First.Y != rectLine.Second.Y)
                    return false;
                return this.GetOverlap(windowLine, rectLine) > 0.0;
            }

            if (windowLine.First.X != rectLine.Second.X)
                return false;
            return this.GetOverlap(windowLine, rectLine) > 0.0;
        }

        /// <summary>
        /// Adds to alreadyFound every registered window touching winRect on the requested sides,
        /// then follows those windows in turn. Each window is added at most once, so the recursion
        /// ends.
        /// </summary>
        private void CollectAttached(
          global::Geometry.Rect winRect,
          Quaratia.Client.Interface.ToolWindowBorders borders,
          zVPW.PVPe<TdB.Ddi> alreadyFound)
        {
            foreach (var border in GetBorders(borders))
            {
                // Scans all registered windows, including the source window. The source window is
                // skipped only because xdl seeds alreadyFound with it.
                List<TdB.Ddi> found = (from w in this.windows where this.IsAttached(w, winRect, border) && !alreadyFound.Contains(w) select w).ToList();
                if (found.Count <= 0) continue;
                // The windows are recorded before the recursion, so deeper calls will not collect
                // them again.
                alreadyFound.Add(found);
                // Further steps follow only the Right and Bottom sides, whatever borders the first
                // call used.
                foreach (var w in found)
                    this.CollectAttached(w.Rect, Quaratia.Client.Interface.ToolWindowBorders.Right | Quaratia.Client.Interface.ToolWindowBorders.Bottom, alreadyFound);
            }
        }

        /// <summary>
        /// Returns the windows linked to window through chains of exactly touching borders,
        /// starting on the given sides. The window itself is never included.
        /// </summary>
        public zVPW.PVPe<TdB.Ddi> xdl(
          TdB.Ddi window,
          Quaratia.Client.Interface.ToolWindowBorders borders)
        {
            zVPW.PVPe<TdB.Ddi> found = new zVPW.PVPe<TdB.Ddi>();
            found.Add(window);
            this.CollectAttached(window.Rect, borders, found);
            // Removes the seed added above, so the result contains only other windows.
            found.Remove(window);
            return found;
        }

        /// <summary>
        /// Starts the chain from the right and bottom sides only.
        /// </summary>
        public zVPW.PVPe<TdB.Ddi> Lda(TdB.Ddi window)
        {
            Quaratia.Client.Interface.ToolWindowBorders borders = (Quaratia.Client.Interface.ToolWindowBorders.Right |
                                                                Quaratia.Client.Interface.ToolWindowBorders.Bottom);
            return this.xdl(window, borders);
        }

        /// <summary>
        /// Resizes window by moving the sides in borders by delta, starting from rect. It enforces
        /// a minimum size, snaps the moved sides, applies the result, and then shifts
        /// horizontalWindows by the width change and verticalWindows by the height change.
        /// </summary>
        public void edk(
          TdB.Ddi window,
          global::Geometry.Rect rect,
          Quaratia.Client.Interface.ToolWindowBorders borders,
          global::Quaratia.Geometry.Vector2D delta,
          IEnumerable<TdB.Ddi> verticalWindows,
          IEnumerable<TdB.Ddi> horizontalWindows)
        {
            var newRect = rect;
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Left) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                // The int cast truncates toward zero, so a delta of 3.7 moves by 3 and -3.7 by -3.
                newRect.X = rect.Left + (int) delta.X;
                newRect.Width = rect.Width - (int) delta.X;
            }

            // When both Left and Right are set, this overwrites the width set above but keeps the
            // shifted X.
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Right) > Quaratia.Client.Interface.ToolWindowBorders.None)
                newRect.Width = rect.Width + (int) delta.X;
            if (!this.RL0v())
            {
                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None)
                {
                    newRect.Y = rect.Top + (int) delta.Y;
                    newRect.Height = rect.Height - (int) delta.Y;
                }

                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None)
                    newRect.Height = rect.Height + (int) delta.Y;
            }
            else
            {
                // With RL0v true, Top changes only the height, and Bottom moves Y by delta.Y while
                // shrinking the height by the same amount.
                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None)
                    newRect.Height = rect.Height - (int) delta.Y;
                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None)
                {
                    newRect.Height = rect.Height - (int) delta.Y;
                    newRect.Y = rect.Y + (int) delta.Y;
                }
            }

            // The clamp runs after X and Y are set. For example, X=0, width 120 with Left and
            // delta.X=50 gives X=50, width 70, clamped to 100, so the right side moves from 120 to
            // 150.
            newRect.Width = Math.Max(100.0, newRect.Width);
            newRect.Height = Math.Max(50.0, newRect.Height);

            var attachedWindows = new zVPW.PVPe<TdB.Ddi>(verticalWindows.Concat(horizontalWindows));
            // Unlike gde, this does not filter on CanDropAndSnap. Only the resized window and the
            // attached windows are left out.
            var otherRects = this.windows
                .Where(w => w != window && !attachedWindows.Contains(w))
                .Select(w => new global::Geometry.Rect(w.Location, w.Size));
            otherRects = otherRects.Concat(new[] { ((AppUI.IAppWindow) this.Client.KLnS()).Rect });

            var snapped = this.SnapResize(newRect, otherRects, borders);
            // Read before SetRectangle so the change is measured against the window's current
            // rect, not the rect argument.
            var oldRect = window.Rect;
            global::Geometry.Size2D change;
            if (!this.RL0v())
            {
                change = new global::Geometry.Size2D(snapped.Right - oldRect.Right, snapped.Bottom - oldRect.Bottom);
            }
            else
            {
                // With RL0v true, the height change is measured at the top. MoveWindows subtracts
                // it again, so the vertical windows follow rect.Top by the same amount.
                change = new global::Geometry.Size2D(snapped.Right - oldRect.Right, oldRect.Top - snapped.Top);
            }

            window.SetRectangle(snapped);
            if (!this.Od6())
                return;
            // The horizontal windows move only on X and the vertical windows only on Y.
            this.MoveWindows(horizontalWindows, new global::Geometry.Size2D(change.Width, 0.0));
            this.MoveWindows(verticalWindows, new global::Geometry.Size2D(0.0, change.Height));
        }

        /// <summary>
        /// Adds delta.Width to X. delta.Height is added to Y, or subtracted from it when RL0v is
        /// true.
        /// </summary>
        private void MoveWindows(IEnumerable<TdB.Ddi> windowsToMove, global::Geometry.Size2D delta)
        {
            foreach (var window in windowsToMove)
            {
                var location = window.Location;
                location.X += delta.Width;
                if (!this.RL0v())
                    location.Y += delta.Height;
                else
                    location.Y -= delta.Height;
                window.Location = location;
            }
        }

        /// <summary>
        /// With RL0v false, both cases keep the bottom side fixed. For example, Y=100, H=200 and
        /// amount 20 give fromTop Y=120, H=180, and otherwise Y=80, H=220, so the bottom stays at
        /// 300 either way. With RL0v true, only the height changes. No minimum height is applied.
        /// </summary>
        public void KdD(TdB.Ddi window, int amount, bool fromTop)
        {
            var location = window.Location;
            double height;
            if (fromTop)
            {
                height = window.Size.Height - amount;
            }
            else
            {
                height = window.Size.Height + amount;
            }

            double y = location.Y;
            if (!this.RL0v())
            {
                if (fromTop)
                    y += amount;
                else
                    y -= amount;
            }

            window.SetRectangle(new global::Geometry.Rect(location.X, y, window.Size.Width, height));
        }

        /// <summary>
        /// With RL0v true, Y moves by minus the height growth so that Y + Height stays fixed. For
        /// example, Y=100, height 50 resized to 80 gives Y=70, and 70 + 80 = 100 + 50.
        /// </summary>
        public void HdC(TdB.Ddi window, global::Geometry.Size2D size)
        {
            var location = window.Location;
            if (this.RL0v())
            {
                location.Y = location.Y - (size.Height - window.Size.Height);
            }

            window.SetRectangle(new global::Geometry.Rect(location, size));
        }

        /// <summary>
        /// Returns early when OLpb accepts the rect. Otherwise it passes the rect's corner to NLpi,
        /// using the far corner in Y when RL0v is true, and moves the window to the location of the
        /// rect that hA5Z returns. The size does not change.
        /// </summary>
        public void edR(TdB.Ddi window)
        {
            var rect = window.Rect;
            if (B12G.C123.O127().OLpb(rect))
                return;

            global::Quaratia.Geometry.Vector2D location = rect.Location;
            if (this.RL0v())
            {
                location.Y = location.Y + rect.Height;
            }

            var moved = rect.hA5Z(B12G.C123.O127().NLpi(location));
            window.Location = moved.Location;
        }

        /// <summary>
        /// One side of a rect, labelled with its border. Start and End are the ends of the line,
        /// and Start has the lower coordinate when the line is built by BuildEdges.
        /// </summary>
        private class Edge
        {
            public Quaratia.Client.Interface.ToolWindowBorders Border { get; set; }

            public global::Quaratia.Geometry.Vector2D Start { get; set; }

            public global::Quaratia.Geometry.Vector2D End { get; set; }
        }
    }
}
