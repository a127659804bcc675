/*
 * Edits a grid size as two whole numbers, rows and columns, entered in one horizontal row that
 * holds a label, a rows box, a separator label and a columns box. Each box's change handler copies
 * the box's value into the matching property. Rows and Columns therefore change only when a box
 * changes, and both read zero until then. BuildLayout has to run before the handlers or
 * FocusRowsInput are used, because it creates the input fields they read.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GridSize
{
    public class GridSizeEditor : H4h.k4c
    {
        private R0q.G07 rowsInput;
        private R0q.G07 columnsInput;
        /// <summary>
        /// Each count holds the last value read from its input box and starts at zero.
        /// </summary>
        private int columns;

        private int rows;

        public int Columns
        {
            get { return columns; }
            // This setter stores the number only and does not push it back into the input box, so
            // the box can show a different value from the property.
            protected set
            {
                columns = value;
            }
        }
        public int Rows
        {
            get { return rows; }
            protected set
            {
                rows = value;
            }
        }

        private void BuildLayout()
        {
            // The outer container is given a Fit track and then a OneProportion track, in that
            // order.
            var root = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            root.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            root.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            var container = root;

            var row = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            // Turning Vertical off places the label, boxes and separator side by side, in the
            // order they are added below.
            row.Vertical = false;
            row.zsCZ(5d);

            var layout = row;
            layout.AddControl(new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(140070)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), true);

            var rowsBox = new R0q.G07(true);
            rowsBox.Width = 30d;
            rowsBox.jvpI(1d);
            rowsBox.gvpC(25d);
            // The field is assigned before the handler is attached because OnRowsChanged reads
            // rowsInput rather than the sender, so the field has to be set before any change event
            // can fire.
            rowsInput = rowsBox;
            rowsInput.pvXv(new System.EventHandler(OnRowsChanged));
            layout.AddControl(rowsInput, true);

            var separator = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(140084)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            separator.Margin = new global::Quaratia.RectD(5d, 0d, 0d, 0d);
            layout.AddControl(separator, true);

            var columnsBox = new R0q.G07(true);
            columnsBox.Width = 30d;
            columnsBox.jvpI(1d);
            // The columns box has the same width and jvpI value as the rows box, but gvpC is given
            // 20 instead of 25.
            columnsBox.gvpC(20d);
            columnsInput = columnsBox;
            columnsInput.pvXv(new System.EventHandler(OnColumnsChanged));
            layout.AddControl(columnsInput, true);

            container.AddControl(layout, true);

            Content = container;
        }

        private void OnColumnsChanged(object sender, System.EventArgs e)
        {
            Columns = (int)columnsInput.Value;
        }

        private void OnRowsChanged(object sender, System.EventArgs e)
        {
            Rows = (int)rowsInput.Value;
        }

        /// <summary>
        /// Moves focus to the rows box and selects its whole contents, so the next keystrokes
        /// replace the current value.
        /// </summary>
        private void FocusRowsInput(object sender, System.EventArgs e)
        {
            rowsInput.Focus();
            rowsInput.SelectAll();
        }
    }
}
