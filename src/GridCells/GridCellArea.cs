/*
 * Holds two static readonly integer pairs, Row and Column, on a Gwu subclass.
 */
#nullable disable
using Ywq;
using QwD;

namespace GridCells
{
    public class GridCellArea : Gwu
    {
        public static readonly Pair<int> Row;
        public static readonly Pair<int> Column;
    }
}
