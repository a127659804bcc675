using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Build A's repeater data set steps (IxEvaluator.11: SetItemsPerPage, SetRdoData, DeleteRows,
    /// SetRdoRow) on build C's types: paths CF6.oFZ, data sets UJo.BJY, cell values NJk.BJN; the
    /// path scope is EnterContext (A's V1cQ).
    /// </summary>
    public partial class IxEvaluator
    {
        private void SetItemsPerPage(CF6.oFZ path, Repeater rp, int count)
        {
            using (EnterContext(path, false))
                rp.RepeaterChain.SetItemsPerPage(count);
        }

        private void SetRdoData(CF6.oFZ path, Repeater rp, UJo.BJY obj)
        {
            using (EnterContext(path, false))
            {
                UJo.BJY repeaterData = rp.Data;
                for (int i = 0; i < obj.lTjr(); i++)
                {
                    // Each source row is appended after the current last row, so a 3-row repeater
                    // receives new rows at index 3, 4 and so on.
                    int newRow = repeaterData.lTjr();
                    repeaterData.zTjA(false);
                    for (int j = 0; j < obj.dTj8(); j++)
                    {
                        repeaterData.yTLW(newRow, j, obj.eTLs(i, j), false, true);
                    }
                }
            }
        }

        private void DeleteRows(CF6.oFZ path, Repeater rp, List<int> rows)
        {
            List<int> marked = z1IO.ContainsKey(path) ? z1IO[path] : new List<int>();
            using (EnterContext(path, false))
            {
                UJo.BJY repeaterData = rp.Data;
                // Rows are deleted from last to first, so earlier indices stay valid, provided the
                // list is in ascending order.
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    int row = rows[i];
                    repeaterData.DeleteRow(row, false);
                    // Marked indices above the deleted row shift down by one, and an index equal
                    // to it is dropped. With marked [2, 5], deleting row 3 gives [2, 4].
                    for (int j = marked.Count - 1; j >= 0; j--)
                    {
                        if (marked[j] > row)
                            marked[j]--;
                        else if (marked[j] == row)
                            marked.RemoveAt(j);
                    }
                }
            }
        }

        private void SetRdoRow(CF6.oFZ path, Repeater rp, List<int> rows, UJo.BJY obj)
        {
            using (EnterContext(path, false))
            {
                UJo.BJY states = rp.Data;
                for (int i = 0; i < obj.lTjr(); i++)
                {
                    // Column 0 holds the target column name and column 1 holds the new cell value.
                    fJ1.EJ5 column = states.hTjH(obj.eTLs(i, 0).PTAL());
                    NJk.BJN value = obj.eTLs(i, 1);
                    StringLiteral expression = value.gTjt();
                    foreach (int item in rows)
                    {
                        SetState(s1VX.Peek(), rp, item);
                        NJk.BJN rowValue = value;
                        if (expression != null)
                        {
                            // The expression is evaluated in the scope of that row, and each row
                            // gets its own result (A kept it as the cell's cached value).
                            using (PushItem(rp.EmsJ(), item))
                            using (m1g7(rp, null))
                                rowValue = new NJk.BJN(Evaluate(expression));
                        }
                        states.LTLB(item, column, rowValue, false, true);
                    }
                }
                RestoreState();
            }
        }
    }
}
