/*
 * Builds a dialog body in which the user picks a grid size, with a horizontal strip holding a
 * label, a rows box limited to 1–25, a second label and a columns box limited to 1–20. Edits in
 * either box are copied into the Rows or Columns property through TextEdited handlers. The
 * constructor builds the controls first, then sets both boxes to 3 and arranges for the rows box
 * to take focus when the owner dialog is shown.
 */
using lNUB = CNUY.lNUB;
using System.Collections.Generic;
using XOFN;
using AIVB;
using lLQ0;
using WUWq;
using hOM0;
using BAW8;
using nUd5;
using Quaratia.Platform;
using mUmu;

namespace xNVh
{
    public class GridSizeEditor : lNUB
    {
        private NumericTextBox RowsNumericUpDown;
        private NumericTextBox ColumnsNumericUpDown;
        /// <summary>
        /// Written only through the protected setters, which the TextEdited handlers call; nothing
        /// here pushes these values back into the boxes.
        /// </summary>
        private int _columns;
        private int _rows;

        #region Ctors
        public GridSizeEditor(TNOc.DialogControl owner) : base(owner)
        {
            CreateContent();
            // Must follow CreateContent, because the boxes are only created there.
            RowsNumericUpDown.Value = 3d;
            ColumnsNumericUpDown.Value = 3d;

            // Selecting all the text means typing replaces the starting 3 instead of appending to
            // it.
            owner.Shown += delegate { RowsNumericUpDown.Focus(); RowsNumericUpDown.SelectAll(); };
        }
        #endregion

        #region Properties
        public int Columns
        {
            get => _columns;
            protected set
            {
                _columns = value;
            }
        }

        public int Rows
        {
            get => _rows;
            protected set
            {
                _rows = value;
            }
        }
        #endregion

        #region Private methods
        private void CreateContent()
        {
            var stackpanel = new GridDefinition();
            stackpanel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            stackpanel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            // With Vertical false, each vOFS call places the next child to the right of the
            // previous one: label, rows box, label, columns box.
            var labeled_sizes = new wOMe(true, 0d, true, (IEnumerable<YOFg>)null) { Vertical = false };
            labeled_sizes.IOM4(5d);

            labeled_sizes.vOFS(
                new yUdP(AIVB.sIVi.UIVh(ELQe.ULf1(138788)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
                true);

            RowsNumericUpDown = new NumericTextBox(true)
            {
                Width = 30d,
            };
            RowsNumericUpDown.SetMinimum(1d);
            RowsNumericUpDown.SetMaximum(25d);
            labeled_sizes.vOFS(RowsNumericUpDown, true);

            var columns_label = new yUdP(AIVB.sIVi.UIVh(ELQe.ULf1(138802)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            columns_label.KO99(new BoundingBox(5d, 0d, 0d, 0d));
            labeled_sizes.vOFS(columns_label, true);

            ColumnsNumericUpDown = new NumericTextBox(true)
            {
                Width = 30d,
            };
            ColumnsNumericUpDown.SetMinimum(1d);
            ColumnsNumericUpDown.SetMaximum(20d);
            labeled_sizes.vOFS(ColumnsNumericUpDown, true);
            stackpanel.vOFS(labeled_sizes, true);

            // The (int) cast truncates toward zero, so a value of 4.9 would become 4 rows.
            RowsNumericUpDown.AddTextEdited(delegate { Rows = (int)RowsNumericUpDown.Value; });
            ColumnsNumericUpDown.AddTextEdited(delegate { Columns = (int)ColumnsNumericUpDown.Value; });

            // Set last, once the strip holding both boxes has been added to the grid.
            Content = stackpanel;
        }
        #endregion
    }
}
