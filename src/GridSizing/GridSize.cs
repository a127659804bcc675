#nullable disable
using Quaratia.Platform.WindowlessControls;

namespace GridSizing
{
    // Grid size, grid size type, and proportional weighting in a grid.
    //
    // Props:
    // - Type: Specifies how to determine the grid size.
    // - Size: Specifies the size of the cell.
    // - Min: Specifies the minimum size of the cell.
    // - Max: Specifies the maximum size of the cell.
    [System.Diagnostics.DebuggerDisplay("{Type} - {Size}")]
    public class GridSize
    {

        // Static gridsize that takes one proportional share of the grid.
        public static readonly GridSize Star = GridSize.Proportional(1);
        // Static gridsize that autofits the content of the grid.
        public static readonly GridSize Fit = new GridSize(GridSizeType.Fit, 0, double.MinValue, double.MaxValue);
        // The readable callers name the same shared sizes Auto (fit to content) and Fill (one
        // proportional share).
        public static readonly GridSize Auto = Fit;
        public static readonly GridSize Fill = Star;

        /// <summary>The type of size: Fixed, Proportional or Fit size.</summary>
        private readonly GridSizeType gridSizeType;

        /// <summary>The size of the cell.</summary>
        private readonly double gridSize;

        /// <summary>The minimum size of the cell.</summary>
        private readonly double minimum;

        /// <summary>The maximum size of the cell.</summary>
        private readonly double maximum;

        // Builds the GridSize with a proportional size.
        //
        // Params:
        // - size: The proportional size.
        // - min: The minimum size.
        // - max: The maximum size.
        public static GridSize Proportional(double size, double min = double.MinValue, double max = double.MaxValue)
        {
            // Min and max default to the widest double range, so a proportional size is unbounded
            // unless limits are given.
            return new GridSize(GridSizeType.Proportional, size, min, max);
        }

        // Builds the GridSize with a fixed size.
        //
        // Params:
        // - size: The size.
        // - min: The minimum size.
        public static GridSize Fixed(double size, double min = double.MinValue)
        {
            // A fixed size takes no maximum; it is always stored as double.MaxValue, so only the
            // minimum can limit it.
            return new GridSize(GridSizeType.Fixed, size, min, double.MaxValue);
        }

        // Other names the readable callers use for the same two builders: a proportional weight
        // (Weighted, Percent) and a fixed length (Absolute, Pixels, Pixel, Create).
        public static GridSize Weighted(double size, double min = double.MinValue, double max = double.MaxValue)
        {
            return Proportional(size, min, max);
        }

        public static GridSize Percent(double size, double min = double.MinValue, double max = double.MaxValue)
        {
            return Proportional(size, min, max);
        }

        public static GridSize Absolute(double size, double min = double.MinValue)
        {
            return Fixed(size, min);
        }

        public static GridSize Pixels(double size, double min = double.MinValue)
        {
            return Fixed(size, min);
        }

        public static GridSize Pixel(double size, double min = double.MinValue)
        {
            return Fixed(size, min);
        }

        public static GridSize Create(double size, double min = double.MinValue)
        {
            return Fixed(size, min);
        }

        /// <summary>
        /// Callers branch on this value to decide whether Size is an absolute length or a
        /// proportional weight.
        /// </summary>
        public GridSizeType Type => gridSizeType;
        public double Size => gridSize;
        /// <summary>
        /// Unset limits return double.MinValue rather than zero, so a check for "no minimum" must
        /// compare against that value.
        /// </summary>
        public double GetMin()
        {
            return minimum;
        }

        public double GetMax()
        {
            return maximum;
        }

        // Constructs the GridSize with the specified size and min/max sizes.
        //
        // Params:
        // - type: Grid size type.
        // - size: Grid size.
        // - min: Minimum grid size.
        // - max: Maximum grid size.
        private GridSize(GridSizeType type, double size, double min = double.MinValue, double max = double.MaxValue)
        {
            // All four fields are readonly and set only here, so a GridSize never changes after
            // construction and the shared Star and Fit instances can be reused.
            gridSizeType = type;
            gridSize = size;
            minimum = min;
            maximum = max;
        }

        public override string ToString()
        {
            var type = Type;
            // Produces the same "Type - Size" text as the DebuggerDisplay attribute.
            return type.ToString() + " - " + Size;
        }
    }
}
