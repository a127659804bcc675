/*
 * Immutable size of one grid row or column: a sizing kind, a size value, and minimum and maximum
 * limits. The constructor is private, so instances come only from the static presets and the
 * Proportional and Fixed factories. Limits default to Double.MinValue and Double.MaxValue, so an
 * unspecified limit is as wide as a double allows.
 */
using System;
using System.Diagnostics;
using Quaratia.Platform.WindowlessControls;

namespace iU02 {
    [DebuggerDisplay("{Type} - {Size}")]
    public class GridSize {
        public static readonly GridSize DefaultFixed = new GridSize(GridSizeType.Fixed, 21.0);
        public static readonly GridSize DefaultProportional = new GridSize(GridSizeType.Proportional, 33.333333333333336);

        /// <summary>
        /// One proportional share of the grid (the readable twin's Star).
        /// </summary>
        public static readonly GridSize PUWI = Proportional(1.0);

        /// <summary>
        /// Fits the content of the cell (the readable twin's Fit); Size is unused.
        /// </summary>
        public static readonly GridSize VUWy = new GridSize(GridSizeType.Fit, 0.0, Double.MinValue, Double.MaxValue);

        private readonly GridSizeType type;
        private readonly double size;
        private readonly double minimum;
        private readonly double maximum;

        /// <summary>
        /// Example: Proportional(2) gives type Proportional, size 2, and limits Double.MinValue to
        /// Double.MaxValue.
        /// </summary>
        public static GridSize Proportional(double size, double minimum = Double.MinValue, double maximum = Double.MaxValue) {
            return new GridSize(GridSizeType.Proportional, size, minimum, maximum);
        }

        /// <summary>
        /// Fixed sizes take only a lower limit, and the maximum is always Double.MaxValue.
        /// </summary>
        public static GridSize Fixed(double size, double minimum = Double.MinValue) {
            return new GridSize(GridSizeType.Fixed, size, minimum, Double.MaxValue);
        }

        public GridSizeType Type {
            get { return type; }
        }

        public double Size {
            get { return size; }
        }

        public double GetMinimum() {
            return minimum;
        }

        public double GetMaximum() {
            return maximum;
        }

        private GridSize(GridSizeType type, double size, double minimum = Double.MinValue, double maximum = Double.MaxValue) {
            this.type = type;
            this.size = size;
            this.minimum = minimum;
            this.maximum = maximum;
        }

        /// <summary>
        /// Limits are left out of the text, so two sizes that differ only in their limits print the
        /// same, for example "Fixed: 21".
        /// </summary>
        public override string ToString() {
            return Type + ": " + Size;
        }
    }
}
