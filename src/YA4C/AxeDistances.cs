/*
 * Extension methods on Rect. One splits the difference between a new and an old rectangle into
 * strips along the edges of a combined bounds and yields them lazily. The other tests whether b
 * fits inside a once a's corners are rounded by a radius: a.WA52(b) must hold first, then b's four
 * points are checked against a circle at each corner of a.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using YA4C;

namespace YA4C
{
    public static class AxeDistances
    {
        /// <summary>
        /// Runs as an iterator, so zAZk and the edge comparisons run only when the result is
        /// enumerated. Edges that are equal yield nothing, so identical rectangles give an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<global::Geometry.Rect> GetChangedAreas(this global::Geometry.Rect newRect, global::Geometry.Rect oldRect)
        {
            var bounds = eAZd.PAZt.zAZk(newRect, oldRect, true);
            // Each strip spans the full width or height of bounds, so when both a horizontal and a
            // vertical edge move, the yielded rectangles overlap at their shared corner.
            if (newRect.Y != oldRect.Y)
            {
                yield return new global::Geometry.Rect(bounds.X, bounds.Y, bounds.Width, Math.Abs(newRect.Y - oldRect.Y));
            }
            if (newRect.Bottom != oldRect.Bottom)
            {
                var height = Math.Abs(newRect.Bottom - oldRect.Bottom);
                // The strip is anchored to bounds.Bottom. If bounds spans Y 0 to 15 and the
                // bottoms differ by 5, the strip covers Y 10 to 15.
                yield return new global::Geometry.Rect(bounds.X, bounds.Bottom - height, bounds.Width, height);
            }
            if (newRect.X != oldRect.X)
            {
                yield return new global::Geometry.Rect(bounds.X, bounds.Y, Math.Abs(newRect.X - oldRect.X), bounds.Height);
            }
            if (newRect.Right != oldRect.Right)
            {
                var width = Math.Abs(newRect.Right - oldRect.Right);
                yield return new global::Geometry.Rect(bounds.Right - width, bounds.Y, width, bounds.Height);
            }
        }

        public static bool ContainsWithCornerRadius(this global::Geometry.Rect a, double cornerRadius, global::Geometry.Rect b)
        {
            if (!a.WA52(b)) return false;

            // The 1e-05 tolerance treats tiny radii as square corners, leaving the WA52 check
            // alone to decide.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(cornerRadius, 1e-05)) return true; //no rounded corners

            global::Quaratia.Geometry.Vector2D[] corners = new global::Quaratia.Geometry.Vector2D[]
            {
            b.rFN8(),
            b.lFNJ(),
            b.WFNp(),
            b.SFN2()
            };

            // Each corner test shifts a point of a inward by the radius on both axes to get an arc
            // center. A point of b beyond that center on both axes must lie within the radius.
            // With radius 2, a point 0.5 in from rFN8 on both axes is 1.5 from the center on each
            // axis, giving a squared distance of 4.5 > 4, so it is rejected.
            var topLeft = a.rFN8();
            topLeft = new global::Quaratia.Geometry.Vector2D(topLeft.X + cornerRadius, topLeft.Y + cornerRadius);

            // Comparing squared lengths avoids a square root.
            var cornerRadius2 = cornerRadius * cornerRadius;

            if (corners.Any(corner =>
            {
                if (corner.X < topLeft.X)
                {
                    if (corner.Y < topLeft.Y)
                    {
                        return (topLeft - corner).LengthSquared() > cornerRadius2;
                    }
                }

                return false;
            }))
            {
                return false;
            }

            var topRight = a.lFNJ();
            topRight = new global::Quaratia.Geometry.Vector2D(topRight.X - cornerRadius, topRight.Y + cornerRadius);
            if (corners.Any(corner =>
            {
                if (corner.X > topRight.X)
                {
                    if (corner.Y < topRight.Y)
                    {
                        return (topRight - corner).LengthSquared() > cornerRadius2;
                    }
                }

                return false;
            }))
            {
                return false;
            }

            var bottomLeft = a.SFN2();
            bottomLeft = new global::Quaratia.Geometry.Vector2D(bottomLeft.X + cornerRadius, bottomLeft.Y - cornerRadius);
            if (corners.Any(corner =>
            {
                if (corner.X < bottomLeft.X)
                {
                    if (corner.Y > bottomLeft.Y)
                    {
                        return (bottomLeft - corner).LengthSquared() > cornerRadius2;
                    }
                }

                return false;
            }))
            {
                return false;
            }

            var bottomRight = a.WFNp();
            bottomRight = new global::Quaratia.Geometry.Vector2D(bottomRight.X - cornerRadius, bottomRight.Y - cornerRadius);
            if (corners.Any(corner =>
            {
                // Same test as the other three corners, with both axis conditions joined. Any
                // point failing any corner returns false; passing all four returns true.
                if (corner.Y > bottomRight.Y && corner.X > bottomRight.X)
                {
                    return (bottomRight - corner).LengthSquared() > cornerRadius2;
                }

                return false;
            }))
            {
                return false;
            }

            return true;
        }
    }
}
