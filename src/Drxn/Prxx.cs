/*
 * Turns a stroke's dash style and a line width into a sequence of dash and space lengths held in
 * rcrq, and separately records an integer and a double through jcrg. The three named styles map to
 * fixed multiples of the width. Any other style is built from the stroke's numeric pattern, taken
 * in pairs.
 */
namespace Drxn
{
    internal class Prxx
    {
        /// <summary>
        /// Replaced as a whole on each lcr2 call, never edited in place.
        /// </summary>
        internal ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[] rcrq;
        internal int vcrY;
        internal double kcrn;

        internal void lcr2(Rendering.Stroke stroke, double width)
        {
            switch (stroke.UnHe())
            {
                // Solid still yields one dash entry, ten widths long, with no space after it.
                case Quaratia.Platform.AxDashStyle.Solid:
                    rcrq = new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[]
                    {
                        new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * 10d, Quaratia.Platform.Drawing.IntervalType.Dash)
                    };
                    return;
                // Dash gives a three-width dash, then a one-width gap; Dot makes both one width.
                case Quaratia.Platform.AxDashStyle.Dash:
                    rcrq = new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[]
                    {
                        new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * 3d, Quaratia.Platform.Drawing.IntervalType.Dash),
                        new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width, Quaratia.Platform.Drawing.IntervalType.Space)
                    };
                    return;
                case Quaratia.Platform.AxDashStyle.Dot:
                    rcrq = new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>[]
                    {
                        new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width, Quaratia.Platform.Drawing.IntervalType.Dash),
                        new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width, Quaratia.Platform.Drawing.IntervalType.Space)
                    };
                    return;
            }

            System.Collections.Generic.List<ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>> intervals = new System.Collections.Generic.List<ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>>();
            // Reads the pattern in pairs; with an odd length the last value is skipped, and an
            // empty pattern leaves rcrq empty.
            for (int i = 1; i < stroke.qnH3().Length; i = i + 2)
            {
                // Each dash grows by one width and the following space shrinks by one; for width 2
                // and pattern [2, 2] that gives dash 6 and space 2.
                intervals.Add(new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * (stroke.qnH3()[i - 1] + 1d), Quaratia.Platform.Drawing.IntervalType.Dash));
                intervals.Add(new ValueTypes.ValuePair<double, Quaratia.Platform.Drawing.IntervalType>(width * (stroke.qnH3()[i] - 1d), Quaratia.Platform.Drawing.IntervalType.Space));
            }
            rcrq = intervals.ToArray();
        }

        /// <summary>
        /// Overwrites vcrY with number and kcrn with amount.
        /// </summary>
        internal void jcrg(int number, bool option, double amount)
        {
            vcrY = number;
            kcrn = amount;
        }

        public Prxx()
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
