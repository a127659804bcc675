using System.Collections.Generic;

namespace v0E
{
    /// <summary>
    /// Orders the rows of a list with column headers (G0o.j0F) by the cells of one column, with
    /// the given comparison, ascending or descending.
    /// </summary>
    public class a0h : IComparer<VnM.jni>
    {
        private readonly int column;
        private readonly bgW.igS<object, object, int> comparison;
        private bool descending;

        public a0h(int column, bgW.igS<object, object, int> comparison)
        {
            this.column = column;
            this.comparison = comparison;
        }

        /// <summary>Whether the order is descending.</summary>
        public bool Nssh()
        {
            return descending;
        }

        public void vssM(bool value)
        {
            descending = value;
        }

        public int Compare(VnM.jni x, VnM.jni y)
        {
            int result = comparison(x.GetControl(column), y.GetControl(column));
            return descending ? -result : result;
        }
    }
}
