/*
 * Works out how far a selection moves for a one-step nudge and what rectangle a resize-handle drag
 * produces. MGvA handles each direction test separately. It picks a target edge from the grid or a
 * flat 10-unit step, pulls it back to a nearer print-guide boundary, then to a nearer guide line
 * found by xGvs, and returns the offset with a minimum size. CGvx starts from the selection's
 * bounds and the current widget's rotated handle, optionally keeps the aspect ratio, then moves
 * the handle's edges to the point. AGv6 clears jOj1 when its sender becomes hidden.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using DrxM;
using irxv;

#pragma warning disable CS1591

namespace sQP {
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Returns an offset rather than new bounds, and each direction test sets only its own
        /// axis. A direction passing one vertical and one horizontal test gets both X and Y, and
        /// didSnap reports whether a guide line won in any branch.
        /// </summary>
        public srxh MGvA(prxs bounds, Direction direction, out bool didSnap)
        {
            // Guide lists are fetched with false for the top and bottom branches and true for the
            // left and right ones.
            BGc.IGt<int> horizontalGuides = IGvY(false);
            BGc.IGt<int> verticalGuides = IGvY(true);
            didSnap = false;
            srxh delta = srxh.BcjK;
            // Print guide spacing per axis: the height applies to vertical moves and the width to
            // horizontal ones.
            double printGuideHeight = sGCp();
            double printGuideWidth = eGCV();

            // This branch pushes the bottom edge down. With SnapToGrid the edge goes to the
            // nearest grid multiple, so Bottom 37 with grid height 10 gives 40; otherwise it moves
            // a flat 10 units.
            if (l50.i5Q.kqlw(direction))
            {
                double bottom;
                if (SnapToGrid)
                {
                    bottom = global::MathUtilities.MathExtensions.Round(bounds.Bottom / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                }
                else
                {
                    bottom = bounds.Bottom + 10.0;
                }
                // Rounding can land on or above the current edge, so one grid step is added to
                // keep the target strictly below it. Bottom 40 rounds to 40 and becomes 50; Bottom
                // 32 rounds to 30 and becomes 40.
                if (bottom <= bounds.Bottom)
                {
                    bottom += GridSize.Height;
                }
                // A page boundary lying between the edge and the target wins, so a nudge stops at
                // the next print guide instead of crossing it. Ceiling puts that boundary at or
                // below the current edge.
                if (ShowPrintGuides)
                {
                    double printGuide = global::MathUtilities.MathExtensions.Ceiling(bounds.Bottom / printGuideHeight) * printGuideHeight;
                    if (printGuide < bottom)
                    {
                        bottom = printGuide;
                    }
                }
                if (SnapToGuides)
                {
                    // This mode string makes xGvs return the first guide strictly past the edge.
                    // If there is none it returns 1000000, whose large distance normally keeps the
                    // guide from winning.
                    int guide = xGvs(new List<int>(horizontalGuides), bounds.Bottom, fraD.xraI.qESJ(189430));
                    // A guide at the same distance as the grid or print target wins, since the
                    // comparison is >=.
                    if (Math.Abs(bottom - bounds.Bottom) >= Math.Abs(guide - bounds.Bottom))
                    {
                        didSnap = true;
                        bottom = guide;
                    }
                }
                // An offset of 0.5 or less is topped up by one grid step. Bottom 39.8 rounds to
                // 40, giving 0.2 and then 10.2. An edge sitting exactly on a print guide gives 0
                // and then a full grid height.
                delta.Y = bottom - bounds.Bottom;
                if (delta.Y <= 0.5)
                {
                    delta.Y += GridSize.Height;
                }
            }

            // Mirrors the bottom case for moving the top edge up. It uses Floor instead of
            // Ceiling, targets must lie strictly above the edge, and the offset must end below
            // -0.5.
            if (l50.i5Q.TqlP(direction))
            {
                double top;
                if (SnapToGrid)
                {
                    top = global::MathUtilities.MathExtensions.Round(bounds.Top / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                }
                else
                {
                    top = bounds.Top - 10.0;
                }
                if (top >= bounds.Top)
                {
                    top -= GridSize.Height;
                }
                if (ShowPrintGuides)
                {
                    double printGuide = global::MathUtilities.MathExtensions.Floor(bounds.Top / printGuideHeight) * printGuideHeight;
                    if (printGuide > top)
                    {
                        top = printGuide;
                    }
                }
                if (SnapToGuides)
                {
                    // This mode string makes xGvs return the largest guide strictly above the
                    // edge, which is the nearest one upward, or -1000000 when there is none.
                    int guide = xGvs(new List<int>(horizontalGuides), bounds.Top, fraD.xraI.qESJ(189446));
                    if (Math.Abs(top - bounds.Top) >= Math.Abs(guide - bounds.Top))
                    {
                        didSnap = true;
                        top = guide;
                    }
                }
                delta.Y = top - bounds.Top;
                if (delta.Y >= -0.5)
                {
                    delta.Y -= GridSize.Height;
                }
            }

            // Same as the top case on the X axis, using the vertical guide list and the print
            // guide width.
            if (l50.i5Q.NqlZ(direction))
            {
                double left;
                if (SnapToGrid)
                {
                    left = global::MathUtilities.MathExtensions.Round(bounds.Left / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                }
                else
                {
                    left = bounds.Left - 10.0;
                }
                if (left >= bounds.Left)
                {
                    left -= GridSize.Width;
                }
                if (ShowPrintGuides)
                {
                    double printGuide = global::MathUtilities.MathExtensions.Floor(bounds.Left / printGuideWidth) * printGuideWidth;
                    if (printGuide > left)
                    {
                        left = printGuide;
                    }
                }
                if (SnapToGuides)
                {
                    int guide = xGvs(new List<int>(verticalGuides), bounds.Left, fraD.xraI.qESJ(189446));
                    if (Math.Abs(left - bounds.Left) >= Math.Abs(guide - bounds.Left))
                    {
                        didSnap = true;
                        left = guide;
                    }
                }
                delta.X = left - bounds.Left;
                if (delta.X >= -0.5)
                {
                    delta.X -= GridSize.Width;
                }
            }

            // Same as the bottom case on the X axis, moving the right edge.
            if (l50.i5Q.lqlW(direction))
            {
                double right;
                if (SnapToGrid)
                {
                    right = global::MathUtilities.MathExtensions.Round(bounds.Right / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                }
                else
                {
                    right = bounds.Right + 10.0;
                }
                if (right <= bounds.Right)
                {
                    right += GridSize.Width;
                }
                if (ShowPrintGuides)
                {
                    double printGuide = global::MathUtilities.MathExtensions.Ceiling(bounds.Right / printGuideWidth) * printGuideWidth;
                    if (printGuide < right)
                    {
                        right = printGuide;
                    }
                }
                if (SnapToGuides)
                {
                    int guide = xGvs(new List<int>(verticalGuides), bounds.Right, fraD.xraI.qESJ(189430));
                    if (Math.Abs(right - bounds.Right) >= Math.Abs(guide - bounds.Right))
                    {
                        didSnap = true;
                        right = guide;
                    }
                }
                delta.X = right - bounds.Right;
                if (delta.X <= 0.5)
                {
                    delta.X += GridSize.Width;
                }
            }

            return delta;
        }

        /// <summary>
        /// Casts sender directly, so the handler throws if it is raised by anything other than
        /// nWe.TWr.
        /// </summary>
        private void AGv6(object sender, EventArgs e)
        {
            if (!((nWe.TWr)sender).Visible)
            {
                jOj1 = null;
            }
        }

        /// <summary>
        /// Sorts a copy of values and walks upward, keeping previous, the last value below
        /// position, and bestDistance to it. With the first mode string it returns the first value
        /// strictly greater than position. With the second it returns the last value strictly
        /// below. With any other string it returns the nearer neighbour, preferring previous on a
        /// tie. Values 10, 20, 30 at position 22 give 30, 20 and 20.
        /// </summary>
        private int xGvs(IEnumerable<int> values, double position, string mode)
        {
            List<int> sorted = new List<int>(values);
            sorted.Sort();
            // Starting previous at -1000000 means an empty list, or one with nothing below
            // position, yields that sentinel. The large starting bestDistance lets the first value
            // at or past position win in nearest mode.
            double bestDistance = 1e+06;
            int previous = -1000000;
            foreach (int current in sorted)
            {
                if (current >= position)
                {
                    if (mode == fraD.xraI.qESJ(189430))
                    {
                        if (current > position)
                        {
                            return current;
                        }
                        previous = current;
                        bestDistance = Math.Abs(position - previous);
                        continue;
                    }
                    if (mode == fraD.xraI.qESJ(189446))
                    {
                        return previous;
                    }
                    return Math.Abs(position - current) < bestDistance ? current : previous;
                }
                previous = current;
                bestDistance = Math.Abs(position - previous);
            }
            // Reached only when no value stopped the walk. In the first mode previous is always at
            // or below position here, so 1000000 is returned. Other modes return the largest value
            // below position, or -1000000 for an empty list.
            if (mode == fraD.xraI.qESJ(189430) && previous <= position)
            {
                return 1000000;
            }
            return previous;
        }

        /// <summary>
        /// Returns the bounds the selection would take if the active handle were dragged to point.
        /// It returns r9L.u9t.iglZ when the drag would invert the box on an axis the widget does
        /// not allow to collapse.
        /// </summary>
        private prxs CGvx(srxh point)
        {
            prxs bounds = Selection.YgnU();
            double aspectRatio = bounds.Height / bounds.Width;
            VBe.pBr.a82 widget = (VBe.pBr.a82)WG8S();
            // The handle is rotated by the widget's rotation before the side tests below decide
            // which edges of bounds it moves.
            Position handle = l50.i5Q.Rotate(l50.i5Q.PqRM(widget.Position), widget.Rotation);
            bool collapsedHorizontally = false;

            // Only corner handles are constrained, and only when HasShift reports true. The point
            // moves along one axis so that height equals width times the ratio, following the
            // larger proportion. For bounds 0,0,100,50 (ratio 0.5), a handle moving the right and
            // bottom edges, and point (80,60): 60 exceeds 80 times 0.5, so X becomes 60 / 0.5 and
            // the point is (120,60).
            if (Dix.KeyExtensions.HasShift(B7o.O78.jq5V().TFR2())
                && (handle == Position.TopLeft || handle == Position.TopRight || handle == Position.BottomRight || handle == Position.BottomLeft))
            {
                double width = l50.i5Q.wqR9(handle) ? point.X - bounds.X : bounds.Right - point.X;
                double height = l50.i5Q.VqRU(handle) ? point.Y - bounds.Y : bounds.Bottom - point.Y;
                if (width * aspectRatio > height)
                {
                    double y = l50.i5Q.VqRU(handle) ? bounds.Y + width * aspectRatio : bounds.Bottom - width * aspectRatio;
                    point = new srxh(point.X, y);
                }
                else if (height > width * aspectRatio)
                {
                    double x = l50.i5Q.wqR9(handle) ? bounds.X + height / aspectRatio : bounds.Right - height / aspectRatio;
                    point = new srxh(x, point.Y);
                }
            }

            // Handles moving the right edge keep Left fixed. Dragging to or past Left fails,
            // unless Vertical holds for MF8J, in which case the width collapses to zero at Left.
            // YqRL is the mirror case that keeps Right fixed.
            if (l50.i5Q.wqR9(handle))
            {
                if (point.X <= bounds.Left)
                {
                    if (!l50.i5Q.Vertical(widget.MF8J()))
                    {
                        return r9L.u9t.iglZ;
                    }
                    collapsedHorizontally = true;
                    bounds = new prxs(bounds.Left, bounds.Y, 0.0, bounds.Height);
                }
                else
                {
                    bounds = new prxs(bounds.X, bounds.Y, point.X - bounds.X, bounds.Height);
                }
            }
            else if (l50.i5Q.YqRL(handle))
            {
                if (point.X >= bounds.Right)
                {
                    if (!l50.i5Q.Vertical(widget.MF8J()))
                    {
                        return r9L.u9t.iglZ;
                    }
                    collapsedHorizontally = true;
                    bounds = new prxs(bounds.Right, bounds.Y, 0.0, bounds.Height);
                }
                else
                {
                    bounds = new prxs(point.X, bounds.Y, bounds.Right - point.X, bounds.Height);
                }
            }

            // These tests build on the bounds already changed above, so a corner handle alters
            // both axes. Collapsing the height is refused when the width has already collapsed, so
            // the result never becomes zero on both axes.
            if (l50.i5Q.VqRU(handle))
            {
                if (point.Y <= bounds.Top)
                {
                    if (collapsedHorizontally || !l50.i5Q.Horizontal(widget.MF8J()))
                    {
                        return r9L.u9t.iglZ;
                    }
                    return new prxs(bounds.X, bounds.Y, bounds.Width, 0.0);
                }
                return new prxs(bounds.X, bounds.Y, bounds.Width, point.Y - bounds.Y);
            }

            if (l50.i5Q.JqRo(handle))
            {
                if (point.Y >= bounds.Bottom)
                {
                    if (collapsedHorizontally || !l50.i5Q.Horizontal(widget.MF8J()))
                    {
                        return r9L.u9t.iglZ;
                    }
                    return new prxs(bounds.X, bounds.Bottom, bounds.Width, 0.0);
                }
                return new prxs(bounds.X, point.Y, bounds.Width, bounds.Bottom - point.Y);
            }

            // Reached for handles that move no vertical edge, so only the horizontal change
            // applies.
            return bounds;
        }
    }
}
