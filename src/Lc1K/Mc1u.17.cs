/*
 * Computes movement offsets and resized bounds for a selection, snapping to the grid, page edges
 * and guides. ocqI takes the current bounds and a direction and builds an offset vector, one axis
 * per direction check, picking the nearest stop among grid lines, a fixed step, page borders and
 * guides. FindGuide serves ocqI by scanning a sorted copy of the guide positions in one of three
 * modes. GetResizedBounds turns a dragged handle point into new bounds, optionally keeping the
 * aspect ratio, and collapses or rejects sizes that would cross the opposite edge.
 * OnVisibleChanged clears ScY1 once the sending popup is hidden.
 */
namespace Lc1K
{
    using System;
    using System.Collections.Generic;

    public partial class Mc1u : WUWq.GridDefinition
    {
        /// <summary>
        /// Return the offset that moves the bounds to the next stop in the given direction.
        /// </summary>
        /// <param name="snappedToGuide">True if the stop is a guide.</param>
        /// <returns></returns>
        public global::Quaratia.Geometry.Vector2D ocqI(global::Geometry.Rect bounds, Quaratia.Platform.Direction dir, out bool snappedToGuide)
        {
            // Horizontal guides hold Y positions, so they feed the up and down branches, while
            // vertical guides feed the left and right branches.
            var horizontalGuides = ccMD(false);
            var verticalGuides = ccMD(true);
            snappedToGuide = false;

            var p = global::Quaratia.Geometry.Vector2D.Zero;
            double pageHeight = VcTv();
            double pageWidth = pcTQ();

            // The four direction checks are independent ifs, so a direction matching more than one
            // of them gets both an X and a Y offset.
            if (global::Quaratia.Platform.PlatformEnumExtensions.q1Re(dir))
            {   // bottom moves down
                double bottom;
                if (SnapToGrid)
                {
                    // Rounding may land on or above the current edge; for example, with a grid of
                    // 10, a bottom of 23 rounds to 20, and the next check lifts it to 30, giving
                    // an offset of 7.
                    bottom = global::Utilities.Numerics.NumericExtensions.Round(bounds.Bottom / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                }
                else
                {
                    bottom = bounds.Bottom + 10d;
                }
                // This also covers an edge already on a grid line: a bottom of 30 rounds to 30 and
                // becomes 40, so the move is never zero.
                if (bottom <= bounds.Bottom)
                {
                    bottom += GridSize.Height;
                }
                if (ShowPrintGuides)
                {
                    // If the bottom already sits on a page border, pageBottom equals
                    // bounds.Bottom, the offset becomes zero, and the 0.5 check below adds one
                    // grid step instead.
                    double pageBottom = global::Utilities.Numerics.NumericExtensions.Ceiling(bounds.Bottom / pageHeight) * pageHeight;
                    if (pageBottom < bottom)
                    {
                        bottom = pageBottom;
                    }
                }
                if (SnapToGuides)
                {
                    // The mode passed here makes FindGuide return the first guide strictly below
                    // the edge, or 1000000 when there is none, which is too far away to win the
                    // comparison.
                    int guide = FindGuide(new List<int>(horizontalGuides), bounds.Bottom, lLQ0.ELQe.ULf1(195580));
                    // A guide wins when it is no farther away than the grid, step or page stop, so
                    // ties go to the guide and set snappedToGuide.
                    if (Math.Abs(bottom - bounds.Bottom) >= Math.Abs(guide - bounds.Bottom))
                    {
                        snappedToGuide = true;
                        bottom = guide;
                    }
                }
                p.Y = bottom - bounds.Bottom;
                // Offsets of half a unit or less count as no movement and are pushed out a full
                // grid step, so each call moves at least a tiny amount.
                if (p.Y <= 0.5)
                {
                    p.Y += GridSize.Height;
                }
            }

            if (global::Quaratia.Platform.PlatformEnumExtensions.o1Rv(dir))
            {   // top moves up
                double top;
                if (SnapToGrid)
                {
                    // Mirror of the bottom case: a top of 27 with a grid of 10 rounds to 30, which
                    // is not above the edge, so it drops to 20 for an offset of -7.
                    top = global::Utilities.Numerics.NumericExtensions.Round(bounds.Top / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                }
                else
                {
                    top = bounds.Top - 10d;
                }
                if (top >= bounds.Top)
                {
                    top -= GridSize.Height;
                }
                if (ShowPrintGuides)
                {
                    // Floor gives the page border at or above the top, so a top already on a
                    // border yields zero here and falls through to the grid-step fallback.
                    double pageTop = global::Utilities.Numerics.NumericExtensions.Floor(bounds.Top / pageHeight) * pageHeight;
                    if (pageTop > top)
                    {
                        top = pageTop;
                    }
                }
                if (SnapToGuides)
                {
                    // In this mode FindGuide returns the last guide below the edge value, or
                    // -1000000 when none precedes it, which never beats the nearer stop.
                    int guide = FindGuide(new List<int>(horizontalGuides), bounds.Top, lLQ0.ELQe.ULf1(195596));
                    if (Math.Abs(top - bounds.Top) >= Math.Abs(guide - bounds.Top))
                    {
                        snappedToGuide = true;
                        top = guide;
                    }
                }
                p.Y = top - bounds.Top;
                // The sign is reversed because upward moves are negative: offsets of -0.5 or more
                // are treated as no movement.
                if (p.Y >= -0.5)
                {
                    p.Y -= GridSize.Height;
                }
            }

            if (global::Quaratia.Platform.PlatformEnumExtensions.n1Rf(dir))
            {   // left moves left
                double left;
                if (SnapToGrid)
                {
                    // Same logic as the top case, using GridSize.Width and page width, with
                    // vertical guides supplying X positions.
                    left = global::Utilities.Numerics.NumericExtensions.Round(bounds.Left / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                }
                else
                {
                    left = bounds.Left - 10d;
                }
                if (left >= bounds.Left)
                {
                    left -= GridSize.Width;
                }
                if (ShowPrintGuides)
                {
                    double pageLeft = global::Utilities.Numerics.NumericExtensions.Floor(bounds.Left / pageWidth) * pageWidth;
                    if (pageLeft > left)
                    {
                        left = pageLeft;
                    }
                }
                if (SnapToGuides)
                {
                    int guide = FindGuide(new List<int>(verticalGuides), bounds.Left, lLQ0.ELQe.ULf1(195596));
                    if (Math.Abs(left - bounds.Left) >= Math.Abs(guide - bounds.Left))
                    {
                        snappedToGuide = true;
                        left = guide;
                    }
                }
                p.X = left - bounds.Left;
                if (p.X >= -0.5)
                {
                    p.X -= GridSize.Width;
                }
            }

            if (global::Quaratia.Platform.PlatformEnumExtensions.q1Rn(dir))
            {   // right moves right
                double right;
                if (SnapToGrid)
                {
                    // Same logic as the bottom case, along X with GridSize.Width.
                    right = global::Utilities.Numerics.NumericExtensions.Round(bounds.Right / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                }
                else
                {
                    right = bounds.Right + 10d;
                }
                if (right <= bounds.Right)
                {
                    right += GridSize.Width;
                }
                if (ShowPrintGuides)
                {
                    double pageRight = global::Utilities.Numerics.NumericExtensions.Ceiling(bounds.Right / pageWidth) * pageWidth;
                    if (pageRight < right)
                    {
                        right = pageRight;
                    }
                }
                if (SnapToGuides)
                {
                    // Uses the same mode as the bottom branch, so only guides strictly to the
                    // right of the edge qualify.
                    int guide = FindGuide(new List<int>(verticalGuides), bounds.Right, lLQ0.ELQe.ULf1(195580));
                    if (Math.Abs(right - bounds.Right) >= Math.Abs(guide - bounds.Right))
                    {
                        snappedToGuide = true;
                        right = guide;
                    }
                }
                p.X = right - bounds.Right;
                if (p.X <= 0.5)
                {
                    p.X += GridSize.Width;
                }
            }

            return p;
        }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            // Only hiding clears ScY1; becoming visible leaves it untouched, and the sender must
            // be a JU8a.Popup or the cast throws.
            if (!((JU8a.Popup)sender).Visible)
            {
                ScY1 = null;
            }
        }

        private int FindGuide(IEnumerable<int> list, double currValue, string mode)
        {
            // Sorting a copy lets every mode stop at the first guide at or beyond currValue while
            // near still holds the previous one.
            List<int> sortedGuides = new List<int>(list); sortedGuides.Sort();

            // Start values act as sentinels: with no earlier guide, near stays -1000000 and
            // shortest stays 1e+06.
            double shortest = 1e+06;
            int near = -1000000;

            foreach (var val in sortedGuides)
            {
                // Guides below currValue only update near and shortest; the decision is made at
                // the first guide at or past currValue.
                if (val >= currValue)
                {
                    if (mode == lLQ0.ELQe.ULf1(195580))
                    {   // next guide after the value
                        if (val > currValue)
                        {
                            return val; /* for sorted guides */
                        }
                        // A guide exactly at currValue is remembered but skipped, so the scan
                        // continues to the next strictly larger guide.
                        near = val; shortest = Math.Abs(currValue - near);
                        continue;
                    }
                    if (mode == lLQ0.ELQe.ULf1(195596))
                    {   // last guide before the value
                        return near; /* for sorted guides */
                    }
                    // closest guide on either side
                    return Math.Abs(currValue - val) < shortest ? val : near;
                }
                near = val; shortest = Math.Abs(currValue - near);
            }
            // Reached when no guide lies strictly past the value; 1000000 keeps the caller's
            // distance check from choosing a guide behind the edge.
            if (mode == lLQ0.ELQe.ULf1(195580) /* Closest on Right or Bottom */ && near <= currValue)
            {
                return 1000000;
            }
            return near;
        }

        private global::Geometry.Rect GetResizedBounds(global::Quaratia.Geometry.Vector2D point)
        {
            var newBounds = global::eIpl.DiagramObjectExtensions.OutlineBounds(Selection);
            // The ratio is height over width; for example, a 100 by 50 selection gives 0.5.
            double aspectRatio = newBounds.Height / newBounds.Width;

            var shape = (Mcac.YcaN.bVGD)dcjU();
            // The handle position is rotated by the shape's rotation, so the edge tests below work
            // on the rotated handle rather than the stored one.
            Quaratia.Platform.Position handle = global::Quaratia.Platform.PlatformEnumExtensions.Rotate(global::Quaratia.Platform.PlatformEnumExtensions.m160(shape.Position), shape.Rotation);
            bool widthCollapsed = false;

            if (global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(B12G.C123.O127().UL2D())
                && (handle == Quaratia.Platform.Position.TopLeft || handle == Quaratia.Platform.Position.TopRight
                    || handle == Quaratia.Platform.Position.BottomRight || handle == Quaratia.Platform.Position.BottomLeft))
            {   // Keep the aspect ratio while a corner is dragged.
                // Sizes are measured from the edge opposite the handle, which stays fixed during
                // the drag.
                double newWidth = global::Quaratia.Platform.PlatformEnumExtensions.M163(handle) ? point.X - newBounds.X : newBounds.Right - point.X;
                double newHeight = global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle) ? point.Y - newBounds.Y : newBounds.Bottom - point.Y;
                // The shorter dimension is stretched to match the ratio; dragging the 100 by 50
                // example to width 120 and height 40 gives 120 times 0.5 = 60 > 40, so point.Y
                // moves 60 from the fixed edge.
                if (newWidth * aspectRatio > newHeight)
                {
                    point = new global::Quaratia.Geometry.Vector2D(point.X, global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle)
                        ? newBounds.Y + newWidth * aspectRatio
                        : newBounds.Bottom - newWidth * aspectRatio);
                }
                else if (newHeight > newWidth * aspectRatio)
                {
                    point = new global::Quaratia.Geometry.Vector2D(global::Quaratia.Platform.PlatformEnumExtensions.M163(handle)
                        ? newBounds.X + newHeight / aspectRatio
                        : newBounds.Right - newHeight / aspectRatio, point.Y);
                }
            }

            if (global::Quaratia.Platform.PlatformEnumExtensions.M163(handle))
            {   // Set the right edge to the cursor location.
                // Dragging the right edge to or past the left edge is rejected with
                // wyy6.eyyR.cy1n, unless the shape's KLkQ() value is Vertical, in which case the
                // width collapses to zero at the left edge.
                if (point.X <= newBounds.Left)
                {
                    if (!global::Quaratia.Platform.PlatformEnumExtensions.Vertical(shape.KLkQ()))
                    {
                        return wyy6.eyyR.cy1n;
                    }
                    widthCollapsed = true;
                    newBounds = new global::Geometry.Rect(newBounds.Left, newBounds.Y, 0d, newBounds.Height);
                }
                else
                {
                    newBounds = new global::Geometry.Rect(newBounds.X, newBounds.Y, point.X - newBounds.X, newBounds.Height);
                }
            }
            else if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(handle))
            {   // Set the left edge to the cursor location.
                // Same crossing rule for the left edge, collapsing to zero width at the right
                // edge.
                if (point.X >= newBounds.Right)
                {
                    if (!global::Quaratia.Platform.PlatformEnumExtensions.Vertical(shape.KLkQ()))
                    {
                        return wyy6.eyyR.cy1n;
                    }
                    widthCollapsed = true;
                    newBounds = new global::Geometry.Rect(newBounds.Right, newBounds.Y, 0d, newBounds.Height);
                }
                else
                {
                    newBounds = new global::Geometry.Rect(point.X, newBounds.Y, newBounds.Right - point.X, newBounds.Height);
                }
            }

            // The vertical branches return directly, so a handle that moves a top or bottom edge
            // never reaches the final return, which only applies to handles that move just a side
            // edge.
            if (global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle))
            {   // Set the bottom edge to the cursor location.
                if (point.Y <= newBounds.Top)
                {
                    // If the width has already collapsed, a height collapse would leave a point,
                    // so that case is rejected as well.
                    if (widthCollapsed || !global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(shape.KLkQ()))
                    {
                        return wyy6.eyyR.cy1n;
                    }
                    return new global::Geometry.Rect(newBounds.X, newBounds.Y, newBounds.Width, 0d);
                }
                return new global::Geometry.Rect(newBounds.X, newBounds.Y, newBounds.Width, point.Y - newBounds.Y);
            }

            if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(handle))
            {   // Set the top edge to the cursor location.
                if (point.Y >= newBounds.Bottom)
                {
                    if (widthCollapsed || !global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(shape.KLkQ()))
                    {
                        return wyy6.eyyR.cy1n;
                    }
                    // A collapsed top keeps the bottom edge fixed by placing the zero-height
                    // rectangle at newBounds.Bottom.
                    return new global::Geometry.Rect(newBounds.X, newBounds.Bottom, newBounds.Width, 0d);
                }
                return new global::Geometry.Rect(newBounds.X, point.Y, newBounds.Width, newBounds.Bottom - point.Y);
            }

            return newBounds;
        }
    }
}
