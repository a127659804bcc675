/*
 * Column edit that forwards data and column to its base, passing null.
 */
namespace Quaratia8
{
    public class ColumnChangeEdit : McB.fc0
    {
        public ColumnChangeEdit(OR9.TRR data, int column) : base(data, column, null)
        {
        }
    }
}
