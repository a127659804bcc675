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
        // Their names are hidden strings (C's GridLayout hides them) whose ids are not known; the members' names stand in.
        public static readonly Pair<int> Row = new Pair<int>(nameof(Row), -1);
        public static readonly Pair<int> Column = new Pair<int>(nameof(Column), -1);
    }
}
