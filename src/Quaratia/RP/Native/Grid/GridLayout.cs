/*
 * Declares integer column and row properties for grid layout, each constructed with the value -1.
 */
namespace Quaratia.RP.Native.Grid;

using Gnl;
using pnc;
using wxDc;

public class GridLayout : Unr
{
    public static readonly hno<int> ColumnProperty = new hno<int>(FxDB.bJku(332948), -1);

    public static readonly hno<int> RowProperty = new hno<int>(FxDB.bJku(271258), -1);
}
