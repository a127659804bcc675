using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Widgets;
using Quaratia.Platform.Controls;
using Quaratia.Pluto.XML.Bindings;
using Size = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The table's members that wait on pieces the tree lacks: the readable style layer (UiFile,
    /// IStyle, StyleProps, StyleDefinition, WidgetUpdateInfo), the interaction and load checks
    /// (CanBeInteracted, document versions, the event manager), the readable undo layer (Undoable,
    /// RichTextEdit, AdditionalStateEdit), and base members of the readable DiagramObject that build
    /// C's oJ2 does not have (ApplyEdits, GetEdit, Update, UpdateStyle, CopyText, OnLoad).
    /// ResizeCellsEdit is already on build C's ObjectStateEdit; only GetSelectableSelfOrParent is
    /// missing for it.
    /// </summary>
    public partial class Table
    {
        public override bool CanBeSelected => CanBeInteracted();

        public override void ApplyEdits(IEnumerable<UiFile.PropertyEdit> edits, bool undo = false)
        {
            // Edits for cell properties are filtered out of the table's own edits and applied to
            // every cell instead.
            base.ApplyEdits(StyleProps.WithoutCellEdits(edits), undo);

            foreach (var cell in AllTableCells)
            {
                cell.ApplyEdits(StyleProps.ExceptResize(edits, false), undo);
            }
        }

        public override void RemoveStyleProps(IStyle style, bool includeDefaultState = false, IEnumerable<PName> props = null)
        {
            // When no property list is given, the default properties together with the common ones
            // are removed from every cell.
            var cellProps = (props ?? StyleProps.DefaultProps()).Union(StyleProps.CommonProps).ToSet();
            foreach (var cell in AllTableCells)
            {
                style.RemoveProps(cell.GetWidgetKey(), cellProps);
            }

            // Convert default properties to an explicit set of props.
            var applyProps = props == null ? StyleProps.CommonProps : props.Intersect(StyleProps.CommonProps);
            style.RemoveProps(GetWidgetKey(), includeDefaultState ? applyProps.Union(StyleProps.DefaultStateProps) : applyProps);
        }

        public override List<UiFile.PropertyEdit> GetEdit(IStyle style, bool baseStyle)
        {
            // If this is a base style edit and all cells have this style, then don't need to set this on table.
            if (baseStyle)
            {
                // A null result means the table needs no edit of its own.
                return AllTableCells.All(obj => obj.IsStyleInUse(style)) ? null : DiagramObject.CreateStyleEdit(style);
            }
            else
            {
                var result = style.GetEdit(StyleProps.ExceptResize(EnumerableUtils.AllPseudoProperties(AllTableCells, "default", null).Props, false), EnumerableUtils.Capabilities(AllTableCells));
                result.AddRange(style.GetEdit(StyleProps.ResizeStickyProps(GetWidgetKey()), Capabilities));
                return result;
            }
        }

        public override void Update(WidgetUpdateInfo info)
        {
            if (HandleWidgetUpdate(info)) return;

            using (ApplyUpdateFromCell())
            {
                base.Update(info);
            }

            // Update the rows and columns after the cell attributes are updated
            _columnWidths = _cells.Row(0).Select(cell => cell.Width).ToList();
            _rowHeights = _cells.Column(0).Select(cell => cell.Height).ToList();
            Invalidate(false, null);
        }

        public override bool UpdateStyle(StyleDefinition style)
        {
            var updated = base.UpdateStyle(style);
            foreach (var cell in AllTableCells)
                updated |= cell.UpdateStyle(style);
            return updated;
        }

        public override string CopyText()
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
            return StringExtensions.ConsistsOf(text, new[] { ',', '\n' }) ? string.Empty : text;
        }

        protected override void OnLoad()
        {
            if (CanBeInteracted())
            {
                foreach (var cell in AllTableCells.Where(cell => cell.NeedsUpgrade))
                    cell.Upgrade(true);
            }

            RedrawCells();

            // Documents saved before cell events were supported have their interaction events
            // removed on load.
            if (GetLoadedVersion() < DocumentVersions.TableCellEvents)
            {
                foreach (var ixEvent in GetIxEventManager().GetEventsRecursive())
                    GetIxEventManager().Remove(GetIxEventManager().GetEvent(ixEvent));
            }

            base.OnLoad();
            // Recorded after the base load so the first resize measures against the loaded size.
            _actualSize = Size;
        }

        public partial class RowColumnEdit
        {
            public override IEnumerable<DiagramObject> AffectedDiagramObjects(bool undo = false)
            {
                int row;
                RowColumnEditAction action = _editAction;
                switch (action)
                {
                    case RowColumnEditAction.InsertRow:
                        {
                            // A null result on the first commit means no particular set of
                            // affected objects is reported.
                            if (IsFirstCommit())
                            {
                                return null;
                            }

                            return EditedTable.GetCellsWithRow(undo ? _referenceRowOrColIndex : _columnOrRowIndex);
                        }

                    case RowColumnEditAction.InsertColumn:
                        {
                            if (IsFirstCommit())
                            {
                                return null;
                            }

                            return EditedTable.GetCellsWithColumn(undo ? _referenceRowOrColIndex : _columnOrRowIndex);
                        }

                    case RowColumnEditAction.DeleteRow:
                        return _selectedItems.SelectMany(GetCellsWithRow);

                    case RowColumnEditAction.DeleteColumn:
                        return _selectedItems.SelectMany(GetCellsWithColumn);

                    case RowColumnEditAction.MoveRows:
                    case RowColumnEditAction.MoveColumns:
                        {
                            // After a forward move the block lands count places before the target
                            // index, matching the adjustment in MoveRows and MoveColumns.
                            row = undo ? _referenceRowOrColIndex
                                : _columnOrRowIndex >= _referenceRowOrColIndex ? _columnOrRowIndex - _numRowsOrCols : _columnOrRowIndex;

                            var selectedItems = new List<int>();
                            for (int i = 0; i < _numRowsOrCols; i++)
                            {
                                selectedItems.Add(row + i);
                            }

                            if (_editAction == RowColumnEditAction.MoveRows)
                            {
                                return selectedItems.SelectMany(GetCellsWithRow);
                            }

                            return selectedItems.SelectMany(GetCellsWithColumn);
                        }
                }

                // Reached only for an action outside the enum.
                return EditedTable.Yield();
            }

            private IEnumerable<TableCell> GetCellsWithRow(int row)
            {
                return EditedTable.GetCellsWithRow(row);
            }

            private IEnumerable<TableCell> GetCellsWithColumn(int column)
            {
                return EditedTable.GetCellsWithColumn(column);
            }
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
                var widget = table.GetSelectableSelfOrParent();
                // Without explicit objects, the selectable widget containing the table, or else
                // the table itself, is reported as affected.
                _affectedObjects = affectedObjects ?? (widget == null ? new YJv.oJ2[] { table } : new YJv.oJ2[] { widget });
            }
            public override OcY.acF GetState(YJv.oJ2 obj) => new TableState((Table)obj);
            public override IEnumerable<DiagramObject> AffectedDiagramObjects(bool undo = false) => IsFirstCommit() ? null : _affectedObjects;
        }

        #endregion

        #region Edit Text Edit

        /// <summary>
        /// An edit for deleting all text from several cells at once.
        /// </summary>
        public class CellsTextEdit : Undoable.TextEdit
        {
            public CellsTextEdit(IEnumerable<TableCell> cells) : base(cells, false)
            {
            }

            public static CellsTextEdit CreateEmptyCellsClear(IEnumerable<TableCell> cells)
            {
                // Only cells that have text are cleared; when none do, no edit is created and the
                // caller receives null.
                cells = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(cells, cell => AttributedStringExtensions.HasText(cell.AttributedString)));
                if (!cells.Any()) return null;

                var result = new CellsTextEdit(cells);
                // The edit is created before the text is cleared, so it holds the text as it was
                // before.
                foreach (var cell in cells) cell.Text = "";

                return result;
            }

            public override Undoable.RenderState CreateState(DiagramObject obj) => new RichTextEdit.TextEdit.CompositeTextState(obj);
        }

        #endregion

        #region Paste Edit

        public class PasteEdit : CellsTextEdit
        {
            public PasteEdit(Table table, IEnumerable<TableCell> cells) : base(cells)
            {
                // The table's own state is captured too, because the auto row sizing after the
                // paste can change row heights and the table size.
                CaptureOldStates(table, new TableState(table));
            }

            public static PasteEdit CreateTextEdit(object tableObj, object stringObj, object attrStringObj, IEnumerable<TableCell> targetCells)
            {
                var textEdit = new PasteEdit((Table)tableObj, targetCells);
                // With no attributed string the plain text goes into every target cell; otherwise
                // each cell gets its own clone of the attributed string so the cells do not share
                // one instance.
                if ((AttributedString)attrStringObj == null)
                {
                    foreach (var cell in targetCells)
                        cell.Text = (string)stringObj;
                }
                else
                {
                    foreach (var cell in targetCells)
                        cell.AttributedString = ((AttributedString)attrStringObj).Clone();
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
                    update.Value.PasteFrom(update.Key, cellUpdates);

                table.AutoResizeRows();

                return result;
            }

            public override Undoable.RenderState CreateState(DiagramObject obj) => new RichTextEdit.TextEdit.CompositeTextState(obj);
        }

        #endregion
    }
}
