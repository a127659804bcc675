using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that involves two points.
/// </summary>
/// <seealso cref="EventArgs" />
public class PointPairEventArgs : EventArgs
{
    /// <summary>
    /// A public field, not a property, so handlers can overwrite either point in place.
    /// </summary>
    public global::Geometry.Vector2D From;

    public global::Geometry.Vector2D To;

    /// <summary>Initializes a new instance of the <see cref="PointPairEventArgs"/> class.</summary>
    /// <param name="from">The <see cref="From"/> point.</param>
    /// <param name="to">The <see cref="To"/> point.</param>
    public PointPairEventArgs(global::Geometry.Vector2D from, global::Geometry.Vector2D to)
    {
        // Both points are stored as given, with no ordering or equality check.
        From = from;
        To = to;
    }
}
