using System;

namespace aRY
{
    /// <summary>
    /// Carries the cell values before and after a change along with the row and column numbers of
    /// that cell; all four are fixed once constructed.
    /// </summary>
    public class CellChangedEventArgs : EventArgs
    {
        private readonly JRX.CellData oldValue;
        private readonly JRX.CellData newValue;
        private readonly int row;
        private readonly int column;

        /// <summary>
        /// Gets old value
        /// </summary>
        public JRX.CellData GetOldValue()
        {
            return this.oldValue;
        }

        /// <summary>
        /// Gets new value
        /// </summary>
        public JRX.CellData GetNewValue()
        {
            return this.newValue;
        }

        /// <summary>
        /// Gets row of revised cell
        /// </summary>
        public int Row
        {
            get
            {
                return this.row;
            }
        }

        /// <summary>
        /// Gets column of revised cell
        /// </summary>
        public int Column
        {
            get
            {
                return this.column;
            }
        }

        /// <summary>
        /// The CellData values are structs, so the values stored here are copies and later calls on
        /// the caller's instances do not change them.
        /// </summary>
        public CellChangedEventArgs(JRX.CellData oldValue, JRX.CellData newValue, int row, int column) : base()
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
            this.row = row;
            this.column = column;
        }
    }
}
