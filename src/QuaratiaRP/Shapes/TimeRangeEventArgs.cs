using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that spans a period of time.
/// </summary>
/// <seealso cref="EventArgs" />
public class TimeRangeEventArgs : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="TimeRangeEventArgs"/> class.</summary>
    /// <param name="start">The <see cref="Start"/>.</param>
    /// <param name="end">The <see cref="End"/>.</param>
    public TimeRangeEventArgs(DateTime start, DateTime end)
    {
        // No ordering check is made, so End may come before Start and any difference can be
        // negative.
        Start = start;
        End = end;
    }

    public DateTime Start { get; }

    public DateTime End { get; }
}
