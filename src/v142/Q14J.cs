using System;

namespace v142
{
    /// <summary>
    /// A picked date range, e.g. from a calendar; a single day has the same start and end.
    /// </summary>
    public class Q14J : EventArgs
    {
        public DateTime Start { get; }

        public DateTime End { get; }

        public Q14J(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }
    }
}
