using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that reports a previous and a current value and their difference.
/// </summary>
/// <seealso cref="EventArgs" />
public class DeltaEventArgs : EventArgs
{
    public lMNp.XMN2 Previous { get; private set; }

    public lMNp.XMN2 Current { get; private set; }

    /// <summary>
    /// Recomputed on every read from Current and Previous.
    /// </summary>
    public lMNp.XMN2 Delta => Current - Previous;
}
