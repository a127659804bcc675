/*
 * Replaces either the location or the size of a shape element's bounds while keeping the other
 * half, by casting the element to ShapeElement and assigning a newly built rect.
 */
using Quaratia.UI.Drawing;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.UI.Common
{
    using RectD = global::Geometry.Rect;
    using SizeD = global::Geometry.Size2D;
    /// <summary>
    ///   Extensions that change the location or size of an element's bounds.
    ///   </summary>
    public static class RectExtensions
    {
        public static void SetLocation(this object element, PointD location)
        {
            // Elements that are not a ShapeElement throw InvalidCastException at this cast.
            var shape = (ShapeElement)element;
            RectD rect = shape.Rect;
            // The current rect is read first so that its size carries over into the rebuilt rect.
            shape.Rect = (RectD)(location, rect.Size);
        }

        public static void SetSize(this object element, SizeD size)
        {
            var shape = (ShapeElement)element;
            RectD rect = shape.Rect;
            shape.Rect = (RectD)(rect.Location, size);
        }
    }
}
