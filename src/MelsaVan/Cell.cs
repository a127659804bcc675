/*
 * Builds a table-like Repeater out of rectangular cell shapes, one shape per column, sized from a
 * rectangle on a grid of 120 by 30 units. Data rows come from the row count, and FillData writes
 * column names, sample cell values and header texts, all cycling over three entries. The three
 * creation overrides give a bounds-sized filled table, a fixed three-column default at a point, or
 * an unfilled placeholder. While the user resizes, the override at 95 replaces the repeater
 * whenever the bounds imply a different row or column count; otherwise it only moves the repeater.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

#pragma warning disable 109
namespace MelsaVan {
    public class Cell : C0n.i0x {
        /// <summary>
        /// Three column names, chosen by column index modulo 3 in FillColumns.
        /// </summary>
        private static readonly string[] columnNames = new string[] { fraD.xraI.qESJ(195492), fraD.xraI.qESJ(195516), fraD.xraI.qESJ(195538) };
        /// <summary>
        /// The first two headers append one shared suffix to their column name; the third is the
        /// bare name.
        /// </summary>
        private static readonly string[] headerTexts = new string[] { columnNames[0] + fraD.xraI.qESJ(195552), columnNames[1] + fraD.xraI.qESJ(195552), columnNames[2] };
        /// <summary>
        /// A 3 by 3 table indexed by row % 3 and column % 3, so sample values repeat every three
        /// rows and every three columns.
        /// </summary>
        private static readonly string[][] sampleValues = new string[][] {
            new string[] { fraD.xraI.qESJ(195566), fraD.xraI.qESJ(195584), fraD.xraI.qESJ(195598) },
            new string[] { fraD.xraI.qESJ(195606), fraD.xraI.qESJ(195618), fraD.xraI.qESJ(195630) },
            new string[] { fraD.xraI.qESJ(195638), fraD.xraI.qESJ(195648), fraD.xraI.qESJ(195666) }};

        private static VectorShape CreateCellShape(object owner, int index, double width, double height) {
            VectorShape shape = new VectorShape(((SzW.rz2)owner), global::Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
            // x = index * width - index, so neighbouring cells overlap by one unit; index 2 with
            // width 120 gives x = 238, the same as the third shape in CreateDefaultRepeater.
            shape.Bgj3(new DrxM.prxs(((double)index) * width + ((double)index) * -1d, -1d, width, height), true);
            return shape;
        }
        private static int RowCount(DrxM.prxs rect) {
            // Height 75 gives 75/30 = 2.5, truncated to 2, plus 1 = 3 rows; height 0 still gives
            // one row.
            return ((int)(rect.Height / 30d)) + 1;
        }
        private static int ColumnCount(DrxM.prxs rect) {
            // Width 250 gives 2 + 1 = 3 columns; the shapes laid out by CreateRepeater then span
            // 120 * 3 - 2 = 358 units.
            return ((int)(rect.Width / 120d)) + 1;
        }
        private static Repeater CreateRepeater(object owner, DrxM.prxs rect, bool bindData = true) {
            Repeater repeater = new Repeater(((SzW.rz2)owner));
            repeater.FitToContent = true;
            int rows = RowCount(rect);
            int columns = ColumnCount(rect);
            for (int column = 0; column < columns; column++) {
                repeater.BaseDiagram.DiagramObjects.Add(CreateCellShape(owner, column, 120d, 30d));
            }
            repeater.lgjI(rect.Location, true, true);
            if (bindData) {
                // Rows are generated from the column shapes, then named and filled with sample
                // values.
                repeater.CreateDataFromWidgets(RepeaterFunctions.LinkableDiagramObjectData(repeater), rows);
                FillData(repeater);
            } else {
                // When unbound, Data.X2Cw(false) is called once per row instead of generating and
                // filling data.
                for (int row = 0; row < rows; row++) {
                    repeater.Data.X2Cw(false);
                }
            }
            return repeater;
        }
        private static Repeater CreateDefaultRepeater(object owner) {
            Repeater repeater = new Repeater(((SzW.rz2)owner));
            repeater.FitToContent = true;
            VectorShape first = new VectorShape(((SzW.rz2)owner), global::Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
            VectorShape second = new VectorShape(((SzW.rz2)owner), global::Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
            VectorShape third = new VectorShape(((SzW.rz2)owner), global::Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
            first.Bgj3(new DrxM.prxs(0d, -1d, 120d, 30d), true);
            second.Bgj3(new DrxM.prxs(119d, -1d, 120d, 30d), true);
            // The third cell is narrower at 54 units; its x of 238 matches the one-unit overlap
            // rule.
            third.Bgj3(new DrxM.prxs(238d, -1d, 54d, 30d), true);
            repeater.BaseDiagram.DiagramObjects.bgYX(new VectorShape[] { first, second, third });
            // Three data rows, then the same fill as the bounds-based path.
            repeater.CreateDataFromWidgets(RepeaterFunctions.LinkableDiagramObjectData(repeater), 3);
            FillData(repeater);
            return repeater;
        }
        private static void FillData(object repeater) {
            FillColumns(repeater);
            FillHeaderTexts(repeater);
        }
        private static void FillColumns(object repeater) {
            OR9.TRR data = ((FRF.sR1)repeater).Data;
            int rowCount = data.I2CZ();
            int columnCount = data.K2C4();
            for (int columnIndex = 0; columnIndex < columnCount; columnIndex++) {
                pRH.CRU column = data.Columns[columnIndex];
                // Columns past the third reuse the names with a group suffix: index 4 is name 1
                // plus "1", and indices 0 to 2 carry no suffix.
                int group = columnIndex / 3;
                column.Name = columnNames[columnIndex % 3] + (group > 0 ? group.ToString() : string.Empty);
                for (int row = 0; row < rowCount; row++) {
                    data.f2Ct(row, column, new JRX.CellData(sampleValues[row % 3][columnIndex % 3]), false, false);
                }
            }
            ((Repeater)repeater).ResetOnBeforeItemLoad();
        }
        private static void FillHeaderTexts(object repeater) {
            q9n.i9x objects = ((Repeater)repeater).BaseDiagram.DiagramObjects;
            // Bounded by both lengths: shapes past the third keep their text, and fewer shapes
            // take only the leading headers.
            for (int index = 0; index < objects.Count && index < headerTexts.Length; index++) {
                objects[index].Text = headerTexts[index];
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        private SzW.rz2 GetDiagram() {
            return LOSG.Diagram.TngZ();
        }

        private static bool NeedsRebuild(object repeater, DrxM.prxs bounds) {
            OR9.TRR data = ((FRF.sR1)repeater).Data;
            // True when either the data row count or the shape count differs from what RowCount
            // and ColumnCount give for the new bounds.
            return data.I2CZ() != RowCount(bounds) || ((Repeater)repeater).BaseDiagram.DiagramObjects.Count != ColumnCount(bounds);
        }
        public Cell() {}

        protected override void sF89(sQP.HQ4 context, lrbk.FrbA args) {
            DrxM.prxs bounds = pO1h(context, args, ref oO1Z);
            Repeater repeater = this.hO1W as Repeater;
            if (repeater != null) {
                // A changed grid size cannot be patched in place, so the old object is disposed
                // and replaced by an unfilled repeater.
                if (NeedsRebuild(repeater, bounds)) {
                    this.hO1W.Dispose();
                    this.hO1W = CreateRepeater(this.GetDiagram(), bounds, false);
                } else {
                    irxv.srxh location = repeater.Location;
                    // Otherwise only the position is updated, and only when the location check
                    // returns true.
                    if (location.jcjQ()) {
                        repeater.lgjI(bounds.Location, false, true);
                    }
                }
            }
            // The size tooltip always gets the current bounds, whether or not a repeater exists.
            LOSG.hGbX().sizeTooltip.rOC6(bounds);
            if (!this.qF8L().Visible) this.qF8L().Visible = true;
        }
        protected override FRF.sR1 UFjG() {
            // An unfilled repeater from a fixed location and size, without sample data.
            return CreateRepeater(this.GetDiagram(), new DrxM.prxs(irxv.srxh.TcjZ, xrnm.wrnp.ncIT), false);
        }
        protected override FRF.sR1 rFjz(sQP.HQ4 context, irxv.srxh location) {
            // A click without drawn bounds gets the fixed three-column table, moved to the click
            // point.
            Repeater repeater = CreateDefaultRepeater(this.GetDiagram());
            repeater.lgjI(location, true, true);
            repeater.Dgjd();
            return((FRF.sR1)repeater);
        }
        protected override FRF.sR1 FFjq(sQP.HQ4 context, DrxM.prxs bounds) {
            // Drawn bounds get a grid sized from them and filled with sample data.
            Repeater repeater = CreateRepeater(this.GetDiagram(), bounds, true);
            repeater.Dgjd();
            return((FRF.sR1)repeater);
        }
    }
}
#pragma warning restore 109
