using System;

namespace Mjn
{
    /// <summary>
    /// Tells listeners of a grid that a cell changed: its row, its column and the value it shows now.
    /// </summary>
    public class ljf : EventArgs
    {
        private readonly int row;
        private readonly int column;
        private readonly NJk.BJN value;

        public ljf(int row, int column, NJk.BJN value)
        {
            this.row = row;
            this.column = column;
            this.value = value;
        }

        public int Row => row;

        public int Column => column;

        public NJk.BJN Value => value;
    }
}
