/*
 * Manages an ordered list of tool windows and keeps them lined up with each other while they are
 * dragged or resized. A proposed rectangle is split into labelled edges, and each edge is compared
 * with the edges of the other windows and of the client's rectangle. The nearest edge within 8
 * units on each axis is chosen, and the rectangle is moved or stretched onto it. Windows joined
 * along the right and bottom borders can be collected as a chain and shifted by the same amount as
 * the window that moved. When the overridable KCMv returns true, every step that involves top,
 * bottom or Y offsets swaps or negates its vertical handling.
 */
namespace vHC {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Client.Interface;

    public class rHT {
        /// <summary>
        /// Ordered list in which DI3 puts new or raised windows at index 0. Adding does not check
        /// for duplicates, so a window added twice appears twice.
        /// </summary>
        private readonly List<Prototyping.Windows.IToolWindow> windows;
        /// <summary>
        /// Set only in the constructor, always to true, so dIn returns true and attached windows
        /// are always moved after a drag or resize.
        /// </summary>
        private readonly bool moveAttachedWindows;
        /// <summary>
        /// Used by eI7 and KI5, which call RCAD on it and cast the result to EO3.kOV. That
        /// rectangle is added to the snap targets, so it must be assigned before either method is
        /// called.
        /// </summary>
        private Ppf.opO client;

        /// <summary>
        /// Returns false here; an override returning true swaps the top and bottom lines in
        /// SplitEdges and BorderLine, and flips the sign of vertical offsets in yII, SnapRect,
        /// SnapResizedRect, KI5, MoveBy, LIc, RIN and AIS.
        /// </summary>
        public virtual bool KCMv() {
            return false;
        }

        public bool dIn() {
            return this.moveAttachedWindows;
        }

        public Ppf.opO Client {
            get {
                return this.client;
            }
            set {
                this.client = value;
            }
        }

        public rHT() {
            this.windows = new List<Prototyping.Windows.IToolWindow>();
            this.moveAttachedWindows = true;
        }

        /// <summary>
        /// Inserts at the front, ahead of every window already in the list.
        /// </summary>
        public void DI3(Prototyping.Windows.IToolWindow window) {
            this.windows.Insert(0, window);
        }

        /// <summary>
        /// List.Remove takes out only the first match, and does nothing if the window is absent.
        /// </summary>
        public void mI1(Prototyping.Windows.IToolWindow window) {
            this.windows.Remove(window);
        }

        /// <summary>
        /// Iterates over a ToList snapshot, so the list can change while windows are closing
        /// without breaking the loop.
        /// </summary>
        public void VIK() {
            this.windows.ToList().ForEach(win => win.CloseWindow());
        }

