/*
 * A table cell widget that stores its row and column, which only SetPosition can change after
 * construction.
 */
using Quaratia.DocumentModel.Objects;

namespace TableApi
{
    public class TableCellWidget : Sx4.UxL
    {
        private int row;
        private int column;

        internal TableCellWidget(TableCell tableCell) : base((TextRectObject) tableCell)
        {
        }

        /// <summary>
        /// Until this is called, Row and Column both read 0.
        /// </summary>
        internal void SetPosition(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row
        {
            get => row;
            private set => row = value;
        }

        public int Column
        {
            get => column;
            private set => column = value;
        }
    }
}
