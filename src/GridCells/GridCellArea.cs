#nullable disable
using Ywq;
using QwD;

namespace GridCells
{
    public class GridCellArea : Gwu
    {
        /// <summary>
        /// These are static descriptors shared by every instance, not per-cell values.
        /// </summary>
        public static readonly Uw9<int> Row;
        public static readonly Uw9<int> Column;
    }
}
