/*
 * Keeps an ordered list of windows and provides edge snapping and attachment for moving and
 * resizing them. Each rectangle is turned into four labelled Edge segments. FindClosestEdge
 * matches one segment against the others within 8 units, FindHorizontalSnap and FindVerticalSnap
 * pick the nearer side, and SnapPosition or SnapSize apply the match. xsL (move) and OsM (resize)
 * gather target rectangles from the other windows plus the Client's rectangle, snap, update the
 * window and then shift its attached windows by the same change. Attached windows are found by
 * FsW, which follows exact edge contact recursively. The virtual hFv6 inverts the vertical sense
 * throughout, and Client must be set before xsL or OsM run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DrxM;
using xrnm;
using doC;
using s2d;
using irxv;
using FHt;
using kHp;
using BGc;
using Kdn;
using MNA;
using Quaratia.Client.Interface;

namespace eNh
{
    public class WNk
    {
        /// <summary>
        /// One side of a rectangle as a segment between two points, labelled with the side it
        /// stands for. CreateEdges puts Start at the Top or Left end and End at the other.
        /// </summary>
        private class Edge
        {
            private Quaratia.Client.Interface.ToolWindowBorders border;
            private irxv.srxh start;
            private irxv.srxh end;
            public Quaratia.Client.Interface.ToolWindowBorders Border
            {
                get
                {
                    return border;
                }
                set
                {
                    border = value;
                }
            }
            public irxv.srxh Start
            {
                get
                {
                    return start;
                }
                set
                {
                    start = value;
                }
            }
            public irxv.srxh End
            {
                get
                {
                    return end;
                }
                set
                {
                    end = value;
                }
            }
        }

        /// <summary>
        /// The front of the list is the most recently added or raised window, because zsJ and usk
        /// insert at index 0. It is the pool for snap targets and attachment searches.
        /// </summary>
        private readonly List<vNg> windows;
        /// <summary>
        /// Read only through Msp. It is initialised to true and not reassigned here, so attached
        /// windows are moved after every move or resize.
        /// </summary>
        private readonly bool moveAttachedWindows = true;
        /// <summary>
        /// xsL and OsM cast CF3A's result to o23 and add its Rect as a snap target, so this must be
        /// set before either runs.
        /// </summary>
        private doC.coO client;
        /// <summary>
        /// When an override returns true, the vertical sense is inverted. Top and Bottom labels are
        /// swapped against the rectangle's Top and Bottom coordinates in CreateEdges, GetBorderLine
        /// and the snap and resize maths, and MoveWindows subtracts vertical offsets instead of
        /// adding them.
        /// </summary>
        public virtual bool hFv6()
        {
            return false;
        }
        public bool Msp()
        {
            return moveAttachedWindows;
        }
        public doC.coO Client
        {
            get
            {
                return client;
            }
            set
            {
                client = value;
            }
        }
        public WNk()
        {
            windows = new List<vNg>();
        }
        /// <summary>
        /// Inserts at the front with no duplicate check. Adding the same window twice leaves two
        /// entries, and Is4 removes only the first.
        /// </summary>
        public void zsJ(vNg window)
        {
            windows.Insert(0, window);
        }
        /// <summary>
        /// List.Remove does nothing when the window isn't present.
        /// </summary>
        public void Is4(vNg window)
        {
            windows.Remove(window);
        }
        /// <summary>
        /// Calls CloseWindow on each entry of the list c2ed builds from windows, rather than
        /// iterating the field itself.
        /// </summary>
        public void Esd()
        {
            FHt.jHD.c2ed<vNg>(windows).ForEach(delegate (vNg win)
            {
                win.CloseWindow();
            });
        }
        /// <summary>
        /// Moves the window to the front of the list. A window that isn't registered yet is simply
        /// added, because the Remove step is a no-op for it.
        /// </summary>
        public void usk(vNg window)
        {
            Is4(window);
            zsJ(window);
        }
        /// <summary>
        /// Returns the live list, not a snapshot, with the front-most window first.
        /// </summary>
        public IEnumerable<vNg> Bsb()
        {
            return windows;
        }
        /// <summary>
        /// The order is left, right, top, bottom, matching CreateEdges' out parameters.
        /// </summary>
        private IEnumerable<Edge> GetEdges(DrxM.prxs rect)
        {
            Edge left;
            Edge right;
            Edge top;
            Edge bottom;
            CreateEdges(rect, out left, out right, out top, out bottom);
            return new Edge[]
            {
                left,
                right,
                top,
                bottom
            };
        }
        /// <summary>
        /// Left and right run from Top to Bottom at a fixed X, and top and bottom run from Left to
        /// Right at a fixed Y. In hFv6 mode the segment at rect.Bottom is labelled Top and the one
        /// at rect.Top is labelled Bottom, which SnapPosition and SnapSize account for when they
        /// apply a match.
        /// </summary>
        private void CreateEdges(DrxM.prxs rect, out Edge left, out Edge right, out Edge top, out Edge bottom)
        {
            left = new Edge();
            left.Border = Quaratia.Client.Interface.ToolWindowBorders.Left;
            left.Start = new irxv.srxh(rect.Left, rect.Top);
            left.End = new irxv.srxh(rect.Left, rect.Bottom);
            right = new Edge();
            right.Border = Quaratia.Client.Interface.ToolWindowBorders.Right;
            right.Start = new irxv.srxh(rect.Right, rect.Top);
            right.End = new irxv.srxh(rect.Right, rect.Bottom);
            if (hFv6())
            {
                top = new Edge();
                top.Border = Quaratia.Client.Interface.ToolWindowBorders.Bottom;
                top.Start = new irxv.srxh(rect.Left, rect.Bottom);
                top.End = new irxv.srxh(rect.Right, rect.Bottom);
                bottom = new Edge();
                bottom.Border = Quaratia.Client.Interface.ToolWindowBorders.Top;
                bottom.Start = new irxv.srxh(rect.Left, rect.Top);
                bottom.End = new irxv.srxh(rect.Right, rect.Top);
                return;
            }
            top = new Edge();
            top.Border = Quaratia.Client.Interface.ToolWindowBorders.Top;
            top.Start = new irxv.srxh(rect.Left, rect.Top);
            top.End = new irxv.srxh(rect.Right, rect.Top);
            bottom = new Edge();
            bottom.Border = Quaratia.Client.Interface.ToolWindowBorders.Bottom;
            bottom.Start = new irxv.srxh(rect.Left, rect.Bottom);
            bottom.End = new irxv.srxh(rect.Right, rect.Bottom);
        }
        /// <summary>
        /// Without hFv6 it returns Location plus BcjK. In hFv6 mode it shifts Location by the
        /// window height in Y: Location (10, 100) with height 300 gives (10, 400).
        /// </summary>
        public irxv.srxh Ass(vNg window)
        {
            return window.Location + (hFv6() ? new irxv.srxh(0.0, window.Size.Height) : irxv.srxh.BcjK);
        }
        /// <summary>
        /// Lazily yields four edges per rectangle, in rectangle order.
        /// </summary>
        private IEnumerable<Edge> GetAllEdges(IEnumerable<DrxM.prxs> rects)
        {
            foreach (DrxM.prxs rect in rects)
            {
                foreach (Edge edge in GetEdges(rect))
                {
                    yield return edge;
                }
            }
        }

        /// <summary>
        /// True when the two closed intervals share at least one point: one contains the other, or
        /// either end of the second lies inside the first. Touching ends count: [0,10] and [10,20]
        /// give true through the third test. Each interval is given start first.
        /// </summary>
        private static bool Overlaps(double start, double end, double otherStart, double otherEnd)
        {
            return (start <= otherStart && end >= otherEnd)
                || (otherStart <= start && otherEnd >= end)
                || (start <= otherStart && end >= otherStart)
                || (start <= otherEnd && end >= otherEnd);
        }

        /// <summary>
        /// Only edges on the same axis are compared. A Left or Right edge is checked against every
        /// Left and Right edge, so it can line up with an edge of either kind. A Top or Bottom edge
        /// is checked against Top and Bottom edges. Distance is the gap across the axis, and a
        /// candidate must be under 8 and have a span that overlaps toCheck's span. Survivors are
        /// ordered by distance and passed to Q2eO, and callers treat a null result as no match.
        /// Example: toCheck at X=92 spanning Y 0..100 and a Right edge at X=97 spanning Y 50..200
        /// give distance 5, so it is kept.
        /// </summary>
        private ValueTypes.ValuePair<Edge, double>? FindClosestEdge(Edge toCheck, IEnumerable<Edge> edges)
        {
            if (toCheck.Border == Quaratia.Client.Interface.ToolWindowBorders.Left || toCheck.Border == Quaratia.Client.Interface.ToolWindowBorders.Right)
            {
                IEnumerable<Edge> verticalEdges = FHt.jHD.G2Em<Edge>(edges, (Edge edge) => edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Right || edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Left);
                IEnumerable<bk<Edge, double>> verticalCandidates = FHt.jHD.G2Em<bk<Edge, double>>(
                    FHt.jHD.Select<Edge, bk<Edge, double>>(verticalEdges, (Edge edge) => new bk<Edge, double>(edge, Math.Abs(toCheck.Start.X - edge.Start.X))),
                    (bk<Edge, double> candidate) => candidate.distance < 8.0 && Overlaps(toCheck.Start.Y, toCheck.End.Y, candidate.edge.Start.Y, candidate.edge.End.Y));
                WGo.OGa<bk<Edge, double>> sortedVertical = FHt.jHD.u2Et<bk<Edge, double>, double>(verticalCandidates, (bk<Edge, double> candidate) => candidate.distance);
                return FHt.jHD.Q2eO<ValueTypes.ValuePair<Edge, double>?>(FHt.jHD.Select<bk<Edge, double>, ValueTypes.ValuePair<Edge, double>?>((IEnumerable<bk<Edge, double>>)sortedVertical, (bk<Edge, double> candidate) => new ValueTypes.ValuePair<Edge, double>(candidate.edge, candidate.distance)));
            }
            IEnumerable<Edge> horizontalEdges = FHt.jHD.G2Em<Edge>(edges, (Edge edge) => edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Top || edge.Border == Quaratia.Client.Interface.ToolWindowBorders.Bottom);
            IEnumerable<bk<Edge, double>> horizontalCandidates = FHt.jHD.G2Em<bk<Edge, double>>(
                FHt.jHD.Select<Edge, bk<Edge, double>>(horizontalEdges, (Edge edge) => new bk<Edge, double>(edge, Math.Abs(toCheck.Start.Y - edge.Start.Y))),
                (bk<Edge, double> candidate) => candidate.distance < 8.0 && Overlaps(toCheck.Start.X, toCheck.End.X, candidate.edge.Start.X, candidate.edge.End.X));
            WGo.OGa<bk<Edge, double>> sortedHorizontal = FHt.jHD.u2Et<bk<Edge, double>, double>(horizontalCandidates, (bk<Edge, double> candidate) => candidate.distance);
            return FHt.jHD.Q2eO<ValueTypes.ValuePair<Edge, double>?>(FHt.jHD.Select<bk<Edge, double>, ValueTypes.ValuePair<Edge, double>?>((IEnumerable<bk<Edge, double>>)sortedHorizontal, (bk<Edge, double> candidate) => new ValueTypes.ValuePair<Edge, double>(candidate.edge, candidate.distance)));
        }
        /// <summary>
        /// Tests the rectangle grown by 8 on every side, so its side edges sit 8 outside the real
        /// ones and their spans reach 8 past the top and bottom. Only sides whose flag is in
        /// borders are tried. With no match, distance is int.MinValue as a double and snappedBorder
        /// is None. With one match, that side wins. With both, the smaller distance wins and a tie
        /// goes to Right, for example left 3 and right 3 give Right.
        /// </summary>
        private Edge FindHorizontalSnap(DrxM.prxs rect, IEnumerable<DrxM.prxs> rects, Quaratia.Client.Interface.ToolWindowBorders borders, out double distance, out Quaratia.Client.Interface.ToolWindowBorders snappedBorder)
        {
            // Adding 16 to width and height keeps the grown rectangle centred, with 8 on each
            // side.
            DrxM.prxs inflated = new DrxM.prxs(rect.X - 8.0, rect.Y - 8.0, rect.Width + 16.0, rect.Height + 16.0);
            Edge left;
            Edge right;
            Edge top;
            Edge bottom;
            this.CreateEdges(inflated, out left, out right, out top, out bottom);
            List<Edge> edges = FHt.jHD.c2ed<Edge>(this.GetAllEdges(rects));
            ValueTypes.ValuePair<Edge, double>? leftMatch = default(ValueTypes.ValuePair<Edge, double>?);
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Left) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                leftMatch = this.FindClosestEdge(left, edges);
            }
            // A side that wasn't tried or had no match becomes null here, which is what the
            // comparisons below test.
            bk<Edge, double> leftSnap = (leftMatch != null) ? new bk<Edge, double>(leftMatch.Value.First, leftMatch.Value.Second) : null;
            ValueTypes.ValuePair<Edge, double>? rightMatch = default(ValueTypes.ValuePair<Edge, double>?);
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Right) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                rightMatch = this.FindClosestEdge(right, edges);
            }
            bk<Edge, double> rightSnap = (rightMatch != null) ? new bk<Edge, double>(rightMatch.Value.First, rightMatch.Value.Second) : null;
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
            if (rightSnap != null && leftSnap.distance >= rightSnap.distance)
            {
                distance = rightSnap.distance;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Right;
                return rightSnap.edge;
            }
            distance = leftSnap.distance;
            snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Left;
            return leftSnap.edge;
        }
        /// <summary>
        /// Same selection as FindHorizontalSnap over the top and bottom edges of the grown
        /// rectangle, with a tie going to Bottom. In hFv6 mode the edge labelled Top lies at the
        /// grown rectangle's Bottom coordinate.
        /// </summary>
        private Edge FindVerticalSnap(DrxM.prxs rect, IEnumerable<DrxM.prxs> rects, Quaratia.Client.Interface.ToolWindowBorders borders, out double distance, out Quaratia.Client.Interface.ToolWindowBorders snappedBorder)
        {
            DrxM.prxs inflated = new DrxM.prxs(rect.X - 8.0, rect.Y - 8.0, rect.Width + 16.0, rect.Height + 16.0);
            Edge left;
            Edge right;
            Edge top;
            Edge bottom;
            this.CreateEdges(inflated, out left, out right, out top, out bottom);
            List<Edge> edges = FHt.jHD.c2ed<Edge>(this.GetAllEdges(rects));
            ValueTypes.ValuePair<Edge, double>? topMatch = default(ValueTypes.ValuePair<Edge, double>?);
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                topMatch = this.FindClosestEdge(top, edges);
            }
            bk<Edge, double> topSnap = (topMatch != null) ? new bk<Edge, double>(topMatch.Value.First, topMatch.Value.Second) : null;
            ValueTypes.ValuePair<Edge, double>? bottomMatch = default(ValueTypes.ValuePair<Edge, double>?);
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                bottomMatch = this.FindClosestEdge(bottom, edges);
            }
            bk<Edge, double> bottomSnap = (bottomMatch != null) ? new bk<Edge, double>(bottomMatch.Value.First, bottomMatch.Value.Second) : null;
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
            if (bottomSnap != null && topSnap.distance >= bottomSnap.distance)
            {
                distance = bottomSnap.distance;
                snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Bottom;
                return bottomSnap.edge;
            }
            distance = topSnap.distance;
            snappedBorder = Quaratia.Client.Interface.ToolWindowBorders.Top;
            return topSnap.edge;
        }
        /// <summary>
        /// Moves rect without resizing it. A Left match puts X on the matched edge, and a Right
        /// match shifts X so the right side lands on it. Example: X=100 with the right side at 150
        /// and a Right match at 155 gives X = 100 + 155 - 150 = 105. Vertical matches work the same
        /// way, with the Top and Bottom cases swapped in hFv6 mode to follow CreateEdges' labels.
        /// </summary>
        private DrxM.prxs SnapPosition(DrxM.prxs rect, IEnumerable<DrxM.prxs> rects)
        {
            double horizontalDistance;
            Quaratia.Client.Interface.ToolWindowBorders horizontalBorder;
            Edge horizontalEdge = this.FindHorizontalSnap(rect, rects, Quaratia.Client.Interface.ToolWindowBorders.All, out horizontalDistance, out horizontalBorder);
            double verticalDistance;
            Quaratia.Client.Interface.ToolWindowBorders verticalBorder;
            Edge verticalEdge = this.FindVerticalSnap(rect, rects, Quaratia.Client.Interface.ToolWindowBorders.All, out verticalDistance, out verticalBorder);
            DrxM.prxs result = rect;
            if (horizontalEdge != null)
            {
                if (horizontalBorder == Quaratia.Client.Interface.ToolWindowBorders.Left)
                {
                    result.X = horizontalEdge.Start.X;
                }
                else
                {
                    result.X = result.X + horizontalEdge.Start.X - rect.Right;
                }
            }
            if (verticalEdge != null)
            {
                if (!this.hFv6())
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
        /// Hook that xsL calls with the snapped rectangle. The base returns it unchanged, and
        /// whatever an override returns becomes the window's new location.
        /// </summary>
        protected virtual DrxM.prxs iFvZ(vNg window, irxv.srxh origin, irxv.srxh position, DrxM.prxs rect)
        {
            return rect;
        }
        /// <summary>
        /// Move step of a drag: the proposed rectangle is position plus offset at the window's
        /// current size. Snap targets are the other windows that report CanDropAndSnap and aren't
        /// in attached, plus the Client's rectangle. The window goes to the snapped, hook-adjusted
        /// location, then attached windows are shifted by the same amount.
        /// </summary>
        public void xsL(vNg window, irxv.srxh origin, irxv.srxh position, irxv.srxh offset, IEnumerable<vNg> attached)
        {
            IGt<vNg> attachedWindows = new IGt<vNg>(attached);
            IEnumerable<vNg> candidates = FHt.jHD.G2Em<vNg>(this.windows, (vNg win) => win != window && win.CanDropAndSnap && !attachedWindows.Contains(win));
            IEnumerable<DrxM.prxs> rects = FHt.jHD.h2eS<DrxM.prxs>(FHt.jHD.Select<vNg, DrxM.prxs>(candidates, (vNg win) => win.Rect), new DrxM.prxs[]
            {
                ((o23)this.Client.CF3A()).Rect
            });
            DrxM.prxs snapped = this.SnapPosition(new DrxM.prxs(position + offset, window.Size), rects);
            snapped = this.iFvZ(window, origin, position, snapped);
            // The delta is taken before window.Location is assigned. Computed afterwards it would
            // always be zero and leave attached windows behind.
            irxv.srxh moved = snapped.Location - window.Location;
            xrnm.wrnp delta = moved.qcjG();
            // Height is negated here and MoveWindows subtracts it in hFv6 mode, so the two cancel
            // and attached windows get the same Y change as the window. Example: moved Y = +10
            // gives delta.Height = -10, and MoveWindows does Y -= -10.
            if (this.hFv6())
            {
                delta.Height = -delta.Height;
            }
            window.Location = snapped.Location;
            if (this.Msp())
            {
                this.MoveWindows(attachedWindows, delta);
            }
        }
        /// <summary>
        /// Resize counterpart of SnapPosition: only sides in borders are tried, and a match moves
        /// just that side while the opposite side stays fixed. A Left match at 90 on X=100, width
        /// 200 gives x = -10, so X becomes 90 and width 210. A Right match sets the width to the
        /// edge's X minus the original X.
        /// </summary>
        private DrxM.prxs SnapSize(DrxM.prxs rect, IEnumerable<DrxM.prxs> rects, Quaratia.Client.Interface.ToolWindowBorders borders)
        {
            double horizontalDistance;
            Quaratia.Client.Interface.ToolWindowBorders horizontalBorder;

            Edge horizontalEdge = FindHorizontalSnap(rect, rects, borders, out horizontalDistance, out horizontalBorder);
            double verticalDistance;
            Quaratia.Client.Interface.ToolWindowBorders verticalBorder;

            Edge verticalEdge = FindVerticalSnap(rect, rects, borders, out verticalDistance, out verticalBorder);
            DrxM.prxs result = rect;
            if (horizontalEdge != null)
            {
                if (horizontalBorder == Quaratia.Client.Interface.ToolWindowBorders.Left)
                {
                    double x = horizontalEdge.Start.X - rect.X;
                    result.X += x;
                    result.Width -= x;
                }
                else
                {
                    result.Width = horizontalEdge.Start.X - rect.X;
                }
            }
            if (verticalEdge != null)
            {
                // Without hFv6, a Top match moves Y and shrinks the height by the same amount so
                // the bottom stays fixed, while a Bottom match sets the height from Y. In hFv6
                // mode the cases are swapped, matching CreateEdges' labels.
                if (!hFv6())
                {
                    if (verticalBorder != Quaratia.Client.Interface.ToolWindowBorders.Top)
                    {
                        result.Height = verticalEdge.Start.Y - rect.Y;
                    }
                    else
                    {
                        double y = verticalEdge.Start.Y - rect.Y;
                        result.Y += y;
                        result.Height -= y;
                    }
                }
                else if (verticalBorder == Quaratia.Client.Interface.ToolWindowBorders.Top)
                {
                    result.Height = verticalEdge.Start.Y - rect.Y;
                }
                else
                {
                    double y = verticalEdge.Start.Y - rect.Y;
                    result.Y += y;
                    result.Height -= y;
                }
            }
            return result;
        }
        /// <summary>
        /// Yields each single side flag set in borders, in the order Bottom, Top, Left, Right.
        /// Other bits are ignored.
        /// </summary>
        private IEnumerable<Quaratia.Client.Interface.ToolWindowBorders> SplitBorders(Quaratia.Client.Interface.ToolWindowBorders borders)
        {
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                yield return Quaratia.Client.Interface.ToolWindowBorders.Bottom;
            }
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                yield return Quaratia.Client.Interface.ToolWindowBorders.Top;
            }
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Left) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                yield return Quaratia.Client.Interface.ToolWindowBorders.Left;
            }
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Right) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                yield return Quaratia.Client.Interface.ToolWindowBorders.Right;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for anything but a single side, including None and
        /// combined flags, so callers pass single flags from SplitBorders.
        /// </summary>
        private Quaratia.Client.Interface.ToolWindowBorders OppositeBorder(Quaratia.Client.Interface.ToolWindowBorders border)
        {
            switch (border)
            {
                case Quaratia.Client.Interface.ToolWindowBorders.Right:
                    return Quaratia.Client.Interface.ToolWindowBorders.Left;
                case Quaratia.Client.Interface.ToolWindowBorders.Left:
                    return Quaratia.Client.Interface.ToolWindowBorders.Right;
                case Quaratia.Client.Interface.ToolWindowBorders.Bottom:
                    return Quaratia.Client.Interface.ToolWindowBorders.Top;
                case Quaratia.Client.Interface.ToolWindowBorders.Top:
                    return Quaratia.Client.Interface.ToolWindowBorders.Bottom;
                default:
                    throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(28308));
            }
        }
        /// <summary>
        /// Returns the given side's segment. In hFv6 mode Bottom maps to the rectangle's Top
        /// coordinate and Top to its Bottom, matching CreateEdges, and anything but a single side
        /// throws.
        /// </summary>
        private ValueTypes.ValuePair<irxv.srxh, irxv.srxh> GetBorderLine(DrxM.prxs rect, Quaratia.Client.Interface.ToolWindowBorders border)
        {
            switch (border)
            {
                case Quaratia.Client.Interface.ToolWindowBorders.Right:
                    return new ValueTypes.ValuePair<irxv.srxh, irxv.srxh>(new irxv.srxh(rect.Right, rect.Top), new irxv.srxh(rect.Right, rect.Bottom));
                case Quaratia.Client.Interface.ToolWindowBorders.Left:
                    return new ValueTypes.ValuePair<irxv.srxh, irxv.srxh>(new irxv.srxh(rect.Left, rect.Top), new irxv.srxh(rect.Left, rect.Bottom));
                case Quaratia.Client.Interface.ToolWindowBorders.Bottom:
                    if (!hFv6())
                    {
                        return new ValueTypes.ValuePair<irxv.srxh, irxv.srxh>(new irxv.srxh(rect.Left, rect.Bottom), new irxv.srxh(rect.Right, rect.Bottom));
                    }
                    return new ValueTypes.ValuePair<irxv.srxh, irxv.srxh>(new irxv.srxh(rect.Left, rect.Top), new irxv.srxh(rect.Right, rect.Top));
                case Quaratia.Client.Interface.ToolWindowBorders.Top:
                    if (!hFv6())
                    {
                        return new ValueTypes.ValuePair<irxv.srxh, irxv.srxh>(new irxv.srxh(rect.Left, rect.Top), new irxv.srxh(rect.Right, rect.Top));
                    }
                    return new ValueTypes.ValuePair<irxv.srxh, irxv.srxh>(new irxv.srxh(rect.Left, rect.Bottom), new irxv.srxh(rect.Right, rect.Bottom));
                default:
                    throw new Exception(fraD.xraI.qESJ(28314));
            }
        }
        /// <summary>
        /// Normalises each segment to min and max corners, intersects the boxes and returns the
        /// overlap length along X, or along Y when the X overlap is exactly 0. Two vertical
        /// segments on the same X have zero X overlap, so their Y overlap is returned. A negative
        /// value means the spans are apart. Example: horizontal segments over X 0..100 and 80..200
        /// give 100 - 80 = 20.
        /// </summary>
        private double GetOverlap(ValueTypes.ValuePair<irxv.srxh, irxv.srxh> first, ValueTypes.ValuePair<irxv.srxh, irxv.srxh> second)
        {
            irxv.srxh firstMin = new irxv.srxh(Math.Min(first.First.X, first.Second.X), Math.Min(first.First.Y, first.Second.Y));
            irxv.srxh firstMax = new irxv.srxh(Math.Max(first.First.X, first.Second.X), Math.Max(first.First.Y, first.Second.Y));
            irxv.srxh secondMin = new irxv.srxh(Math.Min(second.First.X, second.Second.X), Math.Min(second.First.Y, second.Second.Y));
            irxv.srxh secondMax = new irxv.srxh(Math.Max(second.First.X, second.Second.X), Math.Max(second.First.Y, second.Second.Y));
            irxv.srxh overlapMin = new irxv.srxh(Math.Max(firstMin.X, secondMin.X), Math.Max(firstMin.Y, secondMin.Y));
            irxv.srxh overlapMax = new irxv.srxh(Math.Min(firstMax.X, secondMax.X), Math.Min(firstMax.Y, secondMax.Y));
            double result = overlapMax.X - overlapMin.X;
            double result2 = overlapMax.Y - overlapMin.Y;
            if (result == 0.0)
            {
                return result2;
            }
            return result;
        }

        /// <summary>
        /// True when the window's opposite side lies on exactly the same line as rect's given side
        /// and the two segments overlap by more than zero. Example: rect's Right at X=300 over Y
        /// 0..100 and the window's Left at X=300 over Y 60..200 overlap by 40, so the result is
        /// true. Any gap, or corners that only touch, give false.
        /// </summary>
        private bool IsAdjacent(vNg window, DrxM.prxs rect, Quaratia.Client.Interface.ToolWindowBorders border)
        {
            DrxM.prxs windowRect = window.Rect;
            ValueTypes.ValuePair<irxv.srxh, irxv.srxh> windowLine = GetBorderLine(windowRect, OppositeBorder(border));
            ValueTypes.ValuePair<irxv.srxh, irxv.srxh> line = GetBorderLine(rect, border);
            if (border == Quaratia.Client.Interface.ToolWindowBorders.Top || border == Quaratia.Client.Interface.ToolWindowBorders.Bottom)
            {
                // Coordinates are compared for exact equality, with none of the 8-unit tolerance
                // used in snapping.
                if (windowLine.First.Y != line.Second.Y)
                {
                    return false;
                }
            }
            else if (windowLine.First.X != line.Second.X)
            {
                return false;
            }
            return this.GetOverlap(windowLine, line) > 0.0;
        }
        /// <summary>
        /// Depth-first search. For each side in borders it finds windows touching winRect on that
        /// side that aren't in alreadyFound and adds them all. It then searches from each of them
        /// along their Right and Bottom sides only. Adding windows before recursing stops them
        /// being revisited and ends the recursion.
        /// </summary>
        private void CollectAttached(DrxM.prxs winRect, Quaratia.Client.Interface.ToolWindowBorders borders, IGt<vNg> alreadyFound)
        {
            foreach (Quaratia.Client.Interface.ToolWindowBorders border in this.SplitBorders(borders))
            {
                List<vNg> list = FHt.jHD.c2ed<vNg>(FHt.jHD.G2Em<vNg>(this.windows, (vNg win) => this.IsAdjacent(win, winRect, border) && !alreadyFound.Contains(win)));
                if (list.Count > 0)
                {
                    alreadyFound.Add((IEnumerable<vNg>)list);
                    foreach (vNg found in list)
                    {
                        this.CollectAttached(found.Rect, Quaratia.Client.Interface.ToolWindowBorders.Right | Quaratia.Client.Interface.ToolWindowBorders.Bottom, alreadyFound);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the windows linked to window through chains of exact edge contact, starting from
        /// the sides in borders. The window is seeded into the set so no chain can collect it, and
        /// it is removed before returning.
        /// </summary>
        public IGt<vNg> FsW(vNg window, Quaratia.Client.Interface.ToolWindowBorders borders)
        {
            IGt<vNg> igt = new IGt<vNg>();
            igt.Add(window);
            IGt<vNg> igt2 = igt;
            this.CollectAttached(window.Rect, borders, igt2);
            igt2.Remove(window);
            return igt2;
        }
        /// <summary>
        /// Shortcut for FsW on the Right and Bottom sides.
        /// </summary>
        public IGt<vNg> Gsw(vNg window)
        {
            return this.FsW(window, Quaratia.Client.Interface.ToolWindowBorders.Right | Quaratia.Client.Interface.ToolWindowBorders.Bottom);
        }
        /// <summary>
        /// Resize step. It applies delta to the dragged sides of rect, enforces a minimum size of
        /// 100 by 50, snaps the moved sides and sets the window's rectangle. It then shifts
        /// horizontalAttached by the width change and verticalAttached by the height change. Delta
        /// components are truncated to int first, so X = 3.7 acts as 3 and -3.7 as -3.
        /// </summary>
        public void OsM(vNg window, DrxM.prxs rect, Quaratia.Client.Interface.ToolWindowBorders borders, irxv.srxh delta, IEnumerable<vNg> verticalAttached, IEnumerable<vNg> horizontalAttached)
        {
            DrxM.prxs prxs = rect;
            // Left moves X by delta and shrinks the width by the same amount, keeping the right
            // side in place. Right only changes the width.
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Left) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                prxs.X = rect.Left + (int)delta.X;
                prxs.Width = rect.Width - (int)delta.X;
            }
            if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Right) > Quaratia.Client.Interface.ToolWindowBorders.None)
            {
                prxs.Width = rect.Width + (int)delta.X;
            }
            if (!this.hFv6())
            {
                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None)
                {
                    prxs.Y = rect.Top + (int)delta.Y;
                    prxs.Height = rect.Height - (int)delta.Y;
                }
                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None)
                {
                    prxs.Height = rect.Height + (int)delta.Y;
                }
            }
            else
            {
                // In hFv6 mode a positive delta.Y shrinks the height for either side, and only
                // Bottom also moves Y.
                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Top) > Quaratia.Client.Interface.ToolWindowBorders.None)
                {
                    prxs.Height = rect.Height - (int)delta.Y;
                }
                if ((borders & Quaratia.Client.Interface.ToolWindowBorders.Bottom) > Quaratia.Client.Interface.ToolWindowBorders.None)
                {
                    prxs.Height = rect.Height - (int)delta.Y;
                    prxs.Y = rect.Y + (int)delta.Y;
                }
            }
            // The minimum size is applied before snapping, so SnapSize can still change the size
            // afterwards.
            prxs.Width = Math.Max(100.0, prxs.Width);
            prxs.Height = Math.Max(50.0, prxs.Height);
            IGt<vNg> attachedWindows = new IGt<vNg>(FHt.jHD.b2e3<vNg>(verticalAttached, horizontalAttached));
            // Unlike xsL, targets aren't filtered by CanDropAndSnap, and each target rectangle is
            // rebuilt from Location and Size.
            IEnumerable<vNg> candidates = FHt.jHD.G2Em<vNg>(this.windows, (vNg win) => win != window && !attachedWindows.Contains(win));
            IEnumerable<DrxM.prxs> enumerable = FHt.jHD.Select<vNg, DrxM.prxs>(candidates, (vNg win) => new DrxM.prxs(win.Location, win.Size));
            enumerable = FHt.jHD.h2eS<DrxM.prxs>(enumerable, new DrxM.prxs[]
            {
                ((o23)this.Client.CF3A()).Rect
            });
            DrxM.prxs prxs2 = this.SnapSize(prxs, enumerable, borders);
            // The change is measured against the window's rectangle before SetRectangle replaces
            // it. Without hFv6 it is how far the right and bottom sides moved. In hFv6 mode the
            // height part is the current Top minus the new Top, which MoveWindows subtracts, so
            // attached windows follow the Top side: Top 200 to 230 gives -30, then Y -= -30.
            DrxM.prxs current = window.Rect;
            xrnm.wrnp wrnp;
            if (!this.hFv6())
            {
                wrnp = new xrnm.wrnp(prxs2.Right - current.Right, prxs2.Bottom - current.Bottom);
            }
            else
            {
                wrnp = new xrnm.wrnp(prxs2.Right - current.Right, current.Top - prxs2.Top);
            }
            window.SetRectangle(prxs2);
            if (this.Msp())
            {
                this.MoveWindows(horizontalAttached, new xrnm.wrnp(wrnp.Width, 0.0));
                this.MoveWindows(verticalAttached, new xrnm.wrnp(0.0, wrnp.Height));
            }
        }
        /// <summary>
        /// Adds offset.Width to X, and adds offset.Height to Y, or subtracts it in hFv6 mode.
        /// </summary>
        private void MoveWindows(IEnumerable<vNg> windowsToMove, xrnm.wrnp offset)
        {
            foreach (vNg win in windowsToMove)
            {
                irxv.srxh location = win.Location;
                location.X += offset.Width;
                if (!this.hFv6())
                {
                    location.Y += offset.Height;
                }
                else
                {
                    location.Y -= offset.Height;
                }
                win.Location = location;
            }
        }
        /// <summary>
        /// Changes the height by amount, down when shrink is true and up otherwise. Without hFv6, Y
        /// moves the other way by the same amount so that Y plus height stays put: Y 100 with
        /// height 300, shrunk by 20, gives Y 120 and height 280, still 400 in total. In hFv6 mode Y
        /// is unchanged.
        /// </summary>
        public void UsH(vNg window, int amount, bool shrink)
        {
            irxv.srxh location = window.Location;
            double height = shrink ? window.Size.Height - amount : window.Size.Height + amount;
            double y = location.Y;
            if (!this.hFv6())
            {
                y = shrink ? y + amount : y - amount;
            }
            window.SetRectangle(new DrxM.prxs(location.X, y, window.Size.Width, height));
        }
        /// <summary>
        /// Sets the size. Without hFv6 the location stays. In hFv6 mode Y drops by the height
        /// growth so that Y plus height stays put: Y 100 with height 300 grown to 350 gives Y 50,
        /// still 400 in total.
        /// </summary>
        public void nsV(vNg window, xrnm.wrnp size)
        {
            irxv.srxh location = window.Location;
            if (this.hFv6())
            {
                location.Y -= size.Height - window.Size.Height;
            }
            window.SetRectangle(new DrxM.prxs(location, size));
        }

        /// <summary>
        /// Leaves the window alone when UF7m accepts its rectangle. Otherwise it passes the
        /// location to YF7N, with the height added to Y in hFv6 mode as in Ass, and takes the
        /// location of the rectangle VcjN returns for that result.
        /// </summary>
        public void GsD(vNg window)
        {
            DrxM.prxs rect = window.Rect;
            if (B7o.O78.jq5V().UF7m(rect))
            {
                return;
            }
            irxv.srxh location = rect.Location;
            if (this.hFv6())
            {
                location.Y += rect.Height;
            }
            window.Location = rect.VcjN(B7o.O78.jq5V().YF7N(location)).Location;
        }
    }
}
