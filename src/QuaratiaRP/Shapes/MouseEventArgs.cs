using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that occurs at a point.
/// </summary>
/// <seealso cref="EventArgs" />
public class MouseEventArgs : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="MouseEventArgs"/> class.</summary>
    /// <param name="point">The <see cref="Point"/>.</param>
    public MouseEventArgs(global::Geometry.Vector2D point)
    {
        // The point is stored as passed, and the setter lets a handler replace it after
        // construction.
        Point = point;
    }

    /// <summary>The XY coordinates at the time of the event.</summary>
    /// <returns>The XY coordinates of the event</returns>
    public global::Geometry.Vector2D Point { get; set; }
}
