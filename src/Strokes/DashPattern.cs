/*
 * Turns a line pen's dash style into an array of dash and space lengths scaled by the stroke
 * width, and keeps a position within that array. Build replaces Intervals on each call.
 * SetPosition records the interval index and the offset into it.
 */
using System.Collections.Generic;

namespace Strokes
{
    internal class DashPattern
    {
        /// <summary>
        /// Alternating lengths, each tagged Dash or Space, in the order they are drawn.
        /// </summary>
        internal ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[] Intervals;
        internal int IntervalIndex;
        internal double IntervalOffset;

        /// <summary>
        /// Solid, Dash and Dot use fixed ratios of width. Dash gives 3×width on and 1×width off.
        /// Any other style is read from aAno() instead.
        /// </summary>
        internal void Build(AxShape.AxLinePen stroke, double width)
        {
            switch (stroke.wAnE())
            {
                case Quaratia.Platform.AxDashStyle.Solid:
                    // A single dash interval, so the pattern has no gaps.
                    Intervals = new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[] { new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * 10d, Quaratia.Platform.Drawing.IntervalType.Dash) };
                    return;
                case Quaratia.Platform.AxDashStyle.Dash:
                    Intervals = new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[] { new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * 3d, Quaratia.Platform.Drawing.IntervalType.Dash), new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width, Quaratia.Platform.Drawing.IntervalType.Space) };
                    return;
                case Quaratia.Platform.AxDashStyle.Dot:
                    Intervals = new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[] { new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width, Quaratia.Platform.Drawing.IntervalType.Dash), new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width, Quaratia.Platform.Drawing.IntervalType.Space) };
                    return;
            }

            // Each (on, off) pair from aAno() is widened by one width for the dash and narrowed by
            // one for the space. With width 2 and values [3, 1], this gives a dash of 8 and a
            // space of 0. A trailing odd value is skipped, and an empty array leaves Intervals
            // empty.
            List<ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>> intervals = new List<ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>>();
            for (int i = 1; i < stroke.aAno().Length; i = i + 2)
            {
                intervals.Add(new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * (stroke.aAno()[i - 1] + 1d), Quaratia.Platform.Drawing.IntervalType.Dash));
                intervals.Add(new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * (stroke.aAno()[i] - 1d), Quaratia.Platform.Drawing.IntervalType.Space));
            }

            Intervals = intervals.ToArray();
        }

        internal void SetPosition(int index, bool isDash, double offset)
        {
            // The isDash argument is not stored.
            IntervalIndex = index;
            IntervalOffset = offset;
        }

        public DashPattern()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
