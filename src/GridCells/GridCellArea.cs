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
        public static readonly Pair<int> Row = new Pair<int>("Row", -1);
        public static readonly Pair<int> Column = new Pair<int>("Column", -1);
    }
}
