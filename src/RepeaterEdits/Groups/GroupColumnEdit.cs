/*
 * Passes the data and column index to its base with a null third argument.
 */
using DhD;
using UJo;

namespace RepeaterEdits.Groups
{
    public class GroupColumnEdit : lhe
    {
        public GroupColumnEdit(BJY data, int columnIndex) : base(data, columnIndex, null) { }
    }
}
