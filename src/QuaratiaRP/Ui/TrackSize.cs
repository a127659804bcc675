using MelsaVan.Models.Grid;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The sizes of grid rows and columns under the names the readable callers use.
    /// </summary>
    public static class TrackSize
    {
        /// <summary>Sized to fit its content.</summary>
        public static readonly GridTrackSize Auto = GridTrackSize.Fit;

        /// <summary>Takes the space left over.</summary>
        public static readonly GridTrackSize Fill = GridTrackSize.OneProportion;

        public static GridTrackSize Fixed(double size, double minSize = double.MinValue)
        {
            return GridTrackSize.Fixed(size, minSize);
        }
    }
}
