namespace Gui
{
    /// <summary>
    /// The list with column headers under the name the readable callers use: the build's rCi.QCX,
    /// whose rows are stacks of cell controls.
    /// </summary>
    public class TableList : rCi.QCX
    {
        /// <summary>The selected row, or null when none is.</summary>
        public cwp.AwM GetSelectedRow()
        {
            return bYO9();
        }
    }
}
