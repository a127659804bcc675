/*
 * Builds a small table-size picker: a label, a rows spin box, a second label and a columns spin
 * box laid out in one horizontal strip inside a grid that becomes the control's content. Both
 * boxes start at 3, and their text-changed handlers copy each box's value into the Rows and
 * Columns properties, so those properties hold whatever the user last typed. Each time the hosting
 * dialog is shown, focus moves to the rows box with its text selected.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;

namespace AEU
{
    /// <summary>
    /// TableControl allows the user to create a table of a certain number of rows and columns
    /// </summary>
    public class nEJ : mEc.hEL
    {
        private Quaratia.NumericSpinBox rowsInput;
        private Quaratia.NumericSpinBox columnsInput;
        private int columns;
        private int rows;

        public nEJ(KEF.BlazorUCDialog content) : base(content)
        {
            // The spin boxes are created inside InitializeLayout, so it must run before their
            // default values are set or those assignments would hit null fields.
            InitializeLayout();
            rowsInput.Value = 3;
            columnsInput.Value = 3;

            // Shown can fire every time the dialog opens, and each time focus returns to the rows
            // box.
            content.Shown += OnActivated;
        }

        /// <summary>
        /// The selected number of columns of the table
        /// </summary>
        public int Columns
        {
            get => columns;
            protected set
            {
                columns = value;
            }
        }

        /// <summary>
        /// The selected number of rows of the table
        /// </summary>
        public int Rows
        {
            get => rows;
            protected set
            {
                rows = value;
            }
        }

        private void InitializeLayout()
        {
            var vertical = new GridDefinitions.GridDefinition();
            vertical.qYrN(new[] { GridSizing.GridSize.Fit });
            vertical.CYrC(new[] { GridSizing.GridSize.Star });

            var horizontal = new cwp.AwM(true, ((double)0), true, (IEnumerable<Qw3.kwG>)null)
            {
                Vertical = false
            };
            horizontal.NYxC(((double)5));

            horizontal.lYUx(new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(139720)), null, AxStringAlignment.Near, AxStringAlignment.Center,
                ControlSize.Regular, true), true);

            rowsInput = new Quaratia.NumericSpinBox(true)
            {
                Width = ((double)30)
            };
            // Rows accepts 1 to 25, while columns below allow only 1 to 20.
            rowsInput.SetMinimum(1d);
            rowsInput.SetMaximum(25d);

            rowsInput.AddTextChangedHandler(OnRowsChanged);

            horizontal.lYUx(rowsInput, true);

            var middleLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(139734)), null, AxStringAlignment.Near, AxStringAlignment.Center,
                ControlSize.Regular, true);
            middleLabel.PYL2(new NrVy.prKz(((double)5), 0d, 0d, 0d));
            horizontal.lYUx(middleLabel, true);

            columnsInput = new Quaratia.NumericSpinBox(true)
            {
                Width = ((double)30)
            };
            columnsInput.SetMinimum(1d);
            columnsInput.SetMaximum(20d);

            columnsInput.AddTextChangedHandler(OnColumnsChanged);

            horizontal.lYUx(columnsInput, true);

            vertical.lYUx(horizontal, true);

            Content = vertical;
        }

        private void OnColumnsChanged(object sender, EventArgs e)
        {
            // The cast to int drops any fractional part, and Columns changes only when this
            // handler runs, so it keeps its previous value until the text changes.
            Columns = (int)columnsInput.Value;
        }

        private void OnRowsChanged(object sender, EventArgs e)
        {
            Rows = (int)rowsInput.Value;
        }

        private void OnActivated(object sender, EventArgs e)
        {
            rowsInput.Focus();
            // Selecting all lets the first keystroke replace the current number instead of
            // appending to it.
            rowsInput.SelectAll();
        }
    }
}