        /// <summary>
        /// Removing and then inserting moves the window to index 0. If it was not in the list, this
        /// simply adds it.
        /// </summary>
        public void xIQ(Prototyping.Windows.IToolWindow window) {
            this.mI1(window);
            this.DI3(window);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so later DI3 and mI1 calls show through the
        /// returned sequence.
        /// </summary>
        public IEnumerable<Prototyping.Windows.IToolWindow> oIr() {
            var k = this.windows;
            return k;
        }

        /// <summary>
        /// Yields the four edges in the order left, right, top slot, bottom slot, as filled in by
        /// SplitEdges.
        /// </summary>
        private IEnumerable<Edge> EdgesOf(gxqi.Qxqy rect) {
            this.SplitEdges(rect, out Edge left, out Edge right, out Edge top, out Edge bottom);
            return new Edge[] { left, right, top, bottom };
        }

        /// <summary>
        /// Each Edge keeps its Border label with its coordinates. Vertical edges run from Top to
        /// Bottom at a fixed X, and horizontal edges run from Left to Right at a fixed Y.
        /// </summary>
        private void SplitEdges(gxqi.Qxqy rect, out Edge left, out Edge right, out Edge top, out Edge bottom) {
            left = new Edge {
                Border = ToolWindowBorders.Left,
                Start = new global::Geometry.Vector2D(rect.Left, rect.Top),
                End = new global::Geometry.Vector2D(rect.Left, rect.Bottom)
            };
            right = new Edge {
                Border = ToolWindowBorders.Right,
                Start = new global::Geometry.Vector2D(rect.Right, rect.Top),
                End = new global::Geometry.Vector2D(rect.Right, rect.Bottom)
            };
            top = new Edge {
                Border = ToolWindowBorders.Top,
                Start = new global::Geometry.Vector2D(rect.Left, rect.Top),
                End = new global::Geometry.Vector2D(rect.Right, rect.Top)
            };
            var edge = new Edge {
                Border = ToolWindowBorders.Bottom,
                Start = new global::Geometry.Vector2D(rect.Left, rect.Bottom),
                End = new global::Geometry.Vector2D(rect.Right, rect.Bottom)
            };
            // When KCMv is true, the out parameters swap but the labels travel with their lines.
            // The top slot then holds the Bottom-labelled line at rect.Bottom, and the bottom slot
            // holds the Top-labelled line at rect.Top.
            if (KCMv()) {
                var swap = top;
                top = edge;
                edge = swap;
            }
            bottom = edge;
        }

        /// <summary>
        /// Returns the window's Location, moved down by its height when KCMv is true. For example,
        /// a location of (10,20) with height 30 gives (10,50). AIS applies the same shift.
        /// </summary>
        public global::Geometry.Vector2D yII(Prototyping.Windows.IToolWindow window) {
            return window.Location + (KCMv() ? new global::Geometry.Vector2D(0.0, window.Size.Height) : global::Geometry.Vector2D.Zero);
        }

        /// <summary>
        /// Produces the edges lazily, four per rectangle. The snap methods call ToList on the
        /// result, so it is enumerated only once per search.
        /// </summary>
        private IEnumerable<Edge> AllEdges(IEnumerable<gxqi.Qxqy> rects) {
            foreach (var rect in rects) {
                foreach (var edge in this.EdgesOf(rect)) {
                    yield return edge;
                }
            }
        }

        /// <summary>
        /// Returns the nearest edge of the same orientation, together with its distance, or null
        /// when none qualifies. OrderBy is stable, so on equal distances the edge that came first
        /// in the input wins.
        /// </summary>
        private Nullable<ValueTypes.ValuePair<Edge, double>> FindClosestEdge(Edge toCheck, IEnumerable<Edge> edges) {
            // For a vertical edge, distance is the X gap and must be strictly below 8: a gap of 5
            // qualifies, 8 does not. The four tests accept any Y spans that overlap or touch,
            // including ones where one contains the other or the endpoints meet exactly.
            if (toCheck.Border == ToolWindowBorders.Left || toCheck.Border == ToolWindowBorders.Right)
                return edges
                    .Where(edge => edge.Border == ToolWindowBorders.Left || edge.Border == ToolWindowBorders.Right)
                    .Select(edge => new { edge, distance = Math.Abs(toCheck.Start.X - edge.Start.X) })
                    .Where(candidate => candidate.distance < 8.0
                        && ((toCheck.Start.Y <= candidate.edge.Start.Y && toCheck.End.Y >= candidate.edge.End.Y)
                            || (candidate.edge.Start.Y <= toCheck.Start.Y && candidate.edge.End.Y >= toCheck.End.Y)
                            || (toCheck.Start.Y <= candidate.edge.Start.Y && toCheck.End.Y >= candidate.edge.Start.Y)
                            || (toCheck.Start.Y <= candidate.edge.End.Y && toCheck.End.Y >= candidate.edge.End.Y)))
                    .OrderBy(candidate => candidate.distance)
                    .Select(candidate => new Nullable<ValueTypes.ValuePair<Edge, double>>(new ValueTypes.ValuePair<Edge, double>(candidate.edge, candidate.distance)))
                    .FirstOrDefault();

            // Same search for horizontal edges, with the Y gap as the distance and the X spans
            // checked for overlap.
            return edges
                .Where(edge => edge.Border == ToolWindowBorders.Top || edge.Border == ToolWindowBorders.Bottom)
                .Select(edge => new { edge, distance = Math.Abs(toCheck.Start.Y - edge.Start.Y) })
                .Where(candidate => candidate.distance < 8.0
                    && ((toCheck.Start.X <= candidate.edge.Start.X && toCheck.End.X >= candidate.edge.End.X)
                        || (candidate.edge.Start.X <= toCheck.Start.X && candidate.edge.End.X >= toCheck.End.X)
                        || (toCheck.Start.X <= candidate.edge.Start.X && toCheck.End.X >= candidate.edge.Start.X)
                        || (toCheck.Start.X <= candidate.edge.End.X && toCheck.End.X >= candidate.edge.End.X)))
                .OrderBy(candidate => candidate.distance)
                .Select(candidate => new Nullable<ValueTypes.ValuePair<Edge, double>>(new ValueTypes.ValuePair<Edge, double>(candidate.edge, candidate.distance)))
                .FirstOrDefault();
        }

        /// <summary>
        /// Looks for a left or right snap target. The borders mask chooses which sides are tried.
        /// On a miss it returns null with border None and distance int.MinValue.
        /// </summary>
        private Edge FindHorizontalSnap(gxqi.Qxqy rect, IEnumerable<gxqi.Qxqy> others, ToolWindowBorders borders, out double distance, out ToolWindowBorders border) {
            // Pushing each side out by 8 moves where the 8-unit window falls. A left line at
            // rect.Left − 8 compares at distance 0. As a result, only lines strictly between
            // rect.Left − 16 and rect.Left catch the left side, and only lines between rect.Right
            // and rect.Right + 16 catch the right side.
            var inflated = new gxqi.Qxqy(rect.X - 8.0, rect.Y - 8.0, rect.Width + 16.0, rect.Height + 16.0);
            this.SplitEdges(inflated, out var dropRect, out var dropRect2, out var dropRect3, out var dropRect4);
            var l = this.AllEdges(others).ToList<Edge>();
            Nullable<ValueTypes.ValuePair<Edge, double>> leftMatch = null;
            // When the Left flag is clear, leftMatch stays null and only the right side can win.
            if ((borders & ToolWindowBorders.Left) > ToolWindowBorders.None)
                leftMatch = this.FindClosestEdge(dropRect, l);

            var closestLeft = leftMatch.HasValue ? new { edge = leftMatch.Value.First, distance = leftMatch.Value.Second } : null;
            Nullable<ValueTypes.ValuePair<Edge, double>> rightMatch = null;
            if ((borders & ToolWindowBorders.Right) > ToolWindowBorders.None)
                rightMatch = this.FindClosestEdge(dropRect2, l);

            var closestRight = rightMatch.HasValue ? new { edge = rightMatch.Value.First, distance = rightMatch.Value.Second } : null;
            // Both sides missed, so there is no horizontal snap.
            if (closestLeft == null && closestRight == null) {
                distance = int.MinValue;
                border = ToolWindowBorders.None;
                return null;
            }

            if (closestLeft == null) {
                distance = closestRight.distance;
                border = ToolWindowBorders.Right;
                return closestRight.edge;
            }

            // Left wins only when it is strictly closer. On a tie, the right match is returned.
            if (closestRight == null || closestLeft.distance < closestRight.distance) {
                distance = closestLeft.distance;
                border = ToolWindowBorders.Left;
                return closestLeft.edge;
            }

            distance = closestRight.distance;
            border = ToolWindowBorders.Right;
            return closestRight.edge;
        }

        /// <summary>
        /// Vertical counterpart of FindHorizontalSnap. Under KCMv the top slot it tests is the
        /// inflated line at rect.Bottom, but a match is still reported as Top, and SnapRect and
        /// SnapResizedRect read it that way.
        /// </summary>
        private Edge FindVerticalSnap(gxqi.Qxqy rect, IEnumerable<gxqi.Qxqy> others, ToolWindowBorders borders, out double distance, out ToolWindowBorders border) {
            var inflated = new gxqi.Qxqy(rect.X - 8.0, rect.Y - 8.0, rect.Width + 16.0, rect.Height + 16.0);
            this.SplitEdges(inflated, out var dropRect, out var dropRect2, out var dropRect3, out var dropRect4);
            var l = this.AllEdges(others).ToList<Edge>();
            Nullable<ValueTypes.ValuePair<Edge, double>> topMatch = null;
            if ((borders & ToolWindowBorders.Top) > ToolWindowBorders.None)
                topMatch = this.FindClosestEdge(dropRect3, l);

            var closestTop = topMatch.HasValue ? new { edge = topMatch.Value.First, distance = topMatch.Value.Second } : null;
            Nullable<ValueTypes.ValuePair<Edge, double>> bottomMatch = null;
            if ((borders & ToolWindowBorders.Bottom) > ToolWindowBorders.None)
                bottomMatch = this.FindClosestEdge(dropRect4, l);

            var closestBottom = bottomMatch.HasValue ? new { edge = bottomMatch.Value.First, distance = bottomMatch.Value.Second } : null;
            if (closestTop == null && closestBottom == null) {
                distance = int.MinValue;
                border = ToolWindowBorders.None;
                return null;
            }

            if (closestTop == null) {
                distance = closestBottom.distance;
                border = ToolWindowBorders.Bottom;
                return closestBottom.edge;
            }

            if (closestBottom == null || closestTop.distance < closestBottom.distance) {
                distance = closestTop.distance;
                border = ToolWindowBorders.Top;
                return closestTop.edge;
            }

            distance = closestBottom.distance;
            border = ToolWindowBorders.Bottom;
            return closestBottom.edge;
        }

        /// <summary>
        /// Moves a rectangle without resizing it, using every side, and keeps its size. Each axis
        /// is snapped independently, and the distance outputs are ignored.
        /// </summary>
        private gxqi.Qxqy SnapRect(gxqi.Qxqy rect, IEnumerable<gxqi.Qxqy> others) {
            var horizontal = this.FindHorizontalSnap(rect, others, ToolWindowBorders.All, out _, out ToolWindowBorders horizontalBorder);
            var vertical = this.FindVerticalSnap(rect, others, ToolWindowBorders.All, out _, out ToolWindowBorders verticalBorder);
            var winRect = rect;
            if (horizontal != null) {
                if (horizontalBorder == ToolWindowBorders.Left) {
                    winRect.X = horizontal.Start.X;
                } else {
                    // Shifts X so that the right side lands on the line. For example, X=100 and
                    // width 50 give a right side of 150; a line at 160 adds 10, making X 110.
                    winRect.X += horizontal.Start.X - rect.Right;
                }
            }

            if (vertical != null) {
                // Without KCMv, a Top match sets Y to the line and a Bottom match shifts Y so
                // rect.Bottom meets it. Under KCMv the two cases swap, matching the swapped slots
                // from SplitEdges.
                if (!KCMv()) {
                    if (verticalBorder == ToolWindowBorders.Top) {
                        winRect.Y = vertical.Start.Y;
                    } else {
                        winRect.Y += vertical.Start.Y - rect.Bottom;
                    }
                } else if (verticalBorder == ToolWindowBorders.Top) {
                    winRect.Y += vertical.Start.Y - rect.Bottom;
                } else {
                    winRect.Y = vertical.Start.Y;
                }
            }
            return winRect;
        }

        /// <summary>
        /// Hook applied after snapping in eI7. The base version returns the snapped rectangle
        /// unchanged, and whatever it returns becomes the window's new location.
        /// </summary>
        protected virtual gxqi.Qxqy dCMA(Prototyping.Windows.IToolWindow window, global::Geometry.Vector2D origin, global::Geometry.Vector2D location, gxqi.Qxqy rect) {
            return rect;
        }

        /// <summary>
        /// Places a dragged window at location plus offset, snapped to nearby edges. It then shifts
        /// the windows passed in as attached by the same movement when dIn is true.
        /// </summary>
        public void eI7(Prototyping.Windows.IToolWindow window, global::Geometry.Vector2D origin, global::Geometry.Vector2D location, global::Geometry.Vector2D offset, IEnumerable<Prototyping.Windows.IToolWindow> attached) {
            Jr9.brh<Prototyping.Windows.IToolWindow> attachedWindows = new Jr9.brh<Prototyping.Windows.IToolWindow>(attached);
            // Snap targets are all listed windows except the dragged one, those with
            // CanDropAndSnap false, and the attached ones, so the group never snaps to its own
            // members. The client rectangle from RCAD is always added.
            var list = (from win in (IEnumerable<Prototyping.Windows.IToolWindow>)this.windows
                        where win != window && win.CanDropAndSnap && !attachedWindows.Contains(win)
                        select win.Rect).Append(((EO3.kOV)this.Client.RCAD()).Rect);

            var dropWindow = this.SnapRect(new gxqi.Qxqy(location + offset, window.Size), list);
            dropWindow = this.dCMA(window, origin, location, dropWindow);
            // The actual movement is measured after snapping and the hook, so attached windows
            // follow the final position rather than the raw pointer position.
            var vector = dropWindow.Location - window.Location;
            var size = vector.ToSize();
            // MoveBy subtracts Height under KCMv, so negating it here first makes attached windows
            // move by the same vector as the dragged window.
            if (KCMv())
                size.Height = -size.Height;

            window.Location = dropWindow.Location;

            if (dIn()) {
                this.MoveBy(attachedWindows, size);
            }
        }

        /// <summary>
        /// Snaps only the sides named in borders, moving that side onto the found line while the
        /// opposite side stays fixed. Width and height change accordingly.
        /// </summary>
        private gxqi.Qxqy SnapResizedRect(gxqi.Qxqy rect, IEnumerable<gxqi.Qxqy> others, ToolWindowBorders borders) {
            var horizontal = this.FindHorizontalSnap(rect, others, borders, out _, out ToolWindowBorders horizontalBorder);
            var vertical = this.FindVerticalSnap(rect, others, borders, out _, out ToolWindowBorders verticalBorder);
            var snapped = rect;
            if (horizontal != null) {
                if (horizontalBorder == ToolWindowBorders.Left) {
                    var deltaX = horizontal.Start.X - rect.X;
                    // Keeps the right side fixed. For example, X=100, width 50 and a line at 90
                    // give X 90 and width 60.
                    snapped.X += deltaX;
                    snapped.Width -= deltaX;
                } else {
                    // Keeps X fixed. For example, X=100 and a line at 160 give width 60.
                    snapped.Width = horizontal.Start.X - rect.X;
                }
            }

            if (vertical != null) {
                // Under KCMv a Top match sets Height so that Y + Height meets the line, and a
                // Bottom match moves Y while keeping Y + Height fixed. Without KCMv, the roles are
                // the other way round.
                if (!KCMv()) {
                    if (verticalBorder == ToolWindowBorders.Top) {
                        var deltaY = vertical.Start.Y - rect.Y;
                        snapped.Y += deltaY;
                        snapped.Height -= deltaY;
                    } else {
                        snapped.Height = vertical.Start.Y - rect.Y;
                    }
                } else if (verticalBorder == ToolWindowBorders.Top) {
                    snapped.Height = vertical.Start.Y - rect.Y;
                } else {
                    var deltaY = vertical.Start.Y - rect.Y;
                    snapped.Y += deltaY;
                    snapped.Height -= deltaY;
                }
            }
            return snapped;
        }

        /// <summary>
        /// Splits a flag combination into single flags, always in the order Bottom, Top, Left,
        /// Right. CollectAttached handles the sides in that order.
        /// </summary>
        private IEnumerable<ToolWindowBorders> EachBorder(ToolWindowBorders borders) {
            if ((borders & ToolWindowBorders.Bottom) > ToolWindowBorders.None)
                yield return ToolWindowBorders.Bottom;
            if ((borders & ToolWindowBorders.Top) > ToolWindowBorders.None)
                yield return ToolWindowBorders.Top;
            if ((borders & ToolWindowBorders.Left) > ToolWindowBorders.None)
                yield return ToolWindowBorders.Left;
            if ((borders & ToolWindowBorders.Right) > ToolWindowBorders.None)
                yield return ToolWindowBorders.Right;
        }

        /// <summary>
        /// Accepts only a single side. None or any combination throws ArgumentOutOfRangeException.
        /// </summary>
        private ToolWindowBorders Opposite(ToolWindowBorders border) {
            switch (border) {
                case ToolWindowBorders.Right:
                    return ToolWindowBorders.Left;
                case ToolWindowBorders.Left:
                    return ToolWindowBorders.Right;
                case ToolWindowBorders.Bottom:
                    return ToolWindowBorders.Top;
                case ToolWindowBorders.Top:
                    return ToolWindowBorders.Bottom;
                default:
                    throw new ArgumentOutOfRangeException(nameof(border));
            }
        }

        /// <summary>
        /// Returns the two endpoints of one side. Under KCMv, Bottom is the line at rect.Top and
        /// Top is the line at rect.Bottom. Combined or None flags throw.
        /// </summary>
        private ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D> BorderLine(gxqi.Qxqy rect, ToolWindowBorders border) {
            switch (border) {
                case ToolWindowBorders.Right:
                    return new ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D>(new global::Geometry.Vector2D(rect.Right, rect.Top), new global::Geometry.Vector2D(rect.Right, rect.Bottom));
                case ToolWindowBorders.Left:
                    return new ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D>(new global::Geometry.Vector2D(rect.Left, rect.Top), new global::Geometry.Vector2D(rect.Left, rect.Bottom));
                case ToolWindowBorders.Bottom:
                    if (!KCMv())
                        return new ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D>(new global::Geometry.Vector2D(rect.Left, rect.Bottom), new global::Geometry.Vector2D(rect.Right, rect.Bottom));
                    return new ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D>(new global::Geometry.Vector2D(rect.Left, rect.Top), new global::Geometry.Vector2D(rect.Right, rect.Top));
                case ToolWindowBorders.Top:
                    if (!KCMv())
                        return new ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D>(new global::Geometry.Vector2D(rect.Left, rect.Top), new global::Geometry.Vector2D(rect.Right, rect.Top));
                    return new ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D>(new global::Geometry.Vector2D(rect.Left, rect.Bottom), new global::Geometry.Vector2D(rect.Right, rect.Bottom));
                default:
                    throw new Exception("wtf?");
            }
        }

        /// <summary>
        /// Clips the two segments' bounding boxes to their common box and returns its width, or its
        /// height when the width is exactly 0. Disjoint segments give a negative value.
        /// </summary>
        private double Overlap(ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D> first, ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D> second) {
            var firstMin = new global::Geometry.Vector2D(Math.Min(first.First.X, first.Second.X), Math.Min(first.First.Y, first.Second.Y));
            var firstMax = new global::Geometry.Vector2D(Math.Max(first.First.X, first.Second.X), Math.Max(first.First.Y, first.Second.Y));
            var secondMin = new global::Geometry.Vector2D(Math.Min(second.First.X, second.Second.X), Math.Min(second.First.Y, second.Second.Y));
            var secondMax = new global::Geometry.Vector2D(Math.Max(second.First.X, second.Second.X), Math.Max(second.First.Y, second.Second.Y));
            var start = new global::Geometry.Vector2D(Math.Max(firstMin.X, secondMin.X), Math.Max(firstMin.Y, secondMin.Y));
            var end = new global::Geometry.Vector2D(Math.Min(firstMax.X, secondMax.X), Math.Min(firstMax.Y, secondMax.Y));
            double width = end.X - start.X;
            double height = end.Y - start.Y;
            // Vertical lines at the same X have zero width, so their shared length is the height.
            // For example, Y spans 0–10 and 8–30 give 2. Horizontal lines at the same Y keep their
            // width, so spans 0–10 and 5–20 give 5.
            if (width == 0.0) {
                return height;
            }
            return width;
        }

        /// <summary>
        /// True when the window's opposite side lies exactly on rect's given side with no
        /// tolerance, and the two lines share a positive length. Windows meeting only at a corner
        /// give an overlap of 0 and are not attached.
        /// </summary>
        private bool IsAttached(Prototyping.Windows.IToolWindow window, gxqi.Qxqy rect, ToolWindowBorders border) {
            var windowRect = window.Rect;
            // For border Right, the window's Left line is compared with rect's Right line. For
            // example, both at x=200 with overlapping Y spans count as attached.
            var windowLine = this.BorderLine(windowRect, this.Opposite(border));
            var rectLine = this.BorderLine(rect, border);
            if (border == ToolWindowBorders.Top || border == ToolWindowBorders.Bottom) {
                if (windowLine.First.Y != rectLine.Second.Y) {
                    return false;
                }
            } else if (windowLine.First.X != rectLine.Second.X) {
                return false;
            }
            return this.Overlap(windowLine, rectLine) > 0.0;
        }

        /// <summary>
        /// Depth-first walk. Windows touching rect on the requested sides and not yet in
        /// alreadyFound are added. Then, from each one, only its Right and Bottom neighbours are
        /// followed, so the chain spreads right and down. Because of the set check, every window is
        /// visited at most once.
        /// </summary>
        private void CollectAttached(gxqi.Qxqy winRect, ToolWindowBorders borders, Jr9.brh<Prototyping.Windows.IToolWindow> alreadyFound) {
            foreach (var border in this.EachBorder(borders)) {
                var list = this.windows.Where((Prototyping.Windows.IToolWindow w) => {
                    return this.IsAttached(w, winRect, border) && !alreadyFound.Contains(w);
                }).ToList<Prototyping.Windows.IToolWindow>();
                if (list.Count > 0) {
                    alreadyFound.Add(list);
                    foreach (var win in list) {
                        this.CollectAttached(win.Rect, ToolWindowBorders.Right | ToolWindowBorders.Bottom, alreadyFound);
                    }
                }
            }
        }

        /// <summary>
        /// Collects every window chained to the given window through the requested borders,
        /// excluding the window itself.
        /// </summary>
        public Jr9.brh<Prototyping.Windows.IToolWindow> MI2(Prototyping.Windows.IToolWindow window, ToolWindowBorders borders) {
            var result = new Jr9.brh<Prototyping.Windows.IToolWindow>();
            // Adding the window first stops the walk from reaching it through a loop. Removing it
            // afterwards leaves only the other windows in the result.
            result.Add(window);
            this.CollectAttached(window.Rect, borders, result);
            result.Remove(window);
            return result;
        }

        /// <summary>
        /// Shortcut that follows the right and bottom sides only.
        /// </summary>
        public Jr9.brh<Prototyping.Windows.IToolWindow> LIf(Prototyping.Windows.IToolWindow window) {
            return this.MI2(window, ToolWindowBorders.Right | ToolWindowBorders.Bottom);
        }

        /// <summary>
        /// Resizes the window by dragging the sides in borders by delta, then snaps those sides.
        /// Windows in horizontalWindows are shifted by the change in the right side, and windows in
        /// verticalWindows by the change in the vertical side.
        /// </summary>
        public void KI5(Prototyping.Windows.IToolWindow window, gxqi.Qxqy rect, ToolWindowBorders borders, global::Geometry.Vector2D delta, IEnumerable<Prototyping.Windows.IToolWindow> verticalWindows, IEnumerable<Prototyping.Windows.IToolWindow> horizontalWindows) {

            var resized = rect;
            if ((borders & ToolWindowBorders.Left) > ToolWindowBorders.None) {
                // Casting to int truncates toward zero, so 3.7 becomes 3 and −3.7 becomes −3. If
                // both Left and Right are set, the width assignment for Right below overwrites
                // this one.
                resized.X = rect.Left + (int)delta.X;
                resized.Width = rect.Width - (int)delta.X;
            }

            if ((borders & ToolWindowBorders.Right) > ToolWindowBorders.None) {
                resized.Width = rect.Width + (int)delta.X;
            }

            // Under KCMv, a Top drag changes only the height, and a Bottom drag moves Y by delta
            // while shrinking the height by the same amount.
            if (KCMv()) {
                if ((borders & ToolWindowBorders.Top) > ToolWindowBorders.None) {
                    resized.Height = rect.Height - (int)delta.Y;
                }

                if ((borders & ToolWindowBorders.Bottom) > ToolWindowBorders.None) {
                    resized.Height = rect.Height - (int)delta.Y;
                    resized.Y = rect.Y + (int)delta.Y;
                }
            } else {
                if ((borders & ToolWindowBorders.Top) > ToolWindowBorders.None) {
                    resized.Y = rect.Top + (int)delta.Y;
                    resized.Height = rect.Height - (int)delta.Y;
                }

                if ((borders & ToolWindowBorders.Bottom) > ToolWindowBorders.None) {
                    resized.Height = rect.Height + (int)delta.Y;
                }
            }

            // Applied after the sides move, so a window is never narrower than 100 or shorter than
            // 50. For example, a width of 60 becomes 100.
            resized.Width = Math.Max(100.0, resized.Width);
            resized.Height = Math.Max(50.0, resized.Height);
            Jr9.brh<Prototyping.Windows.IToolWindow> attachedWindows = new Jr9.brh<Prototyping.Windows.IToolWindow>(verticalWindows.Concat<Prototyping.Windows.IToolWindow>(horizontalWindows));
            // Unlike eI7, targets here are not filtered by CanDropAndSnap. They are built from
            // Location and Size, excluding the resized window and both attached lists.
            var list = from win in (IEnumerable<Prototyping.Windows.IToolWindow>)this.windows
                       where win != window && !attachedWindows.Contains(win)
                       select new gxqi.Qxqy(win.Location, win.Size);

            list = list.Append(((EO3.kOV)this.Client.RCAD()).Rect);
            var snapped = this.SnapResizedRect(resized, list, borders);
            var current = window.Rect;
            global::Quaratia.SizeD size;
            // Width measures how far the right side moved. Height measures how far the bottom
            // moved, or, under KCMv, the Top change with its sign inverted. MoveBy inverts that
            // sign again, so vertical windows move by the change in Top.
            if (KCMv()) {
                size = new global::Quaratia.SizeD(snapped.Right - current.Right, current.Top - snapped.Top);
            } else {
                size = new global::Quaratia.SizeD(snapped.Right - current.Right, snapped.Bottom - current.Bottom);
            }

            window.SetRectangle(snapped);
            if (dIn()) {
                this.MoveBy(horizontalWindows, new global::Quaratia.SizeD(size.Width, 0.0));
                this.MoveBy(verticalWindows, new global::Quaratia.SizeD(0.0, size.Height));
            }
        }

        /// <summary>
        /// Adds Width to X. Height is added to Y, or subtracted under KCMv, so callers pass offsets
        /// in the upward-positive sense in that mode.
        /// </summary>
        private void MoveBy(IEnumerable<Prototyping.Windows.IToolWindow> windowsToMove, global::Quaratia.SizeD offset) {
            foreach (var win in windowsToMove) {
                var location = win.Location;
                location.X += offset.Width;
                if (this.KCMv()) {
                    location.Y -= offset.Height;
                } else {
                    location.Y += offset.Height;
                }
                win.Location = location;
            }
        }

        /// <summary>
        /// Changes the height by amount with no minimum applied. Without KCMv, Y moves the other
        /// way so the bottom stays fixed: Y=100, height 200 and shrink 50 give Y 150 and height
        /// 150, with the bottom still at 300. Under KCMv, Y stays the same.
        /// </summary>
        public void LIc(Prototyping.Windows.IToolWindow window, int amount, bool shrink) {
            var location = window.Location;
            double height;
            if (shrink) {
                height = window.Size.Height - amount;
            } else {
                height = window.Size.Height + amount;
            }
            var top = location.Y;
            if (!KCMv()) {
                if (shrink) {
                    top += amount;
                } else {
                    top -= amount;
                }
            }
            window.SetRectangle(new gxqi.Qxqy(location.X, top, window.Size.Width, height));
        }

        /// <summary>
        /// Applies a new size. Without KCMv, Location stays fixed. Under KCMv, Y drops by the
        /// height gained, so height 100 to 150 lowers Y by 50.
        /// </summary>
        public void RIN(Prototyping.Windows.IToolWindow window, global::Quaratia.SizeD size) {
            var location = window.Location;
            if (KCMv()) {
                location.Y -= size.Height - window.Size.Height;
            }
            window.SetRectangle(new gxqi.Qxqy(location, size));
        }

        /// <summary>
        /// Leaves the window alone when KCl0 accepts its rectangle. Otherwise it passes the point
        /// that yII would give to XClW, and takes the location of rect.UWMd applied to that result.
        /// </summary>
        public void AIS(Prototyping.Windows.IToolWindow window) {
            var rect = window.Rect;
            if (AppRuntime.AppHost.Services.KCl0(rect)) {
                return;
            }

            var location = rect.Location;
            if (KCMv()) {
                location.Y += rect.Height;
            }
            window.Location = rect.UWMd(AppRuntime.AppHost.Services.XClW(location)).Location;
        }

        /// <summary>
        /// Reference type, so the snap methods can return null when no edge is found. Border
        /// records which side of its rectangle the line came from.
        /// </summary>
        private class Edge {
            public ToolWindowBorders Border { get; set; }

            public global::Geometry.Vector2D Start { get; set; }

            public global::Geometry.Vector2D End { get; set; }
        }
    }
}
