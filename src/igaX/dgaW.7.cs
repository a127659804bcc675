/*
 * Small helper classes hold state for callbacks. pk keeps a dgaW and a cell so its event handler
 * can act on that cell later. The two filter classes each keep a column index and test column
 * infos against it, one inclusively and one exclusively.
 */
using System;
using hUXG;
using MV8j;
using YUlT;

namespace igaX
{
    public partial class dgaW : TUXY<KUlH>
    {
        private sealed partial class pk
        {
            // The grid and the drop cell that sg7W captures for the handler below.
            internal dgaW epv;

            internal int row;

            internal int column;

            internal void ShowDatasetEditorAtCell(object obj, EventArgs ev)
            {
                // Only when qgDL returns false is the client's ShowRepeaterDatasetEditor value
                // switched on, before the cell is handled.
                if (!epv.qgDL())
                {
                    epv.Client.qLnu().ShowRepeaterDatasetEditor.Info.Value = true;
                }
                // The object from mUZB is kept until the finally block, so it is released even if
                // a call below throws. A null result is tolerated.
                IDisposable rebuilding = epv.mUZB();
                try
                {
                    epv.IUuM(epv.eUZw(row, column));
                    // RUZb gets the pair of cUS2 and tUu1 only after IUuM has run, and only when
                    // SUus returns true.
                    if (epv.SUus())
                    {
                        epv.RUZb(new ValueTypes.ValuePair<int, int>(epv.cUS2(), epv.tUu1()));
                    }
                }
                finally
                {
                    rebuilding?.Dispose();
                }
            }
        }

        private sealed class ColumnFromFilter
        {
            public int columnIndex;

            internal bool IsAtOrAfter(TUXY<KUlH>.ColumnInfo col)
            {
                // The test is inclusive: with columnIndex 3, columns 3, 4 and higher match.
                return col.Index >= columnIndex;
            }
        }

        private sealed class ColumnAfterFilter
        {
            public int columnIndex;

            internal bool IsAfter(TUXY<KUlH>.ColumnInfo col)
            {
                // The test is exclusive: with columnIndex 3, column 3 is rejected and column 4
                // matches.
                return col.Index > columnIndex;
            }
        }
    }
}
