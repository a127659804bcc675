using System;
using System.Diagnostics;
using Quaratia.Platform.WindowlessControls;

namespace x0g
{
    /// <summary>
    /// The size of one row or column of a build C grid: fixed, a proportional share, or fitted to
    /// the content, with optional limits. Build A's twin is iU02.GridSize.
    /// </summary>
    [DebuggerDisplay("{type} - {size}")]
    public class Y0U
    {
        /// <summary>Fits the content of the cell; the size is unused.</summary>
        public static readonly Y0U Gst8 = new Y0U(GridSizeType.Fit, 0.0, Double.MinValue, Double.MaxValue);

        /// <summary>One proportional share of the grid.</summary>
        public static readonly Y0U usto = IstE(1.0);

        private readonly GridSizeType type;
        private readonly double size;
        private readonly double minimum;
        private readonly double maximum;

        /// <summary>
        /// A proportional share. Omitted limits default to Double.MinValue and Double.MaxValue, so
        /// the size is unbounded on that side.
        /// </summary>
        public static Y0U IstE(double size, double minimum = Double.MinValue, double maximum = Double.MaxValue)
        {
            return new Y0U(GridSizeType.Proportional, size, minimum, maximum);
        }

        /// <summary>A fixed size; fixed sizes take no upper limit.</summary>
        public static Y0U bstI(double size, double minimum = Double.MinValue)
        {
            return new Y0U(GridSizeType.Fixed, size, minimum, Double.MaxValue);
        }

        /// <summary>
        /// Limits are stored as given, with no check that minimum does not exceed maximum.
        /// </summary>
        private Y0U(GridSizeType type, double size, double minimum, double maximum)
        {
            this.type = type;
            this.size = size;
            this.minimum = minimum;
            this.maximum = maximum;
        }

        public override string ToString()
        {
            return type + ": " + size;
        }
    }
}
