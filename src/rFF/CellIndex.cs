/*
 * Pairs a row index and a column index as immutable 16-bit values, set once by the constructor and
 * read back through row() and col().
 */
using wxDc;

namespace rFF
{
    public struct CellIndex
    {
        private readonly short _rowIndex;

        private readonly short _columnIndex;

        public CellIndex(short rowIndex, short columnIndex)
        {
            this._rowIndex = rowIndex;
            this._columnIndex = columnIndex;
        }

        public short row() => this._rowIndex;

        public short col() => this._columnIndex;
    }
}
