using System.Collections.Generic;
using MelsaVanLib.Edits;

namespace LhL
{
    /// <summary>
    /// Clears the cells of a grid selection in a repeater data table (the Delete and Backspace
    /// keys). The selection and the scroll position at construction are kept, so the grid can
    /// show them again after commit and after rollback; the values cleared are read at commit
    /// and written back on rollback. The header row (-1) and cells outside the table are left
    /// alone.
    /// </summary>
    public class ehj : CommandEditBase, VhG.ph8
    {
        private readonly UJo.BJY data;
        private readonly G0o.j0F<E0c.G0B>.UxCo selection;
        private readonly global::Geometry.Vector2D scrollOffset;
        private readonly bool notify;
        private readonly List<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, NJk.BJN>> clearedCells = new List<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, NJk.BJN>>();

        public ehj(UJo.BJY data, G0o.j0F<E0c.G0B>.UxCo selection, global::Geometry.Vector2D scrollOffset, bool notify = true)
        {
            this.data = data;
            this.selection = selection.Clone();
            this.scrollOffset = scrollOffset;
            this.notify = notify;
        }

        public UJo.BJY Data => data;

        /// <summary>A copy of the selection the cells were cleared in.</summary>
        public G0o.j0F<E0c.G0B>.UxCo YvhK()
        {
            return selection.Clone();
        }

        /// <summary>The grid's scroll offset when the edit was made.</summary>
        public global::Geometry.Vector2D tvhi()
        {
            return scrollOffset;
        }

        public override void Commit()
        {
            clearedCells.Clear();
            foreach (ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>> range in selection.Bounds)
            {
                for (int row = System.Math.Max(0, range.First.First); row <= range.Second.First && row < data.lTjr(); row++)
                {
                    for (int column = System.Math.Max(0, range.First.Second); column <= range.Second.Second && column < data.dTj8(); column++)
                    {
                        clearedCells.Add(new ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, NJk.BJN>(new ValueTypes.ValuePair<int, int>(row, column), data.eTLs(row, column)));
                        data.yTLW(row, column, UJo.BJY.mTLw(string.Empty), notify, notify);
                    }
                }
            }
            base.Commit();
        }

        public override void RollBack()
        {
            // Restored in reverse, so a cell listed by two overlapping ranges gets its first value.
            for (int i = clearedCells.Count - 1; i >= 0; i--)
            {
                ValueTypes.ValuePair<int, int> cell = clearedCells[i].First;
                data.yTLW(cell.First, cell.Second, clearedCells[i].Second, notify, notify);
            }
            base.RollBack();
        }
    }
}
