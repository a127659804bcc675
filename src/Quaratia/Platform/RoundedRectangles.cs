using System;
using System.Linq;
using QuadRect = global::gxqi.Qxqy;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.Platform
{
    /// <summary>
    /// Tests on rectangles with rounded corners, in build C's rectangle type. Build A's twin is
    /// YA4C.AxeDistances.ContainsWithCornerRadius.
    /// </summary>
    public static class RoundedRectangles
    {
        /// <summary>
        /// Whether inner lies inside area once area's corners are rounded with the radius: inner
        /// must lie inside area, and none of inner's corners may lie in a rounded-off corner, that
        /// is beyond the radius from the corner's centre (area's corner moved inward by the radius
        /// on both axes). A radius near zero leaves plain containment.
        /// </summary>
        public static bool Contains(QuadRect area, double cornerRadius, QuadRect inner)
        {
            if (!area.Contains(inner)) return false;

            if (MathUtil.NearlyZero(cornerRadius, 0.00001)) return true;

            var corners = new[]
            {
                inner[Position.TopLeft],
                inner[Position.TopRight],
                inner[Position.BottomRight],
                inner[Position.BottomLeft]
            };

            // Squared once so every corner test compares against the same value.
            var radiusSquared = cornerRadius * cornerRadius;

            var topLeft = area[Position.TopLeft] + new PointD(cornerRadius, cornerRadius);
            if (corners.Any(c => c.X < topLeft.X && c.Y < topLeft.Y && (topLeft - c).LengthSquared() > radiusSquared))
                return false;

            var topRight = area[Position.TopRight] + new PointD(-cornerRadius, cornerRadius);
            if (corners.Any(c => c.X > topRight.X && c.Y < topRight.Y && (topRight - c).LengthSquared() > radiusSquared))
                return false;

            var bottomLeft = area[Position.BottomLeft] + new PointD(cornerRadius, -cornerRadius);
            if (corners.Any(c => c.X < bottomLeft.X && c.Y > bottomLeft.Y && (bottomLeft - c).LengthSquared() > radiusSquared))
                return false;

            var bottomRight = area[Position.BottomRight] + new PointD(-cornerRadius, -cornerRadius);
            if (corners.Any(c => c.X > bottomRight.X && c.Y > bottomRight.Y && (bottomRight - c).LengthSquared() > radiusSquared))
                return false;

            return true;
        }
    }
}
