using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.Controls;
using Size = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The table's edits and text copy on build C's undo layer (ObjectEdits.ObjectStateEdit); the
    /// members that wait on pieces the tree lacks are in Table.4.cs.
    /// </summary>
    public partial class Table
    {
        public override string GetCsv()
        {
            var text = string.Empty;
            for (var row = 0; row < Rows; ++row)
            {
                for (var column = 0; column < Columns; ++column)
                {
                    var cell = GetCell(row, column);

                    // Empty cells still get a tab so columns stay aligned in the copied text.
                    if (!cell.IsEmptyPaste)
                    {
                        text += cell.Text;
                    }

                    text += "\t";
                }

                // Trimming commas here has no effect on the tabs added above; each row ends with a
                // tab before its newline.
                text = text.TrimEnd(',') + "\n";
            }

            // Returns an empty string when the result holds only commas and newlines.
            return text.Trim(',', '\n').Length == 0 ? string.Empty : text;
        }

        #region Cell Resize Edit

        /// <summary>
        /// An edit for resizing several cells at once.
        /// </summary>
        public class ResizeCellsEdit : ObjectEdits.ObjectStateEdit
        {
            private readonly IEnumerable<YJv.oJ2> _affectedObjects;
            public ResizeCellsEdit(Table table, IEnumerable<YJv.oJ2> affectedObjects = null) : base(new YJv.oJ2[] { table })
            {
                var widget = rJw.PJn.Q0sL(table, false);
                // Without explicit objects, the selectable widget containing the table, or else
                // the table itself, is reported as affected.
                _affectedObjects = affectedObjects ?? (widget == null ? new YJv.oJ2[] { table } : new YJv.oJ2[] { widget });
            }
            public override OcY.acF GetState(YJv.oJ2 obj) => new TableState((Table)obj);
            // Nothing is reported for selection until the edit has been committed once (uCYv).
            public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool recursive = false) => uCYv() ? null : _affectedObjects;
        }

        #endregion

        #region Edit Text Edit

        /// <summary>
        /// An edit for deleting all text from several cells at once.
        /// </summary>
        public class CellsTextEdit : ObjectEdits.ObjectStateEdit
        {
            public CellsTextEdit(IEnumerable<TableCell> cells) : base(cells, false)
            {
            }

            public static CellsTextEdit CreateEmptyCellsClear(IEnumerable<TableCell> cells)
            {
                // Only cells that have text are cleared; when none do, no edit is created and the
                // caller receives null.
                cells = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(cells, cell => cell.AttributedString != null && !cell.AttributedString.IsEmpty()));
                if (!cells.Any()) return null;

                var result = new CellsTextEdit(cells);
                // The edit is created before the text is cleared, so it holds the text as it was
                // before.
                foreach (var cell in cells) cell.Text = "";

                return result;
            }

            public override OcY.acF GetState(YJv.oJ2 obj) => new Rhx.ths(obj);
        }

        #endregion

        #region Paste Edit

        public class PasteEdit : CellsTextEdit
        {
            public PasteEdit(Table table, IEnumerable<TableCell> cells) : base(cells)
            {
                // The table's own state is captured too, because the auto row sizing after the
                // paste can change row heights and the table size.
                Hvt5(table, new TableState(table));
            }

            public static PasteEdit CreateTextEdit(object tableObj, object stringObj, object attrStringObj, IEnumerable<TableCell> targetCells)
            {
                var textEdit = new PasteEdit((Table)tableObj, targetCells);
                // With no attributed string the plain text goes into every target cell; otherwise
                // each cell gets its own clone of the attributed string so the cells do not share
                // one instance.
                if ((Y2a.I2u)attrStringObj == null)
                {
                    foreach (var cell in targetCells)
                        cell.Text = (string)stringObj;
                }
                else
                {
                    foreach (var cell in targetCells)
                        cell.AttributedString = ((Y2a.I2u)attrStringObj).Ov43();
                }

                ((Table)tableObj).AutoResizeRows();

                return textEdit;
            }

            public static PasteEdit CreateTableCellEdit(object tableObj, object sourceTableObj, int rowOffset, int columnOffset)
            {
                var table = (Table)tableObj;
                var sourceTable = (Table)sourceTableObj;

                var updates = new Dictionary<TableCell, TableCell>();

                // Source cells marked as empty for pasting are skipped and leave their destination
                // unchanged.
                var sourceCells = System.Linq.Enumerable.Where(sourceTable.AllTableCells, cell => !cell.IsEmptyPaste);
                foreach (var sourceCell in sourceCells)
                {
                    sourceTable.GetRowColumnIndex(sourceCell, out var sourceRow, out var sourceColumn);
                    var destCell = table.GetCell(sourceRow + rowOffset, sourceColumn + columnOffset);

                    // Cells that fall outside the destination table are dropped rather than
                    // extending the table.
                    if (destCell != null)
                        updates[sourceCell] = destCell;
                }

                var cellUpdates = updates.Values.ToList();
                // The edit is created before any cell changes so it holds their prior text.
                var result = new PasteEdit(table, cellUpdates);

                foreach (var update in updates)
                    update.Value.Sy8z(update.Key, cellUpdates);

                table.AutoResizeRows();

                return result;
            }

            public override OcY.acF GetState(YJv.oJ2 obj) => new Rhx.ths(obj);
        }

        #endregion
    }
}
