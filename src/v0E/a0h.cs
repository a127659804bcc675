using System.Collections.Generic;

namespace v0E
{
    /// <summary>
    /// Orders the rows of a list with column headers (G0o.j0F) by the cells of one column, with
    /// the given comparison, ascending or descending (build A's twin SUl7.IUlk: the flag is
    /// false until set, and while it is false the order is reversed).
    /// </summary>
    public class a0h : IComparer<VnM.jni>
    {
        private readonly int column;
        private readonly bgW.igS<object, object, int> comparison;
        private bool ascending;

        public a0h(int column, bgW.igS<object, object, int> comparison)
        {
            this.column = column;
            this.comparison = comparison;
        }

        /// <summary>Whether the order is ascending.</summary>
        public bool Nssh()
        {
            return ascending;
        }

        public void vssM(bool value)
        {
            ascending = value;
        }

        public int Compare(VnM.jni x, VnM.jni y)
        {
            int result = comparison(x.GetControl(column), y.GetControl(column));
            return ascending ? result : -result;
        }
    }
}
