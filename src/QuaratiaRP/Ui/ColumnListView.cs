namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The list with column headers under the name the readable callers use: build C's k0J.s0k,
    /// whose rows are stacks of cell controls.
    /// </summary>
    public class ColumnListView : k0J.s0k
    {
        /// <summary>The selected row, or null when none is.</summary>
        public VnM.jni GetSelectedItem()
        {
            return usTS();
        }
    }
}
