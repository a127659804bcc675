using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that reports a previous and a current value and their difference.
/// </summary>
/// <seealso cref="EventArgs" />
public class DeltaEventArgs : EventArgs
{
    public global::Geometry.Size2D Previous { get; private set; }

    public global::Geometry.Size2D Current { get; private set; }

    /// <summary>
    /// Recomputed on every read from Current and Previous.
    /// </summary>
    public global::Geometry.Size2D Delta => Current - Previous;
}
